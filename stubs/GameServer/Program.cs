// Stand-in for the login server and the game server, on 127.0.0.1: reads the world file named
// on the command line (default: the example world beside the program) and serves until it is stopped.
using System;
using System.IO;
using System.Threading;

public static class GameServerMain
{
    public static int Main(string[] args)
    {
        string path = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "world.json");
        World world = World.Load(path);
        GameDefines.ReadConfigFile();
        using (ServerStandIn server = new ServerStandIn(world))
        {
            server.Start(GameDefines.LoginServerHost, GameDefines.LoginServerPort);
            Console.WriteLine("login server on " + GameDefines.LoginServerHost + ":" + GameDefines.LoginServerPort + ", " + world.gameServers.Count + " game server(s), " + server.RequestTypeCount + " request and " + server.ResponseTypeCount + " response types");
            Thread.Sleep(Timeout.Infinite);
        }
        return 0;
    }
}
