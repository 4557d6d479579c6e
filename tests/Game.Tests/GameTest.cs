using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LANNEZO.Core;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh engine and sessions, the server stand-in on a free port with its own
/// data folder, and the program's settings.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataDir;
    protected readonly GameServer.Server Server;

    protected GameTest()
    {
        Engine.Reset();
        SessionManager.Clear();
        var root = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        DataDir = Path.Combine(root, "data");
        Directory.CreateDirectory(DataDir);
        Application.persistentDataPath = Path.Combine(root, "persistent");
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

    public virtual void Dispose()
    {
        RunUntil(() => !VFApiConnectManager.HasTask());
        Server.Stop();
    }
}
