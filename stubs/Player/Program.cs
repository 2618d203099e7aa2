// Stand-in for the Unity player: creates the first scene's root object with the game's start
// component, runs the frame loop at a fixed rate and reads the player's commands from standard
// input (see PlayerSession).
using System;
using System.Collections.Concurrent;
using System.Threading;

public static class PlayerMain
{
    public static int Main(string[] args)
    {
        PlayerSession session = new PlayerSession();
        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();
        session.Start();
        while (!session.Quit)
        {
            string line;
            if (lines.TryTake(out line, 0))
            {
                string answer = session.Execute(line);
                if (answer.Length > 0) Console.Out.WriteLine(answer);
                Console.Out.Flush();
                continue;
            }
            if (lines.IsCompleted) break;
            session.RunFrames(1);
        }
        return 0;
    }
}
