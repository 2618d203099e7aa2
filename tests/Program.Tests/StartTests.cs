/*
 * Starts the game without a server and steps 30 frames. It then checks that the Globals singleton
 * is the same object as Globals.Instance, that six of its managers sit on the player's root object
 * and that three more exist. Finally it checks that the quit command answers "bye" and sets the
 * player's quit flag.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void PlayerStartsTheGameAndGlobalsHoldTheManagers()
    {
        using (GameHarness game = new GameHarness(startServer: false))
        {
            Assert.Equal("frame 30", game.Player.Execute("frames 30"));

            Globals globals = Singleton<Globals>.Instance;
            Assert.Same(globals, Globals.Instance);
            Assert.Same(game.Player.Root, globals.MStarter.gameObject);
            Assert.Same(game.Player.Root, globals.MDataTableManager.gameObject);
            Assert.Same(game.Player.Root, globals.MGUIManager.gameObject);
            Assert.Same(game.Player.Root, globals.MGameDataManager.gameObject);
            Assert.Same(game.Player.Root, globals.MLSNetManager.gameObject);
            Assert.Same(game.Player.Root, globals.MGSNetManager.gameObject);
            Assert.NotNull(globals.MTeachManager);
            Assert.NotNull(globals.MSceneManager);
            Assert.NotNull(globals.MPortDefenseManager);
            Assert.Equal("bye", game.Player.Execute("quit"));
            Assert.True(game.Player.Quit);
        }
    }
}
