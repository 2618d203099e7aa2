/*
 * Checks the newbie guidance that the server's beginners' answer turns on, by playing the game
 * through GameHarness against a scripted World. GuidanceWorld builds that answer from
 * module-and-value pairs. Each test enters the port and waits with RunUntil until Points finds the
 * bubble under the pointed widget. It then taps or touches widgets and checks three things: the
 * step that Step reads from the teach manager, the number of finish requests that Finishes counts,
 * and the windows' dumps. Finish counts are read before a tap and compared afterwards, so each
 * check is relative to that snapshot.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// The newbie guidance (TeachManager) started by the beginners' data from the server.
/// </summary>
public class GuidanceJobTests
{
    /// <summary>
    /// The widget where step 1 of both x07 and x08 points.
    /// </summary>
    const string Zhanshu = "GUIMainTank/TankRightBottom/BG/zhanshu/ButtonInvisible";
    /// <summary>
    /// The widget where x08 points after its first step is done.
    /// </summary>
    const string Zhenxing = "GUIMainTank/TankRightBottom/BG/zhanshu/group/Btn_zhenxing";

    // The beginners' answer: one status a module, x01 first; x64 = 0 keeps the guidance on. No
    // popups come with the port entry, so only the main screen's own opening refreshes the guidance.
    static World GuidanceWorld(params (int module, int value)[] modules)
    {
        World world = GameHarness.ExampleWorld();
        JsonArray status = new JsonArray();
        // Entry i-1 holds module i's value, and modules not given get -1; for example,
        // (8,1),(64,0) gives entry 7 = 1, entry 63 = 0 and -1 elsewhere. If a module is given
        // twice, First keeps the first value.
        for (int i = 1; i <= 64; i++)
            status.Add(modules.Where(m => m.module == i).Select(m => m.value).DefaultIfEmpty(-1).First());
        world.responses["C2GS_PLAYER_BEGINNERS_REQ"] = new JsonObject { ["errorCode"] = 10000, ["beginnerStatus"] = status };
        world.pushes.Clear();
        world.responses["C2GS_PACKAGE_LOGIN_CHECK_REQ"] = new JsonObject { ["errorCode"] = 10000, ["loginPackageIsRecive"] = true, ["loginPackageReciveDay"] = 1 };
        return world;
    }

    /// <summary>
    /// Received entries read "GS " plus an opcode name; each name is parsed back into the enum and
    /// compared by value, so other names sharing the finish request's value are counted too.
    /// </summary>
    static int Finishes(GameHarness game)
    {
        return game.Server.Received.Count(r => r.StartsWith("GS ")
            && (int)(PacketOpcode)Enum.Parse(typeof(PacketOpcode), r.Substring(3)) == (int)PacketOpcode.C2GS_PLAYER_BEGINNER_FINISH_REQ);
    }

    // The bubble's text line under the pointed widget (the bubble is named path + module + step).
    static bool Points(GameHarness game, string target, string moduleStep)
    {
        // Everything before the first slash is the window to dump; a target without a slash makes
        // Substring throw.
        string window = target.Substring(0, target.IndexOf('/'));
        // For Zhanshu with "x081" this gives
        // "TankRightBottom/BG/zhanshu/ButtonInvisible/GUIMainTank/TankRightBottom/BG/zhanshu/ButtonInvisiblex081/TipsText
        // ...": the path inside the window, then the bubble named after the full path.
        string line = target.Substring(window.Length + 1) + "/" + target + moduleStep + "/TipsText [SpriteText] text=\"Tap here.\"";
        return game.Player.Execute("show " + window).Contains(line);
    }

    static int Step(string module)
    {
        // The tests read -1 once the guidance is off and 1000000 once a module has ended.
        return Globals.Instance.MTeachManager.NewGetTeachStep(module);
    }

    [Fact]
    public void AModuleTheServerLeftRunningPointsInThePortAndMovesOnWhenThePointedWidgetIsTapped()
    {
        using (GameHarness game = new GameHarness(GuidanceWorld((8, 1), (64, 0)), tutorialDone: true))
        {
            game.EnterPort();
            Assert.True(game.RunUntil(() => Points(game, Zhanshu, "x081"), 30));
            // While the guidance runs, the copy button is listed as hidden; compare the test
            // without x64, where it is not.
            Assert.Contains("TankLeftBottom/Btn_gongji [UIButton] text=\"\" state=NORMAL hidden", game.Player.Execute("show GUIMainTank"));

            // Snapshot taken before the tap, so the later checks expect exactly one or two more
            // finish requests.
            int sent = Finishes(game);
            Assert.Equal("tapped " + Zhanshu, game.Player.Execute("tap " + Zhanshu));
            // The step moves on as soon as the tap returns, before the finish request has reached
            // the server.
            Assert.Equal(2, Step("x08"));
            Assert.True(game.RunUntil(() => Finishes(game) == sent + 1 && Points(game, Zhenxing, "x081000000"), 30));
            Assert.False(Points(game, Zhanshu, "x081"));

            // The last step ends the module; the formation window opens as the button does.
            game.Player.Execute("tap " + Zhenxing);
            // One finish request for each of the module's two steps.
            Assert.True(game.RunUntil(() => Finishes(game) == sent + 2 && Globals.Instance.MGUIManager.GetGUIWindow<GUIFormation>() != null, 30));
            Assert.Equal(1000000, Step("x08"));
            Assert.False(Points(game, Zhenxing, "x081000000"));
        }
    }

    [Fact]
    public void TapsOnALockedWidgetOrOnOneNotPointedAtLeaveTheStep()
    {
        using (GameHarness game = new GameHarness(GuidanceWorld((8, 1), (64, 0)), tutorialDone: true))
        {
            game.EnterPort();
            Assert.True(game.RunUntil(() => Points(game, Zhanshu, "x081"), 30));
            int sent = Finishes(game);
            // The copy button is locked (hidden) until x06 has opened: the tap does nothing.
            game.Player.Execute("tap GUIMainTank/TankLeftBottom/Btn_gongji");
            // A widget that is not locked but is not the one pointed at either.
            game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/jiandui/ButtonInvisible");
            // A condition that never holds just lets the game run for the whole bound, so any late
            // reaction to the taps would have happened.
            game.RunUntil(() => false, 10);
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUICopySelect>());
            Assert.Equal(1, Step("x08"));
            Assert.Equal(sent, Finishes(game));
            Assert.True(Points(game, Zhanshu, "x081"));
        }
    }

    [Fact]
    public void AStepTheServerDoesNotKeepMovesOnWithoutARequest()
    {
        using (GameHarness game = new GameHarness(GuidanceWorld((7, 1), (64, 0)), tutorialDone: true))
        {
            game.EnterPort();
            Assert.True(game.RunUntil(() => Points(game, Zhanshu, "x071"), 30));
            int sent = Finishes(game);
            game.Player.Execute("tap " + Zhanshu);
            Assert.True(game.RunUntil(() => Points(game, "GUIMainTank/TankRightBottom/BG/zhanshu/group/Btn_keji", "x072"), 30));
            // x07 still moves to step 2, but the finish count stays unchanged.
            Assert.Equal(2, Step("x07"));
            Assert.Equal(sent, Finishes(game));
        }
    }

    [Fact]
    public void TheSettingsToggleTurnsTheGuidanceOff()
    {
        using (GameHarness game = new GameHarness(GuidanceWorld((8, 1), (64, 0)), tutorialDone: true))
        {
            game.EnterPort();
            Assert.True(game.RunUntil(() => Points(game, Zhanshu, "x081"), 30));
            game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/xitong/ButtonInvisible");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIConfig>() != null, 10));
            // The newbie indicator toggle starts in state 1 while the guidance is on.
            Assert.Contains("mNewbieIndicatorBtn [UIStateToggleBtn] text=\"\" state=1 (two)", game.Player.Execute("show GUIConfig"));

            int sent = Finishes(game);
            // Turning the toggle off clears IsOpenTeach at once and sends one finish request.
            game.Player.Execute("tap GUIConfig/m_settingParent1/mNewbieIndicatorBtn");
            Assert.False(Globals.Instance.MTeachManager.IsOpenTeach);
            Assert.True(game.RunUntil(() => Finishes(game) == sent + 1, 30));
            game.Player.Execute("tap GUIConfig/FormRoot/UICloseBtn");
            game.Player.Execute("tap " + Zhanshu);
            game.RunUntil(() => false, 10);
            Assert.Equal(sent + 1, Finishes(game));
            // With the guidance off, x08 reads -1 and tapping its old target sends nothing more.
            Assert.Equal(-1, Step("x08"));
        }
    }

    [Fact]
    public void WithoutTheServersGuidanceMarkTheMainScreenIsNeitherLockedNorPointed()
    {
        // Without a value for x64, its entry stays -1.
        using (GameHarness game = new GameHarness(GuidanceWorld((8, 1)), tutorialDone: true))
        {
            game.EnterPort();
            game.RunUntil(() => false, 10);
            Assert.False(Globals.Instance.MTeachManager.IsOpenTeach);
            string main = game.Player.Execute("show GUIMainTank");
            // Carriage returns are removed and a newline is appended, so the match has to end
            // right after NORMAL, which proves there is no " hidden" suffix even when this is the
            // last line.
            Assert.Contains("TankLeftBottom/Btn_gongji [UIButton] text=\"\" state=NORMAL\n", main.Replace("\r", "") + "\n");
            Assert.DoesNotContain("TipsText", main);
        }
    }

    [Fact]
    public void AfterTheFirstEnterBattleTheGuidancePointsInThePort()
    {
        // x03 (left at 0) opens as the first battle ends: its arrow stands on the coastal battery's
        // name label, and touching the building ends the module; the other modules' buildings are
        // locked.
        using (GameHarness game = new GameHarness(GuidanceWorld((3, 0), (8, 1), (64, 0))))
        {
            game.LoginToServerList();
            game.Player.Execute("tap GUIPreLogin/WelcomeRoot/EnterGameBtn");
            // The first battle starts after Enter Game; the bounds here are long because login and
            // battle loading run first.
            Assert.True(game.RunUntil(() => UnityEngine.Object.FindObjectOfType(typeof(TeachFirstEnterGame)) != null, 1200));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUITaskTalkView").Contains("TalkText"), 1200));
            game.Player.Execute("tap TeachFirstEnterGame/skipBtn");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIMainTank>() != null
                && Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_PORT, 1200));
            Assert.True(game.RunUntil(() => Points(game, Zhanshu, "x081"), 30));
            // A 3D item under EZ3DItemParent; its bubble name appends x03 and 1000000 to the path.
            const string Board = "EZ3DItemParent/900060100";
            Assert.True(game.RunUntil(() => game.Player.Execute("show UICamera/" + Board).Contains(Board + "x031000000/TipsText [SpriteText] text=\"Tap here.\""), 30));

            // The bulletin board that the port opens is closed first.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUISystemBb>() != null, 60));
            game.Player.Execute("tap GUISystemBb/FormRoot/UICloseBtn");
            // The shipyard is locked (and its label hidden) until x19 opens: its touch does nothing.
            Assert.Contains("900070100 [SpriteText] text=\"Shipyard\" hidden", game.Player.Execute("show UICamera/EZ3DItemParent"));
            game.Player.Execute("touch 900070100");
            game.RunUntil(() => false, 10);
            // Touching the shipyard would ask for the engineer's cooldown; the absence of that
            // request shows the touch did nothing.
            Assert.False(game.Got("GS", PacketOpcode.Ship_Blueprint_Engineer_Get_Cd_Time_Req));
            int sent = Finishes(game);
            Assert.StartsWith("touched", game.Player.Execute("touch 900060100"));
            Assert.True(game.RunUntil(() => Finishes(game) == sent + 1, 30));
            // The touch on the coastal battery ended x03, and no x03 bubble is left in the scene.
            Assert.Equal(1000000, Step("x03"));
            Assert.DoesNotContain("x03", game.Player.Execute("show UICamera/EZ3DItemParent"));
        }
    }
}
