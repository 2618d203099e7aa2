using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// The program as the player starts it, in one process with the server stand-in: a fresh data
/// folder whose config file points the login server at a free port on this machine.
/// </summary>
public sealed class GameHarness : IDisposable
{
    public readonly string DataPath;
    public readonly ServerStandIn Server;
    public readonly PlayerSession Player;
    public readonly World World;

    public GameHarness(World world = null, bool startServer = true)
    {
        DataPath = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("PROGRAM_DATA_PATH", DataPath);
        EngineLoop.Reset();
        Singleton<Globals>.ReleaseInstance();
        Singleton<GameStatusManager>.ReleaseInstance();
        GameDefines.LoginServerPort = FreePort();
        GameDefines.WriteConfigFile();

        World = world ?? new World();
        if (World.gameServers.Count == 0)
            World.gameServers.Add(new JsonObject { ["id"] = 1, ["ip"] = "127.0.0.1", ["port"] = FreePort(), ["name"] = "1", ["loginState"] = 1, ["recommendState"] = 2 });
        if (startServer)
        {
            Server = new ServerStandIn(World);
            Server.Start("127.0.0.1", GameDefines.LoginServerPort);
        }
        Player = new PlayerSession { Sleep = false };
        Player.Start();
    }

    public static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>
    /// Runs frames until the condition holds (the network answers between frames), at most
    /// maxFrames; returns whether it held.
    /// </summary>
    public bool RunUntil(Func<bool> condition, int maxFrames = 600)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (condition()) return true;
            Player.RunFrames(1);
            System.Threading.Thread.Sleep(2);
        }
        return condition();
    }

    public void Dispose()
    {
        if (Server != null) Server.Dispose();
        EngineLoop.Reset();
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }
}
