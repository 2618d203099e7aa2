/*
 * Drives the first-start tutorial battle through the harness: logging in, tapping enter, then
 * following the scripted scene, its talks and the move into the port. Whether the scene runs
 * depends on a marker file in the harness's data path. Without the marker, the enter reply is
 * buffered by the teach manager and the scene plays. Skipping or finishing the scene writes the
 * marker, and the buffered enter then takes the player into the port. The helpers find the scene
 * object, test for the port by both its window and the game state, and name the marker file.
 */
using GameData.BattleGameData;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The first-enter battle (scene "T_FirstEnter", placed by SceneManager).
/// </summary>
public class TutorialJobTests
{
    static TeachFirstEnterGame FirstEnterScene()
    {
        return (TeachFirstEnterGame)Object.FindObjectOfType(typeof(TeachFirstEnterGame));
    }

    static bool InPort()
    {
        // The port counts only when its main window exists and the game state says port; either
        // check alone is not enough for these tests.
        return Globals.Instance.MGUIManager.GetGUIWindow<GUIMainTank>() != null
            && Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_PORT;
    }

    static string Marker(GameHarness game)
    {
        return Path.Combine(game.DataPath, "1EnterGameTeachingDone.txt");
    }

    // From the server list to the first-enter scene: the enter reply is kept and the beginners'
    // data asked for; with no marker file the scene is loaded and its object placed.
    static void EnterFirstEnterScene(GameHarness game)
    {
        game.LoginToServerList();
        game.Player.Execute("tap GUIPreLogin/WelcomeRoot/EnterGameBtn");
        // The scene object has up to 1200 frames to appear.
        Assert.True(game.RunUntil(() => FirstEnterScene() != null, 1200));
        Assert.True(game.Got("GS", PacketOpcode.C2GS_PLAYER_BEGINNERS_REQ));
        Assert.NotNull(Globals.Instance.MTeachManager.m_bufferEnterGamePacket);
    }

    [Fact]
    public void TheFirstStartPlaysTheScriptedBattleWithItsTalksThenEntersThePort()
    {
        using (GameHarness game = new GameHarness(GameHarness.ExampleWorld()))
        {
            EnterFirstEnterScene(game);
            SpriteText intro = FirstEnterScene().transform.Find("ScrollText").GetComponent<SpriteText>();
            // The intro text must appear within 10 frames of the scene being found, and no marker
            // is written while the scene plays.
            Assert.True(game.RunUntil(() => intro.Text == "The fleet sails out.", 10));
            Assert.False(File.Exists(Marker(game)));

            // The intro scrolls and fades, then each talk waits for a tap on the talk view; the
            // ship sails where the sea is touched, to its destination.
            List<string> talks = new List<string>();
            // Sticky flag: the battle window is gone again by the time the loop reaches the port,
            // so it is recorded whenever it is seen.
            bool battle = false;
            Assert.True(game.RunUntil(() =>
            {
                battle |= Globals.Instance.MGUIManager.GetGUIWindow<GUIBattle>() != null;
                string talk = game.Player.Execute("show GUITaskTalkView");
                // A talk is showing when the view has a TalkText node; otherwise, after the first
                // talk only, the sea is touched every 30 frames so the ship sails on to its
                // destination.
                if (talk.Contains("TalkText"))
                {
                    // Takes the quoted value after the first text=" that follows TalkText; 6 is
                    // the length of text=".
                    talks.Add(talk.Substring(talk.IndexOf("text=\"", talk.IndexOf("TalkText")) + 6).Split('"')[0]);
                    // The third talk is the one the battle waits on.
                    if (talks.Count == 3)
                    {
                        // The battle waits on its first talk: no step plays until the tap.
                        game.Player.Execute("frames 120");
                        Assert.Equal(0, Singleton<GameStatusManager>.Instance.MBattleStatus.PlayedStepCount);
                        Assert.Contains("Battle stations.", game.Player.Execute("show GUITaskTalkView"));
                    }
                    // The tap must be acknowledged; it is what lets the next step or talk go on.
                    Assert.Equal("tapped GUITaskTalkView/TalkBtn", game.Player.Execute("tap GUITaskTalkView/TalkBtn"));
                }
                else if (talks.Count == 1 && EngineLoop.FrameCount % 30 == 0)
                    Assert.StartsWith("touched", game.Player.Execute("touch TeachFirstEnterGame/MoveDestination"));
                return InPort();
            }, 6000));
            Assert.True(battle);
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUIBattle>());
            // Exactly these five talks, in this order; an extra or repeated talk fails the test.
            Assert.Equal(new[] { "Captain, the enemy is near. Tap to go on.", "We are in position.", "The enemy fleet! Battle stations.", "Fire!", "A ship is lost. Hold on." }, talks);
            // Finishing writes the marker, removes the scene object and clears the teach flag.
            Assert.True(File.Exists(Marker(game)));
            Assert.Null(FirstEnterScene());
            Assert.False(TeachFirstEnterGame.TeachState);
        }
    }

    [Fact]
    public void SkipEndsTheSceneAtOnceAndTheBufferedEnterTakesThePlayerIntoThePort()
    {
        using (GameHarness game = new GameHarness(GameHarness.ExampleWorld()))
        {
            EnterFirstEnterScene(game);
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUITaskTalkView").Contains("Captain, the enemy is near."), 1200));
            // While the scene plays, the buffered enter has not been sent yet.
            Assert.False(game.Got("GS", PacketOpcode.C2GS_ENTER_PORT_REQ));

            // The skip button is the scene's, not a window's.
            Assert.Equal("tapped TeachFirstEnterGame/skipBtn", game.Player.Execute("tap TeachFirstEnterGame/skipBtn"));
            // The marker is written at once on the tap, before any frame runs.
            Assert.True(File.Exists(Marker(game)));
            Assert.True(game.RunUntil(InPort, 1200));
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUIBattle>());
        }
    }

    [Fact]
    public void AtTheLowestQualityTheFirstBattleIsTheFourAgainstFourReplay()
    {
        using (GameHarness game = new GameHarness(GameHarness.ExampleWorld(), configure: () => GameDefines.Setting_ScreenQuality = 0))
        {
            EnterFirstEnterScene(game);
            // Taps through each talk and sails the ship until the battle window opens, then reads
            // the result of the battle being fought.
            Assert.True(game.RunUntil(() =>
            {
                if (game.Player.Execute("show GUITaskTalkView").Contains("TalkText")) game.Player.Execute("tap GUITaskTalkView/TalkBtn");
                else if (EngineLoop.FrameCount % 30 == 0) game.Player.Execute("touch TeachFirstEnterGame/MoveDestination");
                return Globals.Instance.MGUIManager.GetGUIWindow<GUIBattle>() != null;
            }, 3000));
            BattleResult fought = Singleton<GameStatusManager>.Instance.MBattleStatus.MBattleResult;
            // Ship counts per fleet, in fleet order: four against four.
            Assert.Equal(new[] { 4, 4 }, fought.Fleets.ConvertAll(f => f.Ships.Count).ToArray());
        }
    }

    [Fact]
    public void AStartWithTheMarkerFileGoesStraightToThePort()
    {
        // Here the tutorial is already marked done when the harness is created.
        using (GameHarness game = new GameHarness(GameHarness.ExampleWorld(), tutorialDone: true))
        {
            bool scene = false;
            game.LoginToServerList();
            game.Player.Execute("tap GUIPreLogin/WelcomeRoot/EnterGameBtn");
            // scene records whether the scene object ever appeared on the way to the port.
            Assert.True(game.RunUntil(() => { scene |= FirstEnterScene() != null; return InPort(); }, 1200));
            // The beginners' data is still asked for when the marker skips the scene.
            Assert.True(game.Got("GS", PacketOpcode.C2GS_PLAYER_BEGINNERS_REQ));
            Assert.False(scene);
        }
    }
}
