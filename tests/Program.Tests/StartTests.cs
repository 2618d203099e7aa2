using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests : IDisposable
{
    readonly string m_dataPath;

    public StartTests()
    {
        m_dataPath = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PROGRAM_DATA_PATH", m_dataPath);
        EngineLoop.Reset();
        Singleton<Globals>.ReleaseInstance();
        Singleton<GameStatusManager>.ReleaseInstance();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        if (Directory.Exists(m_dataPath)) Directory.Delete(m_dataPath, true);
    }

    [Fact]
    public void PlayerStartsTheGameAndGlobalsHoldTheManagers()
    {
        PlayerSession session = new PlayerSession { Sleep = false };
        session.Start();
        Assert.Equal("frame 30", session.Execute("frames 30"));

        Globals globals = Singleton<Globals>.Instance;
        Assert.Same(globals, Globals.Instance);
        Assert.NotNull(globals.MStarter);
        Assert.Same(session.Root, globals.MStarter.gameObject);
        Assert.Equal(GameState.GAME_STATE_INITIAL, Singleton<GameStatusManager>.Instance.MGameState);
        Assert.Equal("bye", session.Execute("quit"));
        Assert.True(session.Quit);
    }
}
