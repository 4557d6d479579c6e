using System.Collections;
using LANNEZO.Core;
using SolteDor;
using UnityEngine;

/// <summary>
/// The program's start: sets the framework's settings and handlers, creates the managers that live
/// for the whole run, brings the downloaded files (asset bundles, master data) up to date with the
/// server's list, and moves to the event home.
/// </summary>
public class GameMain : MonoBehaviour
{
    void Awake()
    {
        VFSettingManager.Config = new GameSettingConfig();
        VFSettingManager.Delegate = new GameSettingDelegate();
        DontDestroyOnLoad(gameObject);
        var connectManager = VFApiConnectManager.Instance;
        var uiRoot = VFSceneManager.MainCamera;
    }

    IEnumerator Start()
    {
        var result = VCDownloadUtility.VCDownloadApiHandler.Result.Downloading;
        yield return StartCoroutine(new VCDownloadUtility.VCDownloadApiHandler(null).ConnectStartAsync(info => result = info.result));
        if (result != VCDownloadUtility.VCDownloadApiHandler.Result.Success) Debug.LogError("Download failed : " + result);
        Scene.EventMypage.Move();
    }
}
