// Stand-in for the login server and the game server, on 127.0.0.1.
public static class GameServerMain
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
