using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace SolteDor.Core
{
	public enum VCDownloadResult
	{
		None,
		Success,
		ErrorDownloadConnect,
		ErrorDownloadTimeout,
		ErrorStorage,
		ErrorUnknown,
	}

	/// <summary>
	/// One file to fetch: from Url (UrlParam as its query) to SavePath, and how it went.
	/// </summary>
	public class VCDownloadData
	{
		public VCDownloadResult Result;
		public string Url;
		public string SavePath;
		public float Timeout;
		public Dictionary<string, string> UrlParam;
		public bool IsDownloading;
		public byte[] bytes;

		public string GetUrl()
		{
			if (UrlParam == null || UrlParam.Count == 0) return Url;
			var query = string.Join("&", UrlParam.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
			return Url + (Url.Contains("?") ? "&" : "?") + query;
		}
	}

	/// <summary>
	/// A list of files to fetch (subclasses run it), and single downloads run as coroutines.
	/// </summary>
	public class VCDownloadRequest
	{
		// Every download under way, shared by all: a download waits while another writes its save path.
		protected static readonly List<VCDownloadData> RequestList = new List<VCDownloadData>();

		protected readonly List<RequestItem> reqList = new List<RequestItem>();
		protected float timeout;
		protected bool IsNotMemBytes;
		public bool IsConnect { get; protected set; }
		// How many of reqList, from the first, are done.
		public int DownloadedCount { get; protected set; }
		public bool IsAllCompleted { get { return DownloadedCount >= reqList.Count; } }

		public VCDownloadRequest(float timeout)
		{
			this.timeout = timeout;
		}

		protected class RequestItem
		{
			public string url;
			public string savePath;
			public Dictionary<string, string> urlParam;

			public RequestItem(string url, string savePath, Dictionary<string, string> urlParam)
			{
				this.url = url;
				this.savePath = savePath;
				this.urlParam = urlParam;
			}
		}

		/// <summary>
		/// What a download's callback gets, the same instance each time: the progress (0 to 1) and
		/// the download's data, whose Result holds once IsEndDownload().
		/// </summary>
		public class ProgressInfo
		{
			public float progress;
			public VCDownloadData downloadData;

			public bool IsEndDownload()
			{
				return downloadData != null && !downloadData.IsDownloading;
			}
		}

		// The callback runs once per frame while the file comes, then once at the end.
		public static IEnumerator StartDownload(string url, string save_path, Action<ProgressInfo> onProgress)
		{
			return Download<object>(url, save_path, false, null, (info, _) => onProgress(info));
		}

		public static IEnumerator StartDownloadTexture2D(string url, string save_path, Action<ProgressInfo, Texture2D> onProgress)
		{
			return Download(url, save_path, false, ToTexture, onProgress);
		}

		public static IEnumerator StartDownloadAudioClip(string url, string save_path, Action<ProgressInfo, AudioClip> onProgress)
		{
			return Download(url, save_path, false, bytes => new AudioClip(), onProgress);
		}

		// The OrCache forms keep the file in the cache folder and fetch it only when it is not there.
		public static IEnumerator StartDownloadOrCache(string url, Action<ProgressInfo> onProgress)
		{
			return Download<object>(url, CachePath(url), true, null, (info, _) => onProgress(info));
		}

		public static IEnumerator StartDownloadOrCacheTexture2D(string url, Action<ProgressInfo, Texture2D> onProgress)
		{
			return Download(url, CachePath(url), true, ToTexture, onProgress);
		}

		public static IEnumerator StartDownloadOrCacheAudioClip(string url, Action<ProgressInfo, AudioClip> onProgress)
		{
			return Download(url, CachePath(url), true, bytes => new AudioClip(), onProgress);
		}

		static Texture2D ToTexture(byte[] bytes)
		{
			var texture = new Texture2D(2, 2);
			texture.LoadImage(bytes);
			return texture;
		}

		static string CachePath(string url)
		{
			return Path.Combine(Application.temporaryCachePath, "download", Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(url))));
		}

		static IEnumerator Download<T>(string url, string savePath, bool orCache, Func<byte[], T> make, Action<ProgressInfo, T> onProgress) where T : class
		{
			var data = new VCDownloadData { Url = url, SavePath = savePath, Timeout = 10f, IsDownloading = true };
			var info = new ProgressInfo { downloadData = data };
			while (savePath != null && RequestList.Exists(d => d.SavePath == savePath)) yield return null;
			RequestList.Add(data);
			if (orCache && File.Exists(savePath))
			{
				data.bytes = File.ReadAllBytes(savePath);
				data.Result = VCDownloadResult.Success;
			}
			else
			{
				var http = new VHttp(data.GetUrl());
				http.SetTimeout((int)data.Timeout);
				var proc = http.ExecDownload(savePath);
				while (proc.MoveNext())
				{
					info.progress = http.progress;
					onProgress(info, null);
					yield return null;
				}
				data.bytes = http.data;
				data.Result = VHttp.ToResult(http.code);
			}
			RequestList.Remove(data);
			data.IsDownloading = false;
			var success = data.Result == VCDownloadResult.Success;
			if (success) info.progress = 1f;
			onProgress(info, success && make != null ? make(data.bytes) : null);
		}
	}
}
