using System;
using System.Collections;
using SolteDor.Core;
using UnityEngine;

/// <summary>
/// Runs a WWW request as coroutine steps, with a timeout per try and a number of tries. It yields
/// the progress (float) while waiting, and last the Result, which GetResult reads.
/// </summary>
public static class RequestExtension
{
	public enum Result
	{
		OK,
		Error,
		Timeout,
		Unknown,
	}

	public static IEnumerator WithTimoutAndTries(Func<WWW> request, float timeOut, int tryNum)
	{
		var result = Result.Unknown;
		for (int i = 0; i < tryNum && result != Result.OK; i++)
		{
			var www = request();
			var start = Time.unscaledTime;
			while (!www.isDone && Time.unscaledTime - start < timeOut) yield return www.progress;
			if (!www.isDone)
			{
				www.Dispose();
				result = Result.Timeout;
			}
			else
			{
				result = string.IsNullOrEmpty(www.error) ? Result.OK : Result.Error;
			}
		}
		yield return result;
	}

	public static Result GetResult(IEnumerator proc)
	{
		return proc.Current is Result ? (Result)proc.Current : Result.Unknown;
	}
}

/// <summary>
/// Writes a local file off the frame as coroutine steps; the last value yielded is SUCCESS_ID when
/// the file was written.
/// </summary>
public static class LocalFile2
{
	public static readonly object SUCCESS_ID = new object();

	public static IEnumerator Write(string path, byte[] bytes)
	{
		var proc = VCLocalFileAccess.WriteAsync(path, bytes);
		while (proc.MoveNext()) yield return null;
		var result = VCLocalFileAccess.GetWriteResult(proc);
		yield return result == VCLocalFileAccess.Result.Success ? SUCCESS_ID : result;
	}
}
