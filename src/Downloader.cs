/*
 * Downloads one URL at a time per instance, with a timeout and retries, and can then write the
 * bytes to a local path. The outcome is reported through Status, bytes and the timing properties
 * once IsDone turns true. The static URL and path lists are shared by all instances. A second
 * download of the same URL, or a write to the same path, waits until the first one finishes.
 */
using System.Collections.Generic;
using System.Collections;

public class Downloader
{
	public enum Result
	{
		NOT_STARTED,
		TRYING,
		OK,
		DOWNLOAD_ERROR,
		STORAGE_ERROR,
	}

	static List<string> loadUrlList = new List<string>();
	static List<string> writePathList = new List<string>();

    public float Progress{ get; private set; }
    public bool IsDone{ get; private set; }
    public Result Status{ get; private set; }
    public byte[] bytes{ get; private set; }
	public float DownloadTime { get; private set; }
	public float CacheTime { get; private set; }
    public Downloader()
    {
        Progress = 0;
        // Starts as true so that the first StartDownload call is allowed.
        IsDone = true;
        Status = Result.NOT_STARTED;
    }

    public IEnumerator StartDownload(string url, string savePath, float timeOut = 8, int tryNum = 3)
    {
        if(!IsDone)
        {
            throw new System.Exception("ダウンロード中に次のダウンロードを開始することは出来ません。");
        }
        IsDone = false;
        Status = Result.TRYING;
        Progress = 0;
        bytes = null;
		DownloadTime = 0;
		CacheTime = 0;
        // Taken before the wait for a busy URL, so DownloadTime includes any time spent queued
        // behind another download of the same URL.
        float start = UnityEngine.Time.unscaledTime;
        UnityEngine.WWW www = null;

		while( loadUrlList.Contains( url ) )
		{
			yield return null;
		}
		loadUrlList.Add( url );

        var proc = RequestExtension.WithTimoutAndTries(
            () => { if(www != null) www.Dispose(); return www = new UnityEngine.WWW(url); }, timeOut, tryNum);
        try
        {
            while(proc.MoveNext())
            {
                var procYield = proc.Current;
                // Float yields from the request are progress values and are recorded before being
                // passed on.
                if(procYield is float)
                {
                    Progress = (float)procYield;
                }
                yield return procYield;
            }
        }
        finally
        {
            // Releases the URL slot even if the loop ends by an exception, so other downloads of
            // that URL are not left waiting.
            loadUrlList.Remove( url );
        }



        var downloadResult = RequestExtension.GetResult(proc);

        if(downloadResult == RequestExtension.Result.OK)
        {
			DownloadTime = UnityEngine.Time.unscaledTime - start;
			Progress = 1.0f;
            bytes = www.bytes;
            if(savePath != null)    //null を渡した時はDLだけ。書き込みはしない。
            {
				while( writePathList.Contains( savePath ) )
				{
					yield return null;
				}
                writePathList.Add( savePath );
				// Reset after the path wait, so CacheTime measures only the write itself.
				start = UnityEngine.Time.unscaledTime;
                proc = LocalFile2.Write(savePath, bytes);
                try
                {
                    while(proc.MoveNext())
                    {
                        yield return proc.Current;
                    }
                }
                finally
                {
                    writePathList.Remove( savePath );
                }

                // The write enumerator signals success through its final yielded value.
                if(proc.Current == LocalFile2.SUCCESS_ID)
				{
					CacheTime = UnityEngine.Time.unscaledTime - start;
					Status = Result.OK;
                }
                else
                {
                    Status = Result.STORAGE_ERROR;
                }
            }
            else
            {
                Status = Result.OK;
            }
        }
        else    //DLに失敗した時は、ネットワークエラーかタイムアウトか。プログレスは未設定。
        {
            Status = Result.DOWNLOAD_ERROR;
            
            
            UnityEngine.Debug.LogWarning("Donwload File Failed:" + url);
            if(downloadResult == RequestExtension.Result.Error || downloadResult == RequestExtension.Result.Unknown )
            {
                //エラーが発生
                UnityEngine.Debug.Log( "error:Download file failed\nurl:" + url);
            }
        }
        // Reached on every completed path, so the last WWW is released after its bytes have been
        // copied out.
        if(www != null) www.Dispose();
        IsDone = true;
    }
}
