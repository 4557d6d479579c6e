using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace SolteDor.Core
{
	/// <summary>
	/// What a request brought back: the reply text on success, the error otherwise.
	/// </summary>
	public class ApiResponseInfo
	{
		public bool result;
		public string data;
		public string url;
		public ApiErrorInfo errorInfo;
	}

	/// <summary>
	/// One HTTP request to the game's server: POST to the server's base URL plus the name given, the
	/// parameters as form fields (values that are not strings as JSON), GET parameters in the query.
	/// </summary>
	public class VCHttpWebRequest
	{
		public enum ErrorStatus
		{
			None,
			Timeout,
			ConnectError,
			HttpError,
			ForceUpdate,
			Maintenance,
			MaintenanceParts,
			Transferred,
		}

		static readonly HttpClient Client = new HttpClient();

		public float Timeout = 30f;
		string url;
		IDictionary<string, object> postParams;
		LANNEZO.Core.VFJsonDictionary getParams;

		// A URL relative to the server (such as "download_api.php") is taken under its base URL.
		public void SetURL(string url)
		{
			this.url = new Uri(new Uri(VCAppConfig.ServerUrl), url).AbsoluteUri;
		}

		public void SetRequestParam(Dictionary<string, object> param)
		{
			postParams = param;
		}

		public void SetRequestParam(LANNEZO.Core.VFJsonDictionary param, LANNEZO.Core.VFJsonDictionary getParam)
		{
			postParams = param;
			getParams = getParam;
		}

		// Yields while the request is out; the callback gets the response once it is back.
		public IEnumerator ConnectStartAsync(Action<ApiResponseInfo> callback)
		{
			var task = Send();
			// Answered no sooner than the next frame, as in Unity, even when the server is quicker.
			do yield return null; while (!task.IsCompleted);
			callback(task.Result);
		}

		static string ToText(object value)
		{
			return value as string ?? MiniJson.Serialize(value);
		}

		async Task<ApiResponseInfo> Send()
		{
			var fullUrl = LANNEZO.Core.VFStringUtil.ConcatCgiParams(url, getParams);
			var response = new ApiResponseInfo { url = fullUrl };
			var form = (postParams ?? new Dictionary<string, object>()).Select(p => new KeyValuePair<string, string>(p.Key, ToText(p.Value)));
			using (var cancel = new CancellationTokenSource(TimeSpan.FromSeconds(Timeout)))
			{
				try
				{
					var reply = await Client.PostAsync(fullUrl, new FormUrlEncodedContent(form), cancel.Token).ConfigureAwait(false);
					response.data = await reply.Content.ReadAsStringAsync().ConfigureAwait(false);
					response.result = reply.IsSuccessStatusCode;
					if (!response.result) response.errorInfo = new ApiErrorInfo { errorStatus = ErrorStatus.HttpError, errorMessage = (int)reply.StatusCode + " " + fullUrl };
				}
				catch (OperationCanceledException)
				{
					response.errorInfo = new ApiErrorInfo { errorStatus = ErrorStatus.Timeout, errorMessage = "Timeout " + fullUrl };
				}
				catch (HttpRequestException e)
				{
					response.errorInfo = new ApiErrorInfo { errorStatus = ErrorStatus.ConnectError, errorMessage = e.Message + " " + fullUrl };
				}
			}
			return response;
		}
	}

	/// <summary>
	/// Where the game's server is: the environment variable GAME_SERVER_URL, by default this machine.
	/// API, image and download roots are paths under it.
	/// </summary>
	public static class VCAppConfig
	{
		public static string ServerUrl
		{
			get
			{
				var url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
				if (string.IsNullOrEmpty(url)) url = "http://127.0.0.1:8765/";
				return url.EndsWith("/") ? url : url + "/";
			}
		}

		public static string SOLTEDOR_DOWNLOAD_API_DLC_SAVE_ROOT { get { return UnityEngine.Application.persistentDataPath + "/dlc/"; } }

		public static string SOLTEDOR_DOWNLOAD_API_DLC_URL_ROOT { get { return ServerUrl + "dlc/"; } }
	}
}
