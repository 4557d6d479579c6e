using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace SolteDor.Core
{
	/// <summary>
	/// One file fetched over HTTP off the frame. code: the HTTP status, 408 on timeout, 0 when the
	/// server cannot be reached, 1000 when the file could not be written.
	/// </summary>
	public class VHttp
	{
		static readonly HttpClient Client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
		readonly string url;
		int timeoutSeconds = 30;

		public float progress { get; private set; }
		public int code { get; private set; }
		public byte[] data { get; private set; }

		public VHttp(string url)
		{
			this.url = url;
		}

		public void SetTimeout(int seconds)
		{
			timeoutSeconds = seconds;
		}

		// Yields until done. On 200 the body is kept in data and, given a path, written there.
		public IEnumerator ExecDownload(string path)
		{
			var task = Fetch(path);
			while (!task.IsCompleted) yield return null;
		}

		async Task Fetch(string path)
		{
			try
			{
				using (var cancel = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds)))
				using (var reply = await Client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancel.Token).ConfigureAwait(false))
				{
					if (!reply.IsSuccessStatusCode)
					{
						code = (int)reply.StatusCode;
						return;
					}
					var total = reply.Content.Headers.ContentLength ?? 0;
					var body = new MemoryStream();
					var stream = await reply.Content.ReadAsStreamAsync(cancel.Token).ConfigureAwait(false);
					var buffer = new byte[81920];
					int read;
					while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, cancel.Token).ConfigureAwait(false)) > 0)
					{
						body.Write(buffer, 0, read);
						if (total > 0) progress = (float)body.Length / total;
					}
					data = body.ToArray();
					progress = 1f;
					code = (int)reply.StatusCode;
				}
			}
			catch (OperationCanceledException)
			{
				code = 408;
				return;
			}
			catch (HttpRequestException)
			{
				code = 0;
				return;
			}
			if (path != null && VCLocalFileAccess.Write(path, data) != VCLocalFileAccess.Result.Success) code = 1000;
		}

		internal static VCDownloadResult ToResult(int code)
		{
			switch (code)
			{
				case 200: return VCDownloadResult.Success;
				case 408: return VCDownloadResult.ErrorDownloadTimeout;
				case 1000: case 1001: case 1002: case 1003: return VCDownloadResult.ErrorStorage;
				default: return VCDownloadResult.ErrorDownloadConnect;
			}
		}
	}

	/// <summary>
	/// Local files read and written off the frame, as coroutine steps.
	/// </summary>
	public static class VCLocalFileAccess
	{
		public enum Result
		{
			Success,
			ErrorStorageNoSpace,
			Error,
		}

		// Yields null while reading, then the bytes (null if unreadable); yields nothing when there is no file.
		public static IEnumerator<byte[]> ReadAsync(string path)
		{
			if (!File.Exists(path)) yield break;
			var task = Task.Run(() => File.ReadAllBytes(path));
			while (!task.IsCompleted) yield return null;
			yield return task.IsCompletedSuccessfully ? task.Result : null;
		}

		// Yields null while writing, then the Result, which GetWriteResult reads.
		public static IEnumerator WriteAsync(string path, byte[] bytes)
		{
			var task = Task.Run(() => Write(path, bytes));
			while (!task.IsCompleted) yield return null;
			yield return task.Result;
		}

		public static Result GetWriteResult(IEnumerator proc)
		{
			return proc.Current is Result ? (Result)proc.Current : Result.Error;
		}

		public static void Delete(string path)
		{
			if (File.Exists(path)) File.Delete(path);
		}

		internal static Result Write(string path, byte[] bytes)
		{
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllBytes(path, bytes);
				return Result.Success;
			}
			catch (IOException e) when (e.HResult == 28 || e.HResult == unchecked((int)0x80070070) || e.HResult == unchecked((int)0x80070027))
			{
				// ENOSPC, ERROR_DISK_FULL, ERROR_HANDLE_DISK_FULL
				return Result.ErrorStorageNoSpace;
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				return Result.Error;
			}
		}
	}
}
