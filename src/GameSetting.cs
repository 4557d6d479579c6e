using System;
using LANNEZO.Core;
using LitJson;
using SolteDor;
using UnityEngine;

/// <summary>
/// The game's settings for the framework: the design screen size, sound volume and plain
/// (unencrypted) requests.
/// </summary>
public class GameSettingConfig : IVFConfig
{
    public IVFEncryptType ConnectEncryptType { get { return null; } }
    public int BaseWidth { get { return 640; } }
    public int BaseHeight { get { return 1136; } }
    public float SeVolume { get { return 1f; } }
}

/// <summary>
/// The game's shared reply check and error handlers. A reply passes when it is JSON without a
/// top-level "error_message"; on the way its session objects are copied into SessionManager.
/// </summary>
public class GameSettingDelegate : IVFDelegate
{
    public bool CheckLitDaoResultCorrect(string result)
    {
        JsonData reply;
        try
        {
            reply = JsonMapper.ToObject(result);
        }
        catch (Exception e)
        {
            VFDebug.LogError("Reply is not JSON : ", e.Message);
            return false;
        }
        if (reply.IsObject && reply.ContainsKey("error_message"))
        {
            VFDebug.LogError("Server error : ", reply["error_message"] == null ? string.Empty : reply["error_message"].ToString());
            return false;
        }
        SessionManager.Fill(reply);
        return true;
    }

    public bool CheckDictionaryDaoResultCorrect(VFJsonDictionary result)
    {
        return CheckLitDaoResultCorrect(result.Json);
    }

    public bool CheckArrayDaoResultCorrect(VFJsonArray result)
    {
        return result != null;
    }

    // The request has failed for good: log it and end the task, so its callback gets null.
    public void HandleHttpConnectError(ApiErrorInfo error, Action finish)
    {
        VFDebug.LogError("ConnectError : ", error == null ? string.Empty : error.errorStatus + " " + error.errorMessage);
        if (finish != null) finish();
    }

    public void HandleError(Exception e)
    {
        Debug.LogError(e.ToString());
    }

    // A download has failed: log it and end the download, so its callback gets false.
    public void HandleDownloadError(VFDownloadErrorDto error)
    {
        VFDebug.LogError("DownloadError : ", error.Result.ToString());
        error.ForceFinish();
    }
}
