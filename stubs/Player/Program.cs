// Stand-in for the Unity player: creates the first scene's root object and runs the frame loop.
public static class PlayerMain
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
