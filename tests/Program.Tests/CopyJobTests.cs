using System.Text.Json.Nodes;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The copy scene's triggers and drops, the copy sweep, the story tasks. The copy's
/// scene is an engine asset: the copy state places the objects its code needs (the sea, the
/// player's ship, a chest trigger per chest, the exit trigger); the player touches the sea where
/// a chest or the exit is, and the ship sails there.
/// </summary>
public class CopyJobTests
{
    static CopyStatus Copy { get { return Singleton<GameStatusManager>.Instance.MCopyStatus; } }

    static bool InState(GameState state) { return Singleton<GameStatusManager>.Instance.MGameState == state; }

    // The example world without the popups of the port entry (its GM task shows GUISingleDrop).
    static World QuietWorld()
    {
        World world = GameHarness.ExampleWorld();
        world.pushes.Remove("C2GS_PACKAGE_LOGIN_CHECK_REQ");
        return world;
    }

    // From the port: the copy list and its first copy's enter button.
    internal static void EnterFirstCopy(GameHarness game)
    {
        game.EnterPort();
        game.EnterFirstCopy();
    }

    // The player touches the sea where the object is (`touch` at its screen point).
    static void Touch(GameHarness game, string name)
    {
        Assert.StartsWith("touched", game.Player.Execute("touch " + name));
    }

    [Fact]
    public void InACopyTheShipsHealthAndTheRepairShowAndTheRepairIsOfferedAndSent()
    {
        World world = FleetDetailJobTests.FleetWorld();
        world.pushes.Remove("C2GS_PACKAGE_LOGIN_CHECK_REQ");
        world.responses["C2GS_WARSHIP_INFO_REQ"]["roleWarShip"][0]["roleCurrentLife"] = 300;
        world.responses["C2GS_FORMATION_GETROLEFORMATIONLIST_REQ"] = new JsonObject { ["errorCode"] = 10000, ["roleFormationList"] = new JsonArray { FleetServiceJobTests.Formation(1, 1, true, 1, 501) } };
        world.responses["C2GS_GET_SHIP_BLOOD_REQ"] = new JsonObject { ["errorCode"] = 10000, ["freeAddNum"] = -1, ["consumeMoney"] = 60000 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            EnterFirstCopy(game);
            // In the copy the main screen shows the formation's ship at 300 of 1000 and the repair.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIMainTank").Contains("ProgressBarSurfaceShip(Clone) [UIProgressBar] value=0.3")));
            // The repair button asks its cost; dearer than the silver it is refused, not sent.
            game.Player.Execute("tap GUIMainTank/buttonInvisible(Clone)");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Restore health for 60000 ingots?")));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIToolTips>() != null, 60));
            game.RunUntil(() => false, 20);
            Assert.False(game.Got("GS", PacketOpcode.C2GS_ADD_SHIP_BLOOD_REQ));
            // Asked again at a cost the silver covers, the repair confirmed is sent.
            world.responses["C2GS_GET_SHIP_BLOOD_REQ"]["consumeMoney"] = 500;
            game.Player.Execute("tap GUIMainTank/buttonInvisible(Clone)");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Restore health for 500 ingots?")));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_ADD_SHIP_BLOOD_REQ)));
        }
    }

    [Fact]
    public void AChestDropsItsLootAndTheExitShowsTheCopysDropsBeforeThePort()
    {
        using (GameHarness game = new GameHarness(QuietWorld(), tutorialDone: true))
        {
            EnterFirstCopy(game);
            Assert.Equal(new[] { 41, 42 }, Copy.GetHoldChestList());

            Touch(game, "Chest41");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUISingleDrop>() != null));
            Assert.Contains("DropList/DropItem0/DropTextPreb(Clone) [SpriteText] text=\"Silver300\"", game.Player.Execute("show GUISingleDrop"));
            Assert.Equal(new[] { 42 }, Copy.GetHoldChestList());
            Assert.Null(Copy.GetChestObject(41));

            Touch(game, "LeaveCopy");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUICopyDrop").Contains("QuitBtn [UIButton] text=\"\" state=NORMAL"), 600));
            string drops = game.Player.Execute("show GUICopyDrop");
            Assert.Contains("TitleText [SpriteText] text=\"Harbour Raid\"", drops);
            Assert.Contains("MoneyText [SpriteText] text=\"[#FF8A00FF]500\"", drops);
            Assert.Contains("ContributionText [SpriteText] text=\"[#D016F2FF]20\"", drops);
            Assert.Contains("TechnologyText [SpriteText] text=\"[#789EEDFF]7\"", drops);
            Assert.Contains("PackupNumText [SpriteText] text=\"1\"", drops);
            Assert.Contains("PingJiaText [SpriteText] text=\"Perfect\"", drops);

            game.Player.Execute("tap GUICopyDrop/QuitBtn");
            Assert.True(game.RunUntil(() => InState(GameState.GAME_STATE_PORT)));
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUICopyDrop>());
            Assert.Null(Copy.Actor);
        }
    }

    [Fact]
    public void AStaleSceneChangeDoesNotSetUpTheCopyStateASecondTime()
    {
        World world = QuietWorld();
        // An elite port: its copy list's arrows enter the next port.
        world.responses["C2GS_ENTER_PORT_REQ"]["seaPort"]["seaId"] = 1610000002;
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            game.Player.Execute("tap GUIMainTank/TankLeftBottom/Btn_gongji");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUICopySelect>() != null));
            // The next port, and the copy as soon as the port's scene change has begun: it is still
            // loading when the copy's is asked for.
            bool loading = false;
            EventManager.Subscribe(Games.ScenePublisher.NAME + ":" + Games.ScenePublisher.EVENT_PREPARE_LOAD).Handler = args => loading = true;
            game.Player.Execute("tap GUICopySelect/btnRight");
            Assert.True(game.RunUntil(() => loading, 60));
            game.Player.Execute("tap GUICopySelect/ScrollList/Container1/SingleCopyPrefab(Clone)/Bottom/ButtonEnter");
            Assert.True(game.RunUntil(() => InState(GameState.GAME_STATE_COPY)));
            GameObject actor = Copy.Actor;
            game.RunUntil(() => false, 10);
            Assert.True(InState(GameState.GAME_STATE_COPY));
            Assert.Equal(GameState.GAME_STATE_PORT, Singleton<GameStatusManager>.Instance.MGameLastState);
            Assert.Same(actor, Copy.Actor);
        }
    }
}
