using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LANNEZO.Core;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh engine and sessions, the server stand-in on a free port with its own
/// data folder (a copy of the shipped replies), and the program's settings.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataDir;
    protected readonly GameServer.Server Server;
    protected static readonly string Persistent = Path.Combine(Path.GetTempPath(), "game-tests", "persistent-" + Environment.ProcessId);

    protected GameTest()
    {
        Engine.Reset();
        SessionManager.Clear();
        var root = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        DataDir = Path.Combine(root, "data");
        Directory.CreateDirectory(DataDir);
        var shipped = Path.Combine(AppContext.BaseDirectory, "data");
        foreach (var file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            var copy = Path.Combine(DataDir, Path.GetRelativePath(shipped, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        // The game keeps one persistent folder for its whole run (VCDownloadUtility fixes its list
        // path once per process), so the tests share one, emptied before each.
        if (Directory.Exists(Persistent)) Directory.Delete(Persistent, true);
        Application.persistentDataPath = Persistent;
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Server = new GameServer.Server(DataDir, port);
        Server.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.Url);
        VFSettingManager.Config = new GameSettingConfig();
        VFSettingManager.Delegate = new GameSettingDelegate();
    }

    // The server stand-in answers the API at path with this JSON.
    protected void Reply(string path, string json)
    {
        var file = Path.Combine(DataDir, path + ".json");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, json);
    }

    // Runs frames (letting the server answer between them) until cond holds.
    protected static bool RunUntil(Func<bool> cond, int maxFrames = 600)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (cond()) return true;
            Engine.Frame();
            Thread.Sleep(2);
        }
        return cond();
    }

    // Starts the program as the player does, and waits for the first screen.
    protected static void StartGame()
    {
        new GameObject("GameMain").AddComponent<GameMain>();
        RunUntil(() => VFSceneManager.CurrentScene != null, 3000);
        Settle();
    }

    // Runs frames until no request is queued or running, then a second more for effects to end.
    protected static void Settle()
    {
        RunUntil(() => !VFApiConnectManager.HasTask(), 3000);
        for (int i = 0; i < 30; i++) Engine.Frame();
    }

    // The active object at a path from its root, as the player's dump prints it.
    protected static GameObject Find(string path)
    {
        var names = path.Split('/');
        var node = Engine.Roots.FirstOrDefault(r => r.activeSelf && r.name == names[0]);
        for (int i = 1; node != null && i < names.Length; i++)
        {
            // "Name#2" is the second active child of that name, as the player's dump prints it.
            var name = names[i].Split('#');
            node = node.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf && g.name == name[0])
                .Skip(name.Length > 1 ? int.Parse(name[1]) - 1 : 0).FirstOrDefault();
        }
        return node;
    }

    // A tap as the player sends it, then the frames it sets off.
    protected static void Tap(string path)
    {
        var target = Find(path);
        Assert.True(target != null, "nothing to tap at " + path);
        Tap(target);
    }

    protected static void Tap(GameObject target)
    {
        target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Settle();
    }

    public virtual void Dispose()
    {
        RunUntil(() => !VFApiConnectManager.HasTask());
        Server.Stop();
    }
}
