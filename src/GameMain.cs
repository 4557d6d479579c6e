using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// The program's start: sets the framework's settings and handlers, creates the managers that live
/// for the whole run, and moves to the event home.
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

    void Start()
    {
        Scene.EventMypage.Move();
    }
}
