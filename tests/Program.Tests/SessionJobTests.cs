/*
 * Drives a GameHarness through the session from the server list into the port and checks both the
 * requests the stub server received and what the game's windows show. Each test builds a World of
 * canned responses and pushes, usually by altering GameHarness.ExampleWorld, then starts the
 * harness on it. It steps the game with RunUntil until a condition holds or the step budget runs
 * out. Windows are read as text through Player.Execute "show" and driven with "tap" and "type".
 * Requests are checked as "LS name" or "GS name" entries in Server.Received, or through Got. Where
 * a request must not go out, a run with a predicate that never holds uses up its whole budget
 * before the check.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// Login, server choice, role creation, entering the game, the player's data.
/// </summary>
public class SessionJobTests
{
    /// <summary>
    /// Adds two game servers on free local ports to the example world. Their loginState and
    /// recommendState differ. The first test expects "Second" to be preselected even though "First"
    /// is added before it, so the preselection does not follow list order.
    /// </summary>
    static World WithTwoServers()
    {
        World world = GameHarness.ExampleWorld();
        world.gameServers.Add(new JsonObject { ["id"] = 1, ["ip"] = "127.0.0.1", ["port"] = GameHarness.FreePort(), ["name"] = "First", ["loginState"] = 3, ["recommendState"] = 2 });
        world.gameServers.Add(new JsonObject { ["id"] = 2, ["ip"] = "127.0.0.1", ["port"] = GameHarness.FreePort(), ["name"] = "Second", ["loginState"] = 1, ["recommendState"] = 1 });
        return world;
    }

    [Fact]
    public void TheServerListChoosesTheLastUsedServerAndEntersTheOneTapped()
    {
        using (GameHarness game = new GameHarness(WithTwoServers(), tutorialDone: true))
        {
            game.LoginToServerList();
            string list = game.Player.Execute("show GUIPreLogin");
            Assert.Contains("WelcomeRoot/CurrServerText [SpriteText] text=\"Second\"", list);
            Assert.Contains("[UIListButton] text=\"First\"", list);

            // The tap must answer with the tapped path and must move the current-server text to
            // First before EnterPort runs. That way the port is entered on the tapped server, not
            // the preselected one.
            Assert.Equal("tapped GUIPreLogin/WelcomeRoot/ServerList/ServerItemPreb(Clone)", game.Player.Execute("tap GUIPreLogin/WelcomeRoot/ServerList/ServerItemPreb(Clone)"));
            Assert.Contains("CurrServerText [SpriteText] text=\"First\"", game.Player.Execute("show GUIPreLogin"));
            game.EnterPort();
            // The network manager's current server and the actor's shown server name must both
            // follow the tap: id 1 and name First, as WithTwoServers defines them.
            Assert.Equal(1, Globals.Instance.MLSNetManager.CurrGameServer.id);
            Assert.Equal("First", Globals.Instance.MGameDataManager.MActorData.PresentServerName);
        }
    }

    [Fact]
    public void TheChinaMobileChannelRegistersItsAccountBeforeTheLogin()
    {
        World world = GameHarness.ExampleWorld();
        // The register answer carries playerID 5001, which the test later expects stored as the
        // string "5001" in chinaMobileDeviceID.
        world.responses["REGISTER_REQ"] = new JsonObject { ["errorCode"] = 10000, ["playerID"] = 5001 };
        // The configure callback switches the output version to ChinaMobile and turns the SDK on.
        // With both set, the pre-login window offers AccountRoot/RegisterBtn, which the wait below
        // depends on.
        using (GameHarness game = new GameHarness(world, configure: () =>
        {
            GameDefines.OutputVerDefs = OutputVersionDefs.ChinaMobile;
            GameDefines.Setting_IsUseSDK = true;
        }))
        {
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPreLogin").Contains("AccountRoot/RegisterBtn")));
            // An empty name or password sends nothing.
            game.Player.Execute("tap GUIPreLogin/AccountRoot/RegisterBtn");
            game.Player.Execute("type GUIPreLogin/AccountRoot/AccountNameField captain");
            game.Player.Execute("tap GUIPreLogin/AccountRoot/RegisterBtn");
            // A predicate that never holds runs the full budget of 20. This gives a refused
            // REGISTER_REQ time to arrive before its absence is asserted.
            game.RunUntil(() => false, 20);
            Assert.DoesNotContain("LS REGISTER_REQ", game.Server.Received);

            game.Player.Execute("type GUIPreLogin/AccountRoot/AccountPassField secret");
            game.Player.Execute("tap GUIPreLogin/AccountRoot/RegisterBtn");
            // LoginToServerList waits through the registration that the tap above starts. The
            // exact count of one then shows that the refused taps queued nothing for later.
            game.LoginToServerList();
            Assert.Equal(1, game.Server.Received.Count(r => r == "LS REGISTER_REQ"));
            Assert.Equal("5001", GameDefines.chinaMobileDeviceID);
            Assert.Equal("captain", GameDefines.Setting_LoginName);
            // EnterGameBtn shows that the login went on past registration to the welcome panel.
            Assert.Contains("WelcomeRoot/EnterGameBtn", game.Player.Execute("show GUIPreLogin"));
        }
    }

    [Fact]
    public void TheGameServerLinkBeatsReconnectsWhenDroppedAndEndsOnAMultipleLogin()
    {
        World world = GameHarness.ExampleWorld();
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            // The heartbeat is not sent at once on entry, so the wait allows a long budget of
            // 1200.
            Assert.True(game.RunUntil(() => game.Server.Received.Contains("GS C2GS_HEARTBEAT_REQ"), 1200));

            // DropGameLinks cuts only the game server side. The client must notice this by itself,
            // send C2GS_RECONNECT_REQ and report Connected again.
            game.Server.DropGameLinks();
            Assert.True(game.RunUntil(() => game.Server.Received.Contains("GS C2GS_RECONNECT_REQ"), 6000));
            Assert.True(game.RunUntil(() => Globals.Instance.MGSNetManager.Connected, 600));

            // The push is set only after the reconnect, so GS2C_MULTIPLE_LOGIN arrives with a
            // later heartbeat. The client must then drop the game link, show GUIDialog and leave
            // the login server link closed as well.
            world.pushes["C2GS_HEARTBEAT_REQ"] = new System.Collections.Generic.List<World.Push> { new World.Push { opcode = "GS2C_MULTIPLE_LOGIN", body = new JsonObject { ["errorCode"] = 10000 } } };
            Assert.True(game.RunUntil(() => !Globals.Instance.MGSNetManager.Connected, 1200));
            Assert.Contains("GUIDialog", game.Player.Execute("windows"));
            Assert.False(Globals.Instance.MLSNetManager.Connected);
        }
    }

    /// <summary>
    /// Finds the first line of the GUILogin listing for the name field and reports whether its text
    /// is non-empty. First throws if the field is not listed, so callers only use it while GUILogin
    /// is open.
    /// </summary>
    static bool NameShown(GameHarness game)
    {
        return !game.Player.Execute("show GUILogin").Split('\n').First(l => l.Contains("TextInput/TextField [")).Contains("text=\"\"");
    }

    [Fact]
    public void ANewAccountCreatesItsRoleAndEntersThePort()
    {
        World world = GameHarness.ExampleWorld();
        // isFirst set to true, with no playerRole, makes the login answer lead to
        // GAME_STATE_ROLE_CREATE instead of the port, as the assert below checks.
        world.responses["C2GS_LOGIN_GAME_SERVER_REQ"] = new JsonObject { ["errorCode"] = 10000, ["isFirst"] = true };
        // The role comes from a second ExampleWorld because this world's login answer was just
        // replaced. DeepClone is needed since a System.Text.Json node that already has a parent
        // cannot be added to another object.
        JsonObject role = (JsonObject)GameHarness.ExampleWorld().responses["C2GS_LOGIN_GAME_SERVER_REQ"]["playerRole"].DeepClone();
        // Only admiralName differs from the example role. So "Newcomer" on the main screen proves
        // the actor data was filled from the create-role answer.
        role["playerRoleBase"]["admiralName"] = "Newcomer";
        world.responses["C2GS_CREATE_ROLE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["playerRole"] = role };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.LoginToServerList();
            game.Player.Execute("tap GUIPreLogin/WelcomeRoot/EnterGameBtn");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUILogin>() != null));
            Assert.Equal(GameState.GAME_STATE_ROLE_CREATE, Singleton<GameStatusManager>.Instance.MGameState);
            Assert.Contains("CampSelect/campButtonOK", game.Player.Execute("show GUILogin"));

            // The camp and role confirmations must come first; only after them does the name field
            // appear.
            game.Player.Execute("tap GUILogin/CampSelect/campButtonOK");
            game.Player.Execute("tap GUILogin/RoleSelect/RoleSelectButtonOk");
            // The name field asks for a random name at once; once it is in, an emptied name is refused.
            Assert.True(game.RunUntil(() => NameShown(game)));
            // Typing with no text empties the field. The run of 10 then shows that the OK tap sent
            // no C2GS_CREATE_ROLE_REQ.
            game.Player.Execute("type GUILogin/TextInput/TextField");
            game.Player.Execute("tap GUILogin/TextInput/InputButtonOK");
            game.RunUntil(() => false, 10);
            Assert.DoesNotContain("GS C2GS_CREATE_ROLE_REQ", game.Server.Received);

            game.Player.Execute("tap GUILogin/TextInput/RandomNameBtn");
            Assert.True(game.RunUntil(() => NameShown(game)));
            game.Player.Execute("tap GUILogin/TextInput/InputButtonOK");
            // Creating the role and entering the port take many steps, hence the budget of 1200.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIMainTank>() != null, 1200));
            Assert.Contains("TankLeftTop/Btn_name/SpriteText [SpriteText] text=\"Newcomer\"", game.Player.Execute("show GUIMainTank"));
        }
    }

    [Fact]
    public void EnteringThePortLoadsThePlayersDataShowsItOnTheMainScreenAndClosesTheLoading()
    {
        using (GameHarness game = new GameHarness(GameHarness.ExampleWorld(), tutorialDone: true))
        {
            game.LoginToServerList();
            game.Player.Execute("tap GUIPreLogin/WelcomeRoot/EnterGameBtn");
            GUILoading loading = null;
            // The loading window is captured inside the predicate so that the later wait checks
            // the hiding of this same instance. It must be visible while the entry is still going
            // on.
            Assert.True(game.RunUntil(() => (loading = Globals.Instance.MGUIManager.GetGUIWindow<GUILoading>()) != null && loading.IsVisible));
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIMainTank>() != null, 1200));
            Assert.True(game.Server.Received.Contains("GS GS2C_ENTER_PORT_RES"));
            // Once the main window exists, the loading window must hide within 60 steps.
            Assert.True(game.RunUntil(() => !loading.IsVisible, 60));
            Assert.Equal(GameState.GAME_STATE_PORT, Singleton<GameStatusManager>.Instance.MGameState);

            PlayerData actor = Globals.Instance.MGameDataManager.MActorData;
            Assert.Equal("Admiral", actor.BasicData.Name);
            Assert.Equal(12, actor.BasicData.Level);
            string main = game.Player.Execute("show GUIMainTank");
            Assert.Contains("TankLeftTop/Btn_name/SpriteText [SpriteText] text=\"Admiral\"", main);
            // These labels come from the example world's actor values. The main screen shows the
            // first with grouped thousands and the Btn_youliao one as a current/maximum pair.
            Assert.Contains("TankLeftTop/Btn_duihuang/SpriteText [SpriteText] text=\"52,000\"", main);
            Assert.Contains("TankLeftTop/Btn_youliao/SpriteText [SpriteText] text=\"180/200\"", main);
            Assert.Contains("TankLeftTop/Btn_zuanshi/SpriteText [SpriteText] text=\"300\"", main);
            // Each name must appear at least once after the entry. This fixes the set of data
            // exchanges that entering the port makes.
            foreach (string request in new[] { "GS GS2C_GENERAL_INFO_RES", "GS C2GS_WARSHIP_INFO_REQ", "GS C2GS_GET_BAG_INFO", "GS GS2C_FORMATION_GETROLEFORMATIONLIST_RES", "GS C2GS_GRANT_GET_MONEY_REQ" })
                Assert.Contains(request, game.Server.Received);
            // The count is fixed at exactly nine. Any change in how often the bag is asked for
            // during the entry fails here.
            Assert.Equal(9, game.Server.Received.Count(r => r == "GS C2GS_GET_BAG_INFO"));
        }
    }

    [Fact]
    public void AGuestBindsItsAccountAndUnbindsItFromTheAccountWindow()
    {
        // Setting_IsGuest set to true makes GUIAccountMgr show the guest panel with gtBindAccBtn.
        // The window is reached through the xitong button and then mImproveInfoBtn in GUIConfig.
        using (GameHarness game = new GameHarness(GameHarness.ExampleWorld(), configure: () => GameDefines.Setting_IsGuest = true, tutorialDone: true))
        {
            game.EnterPort();
            game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/xitong/ButtonInvisible");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIConfig>() != null, 10));
            game.Player.Execute("tap GUIConfig/m_settingParent0/mImproveInfoBtn");
            Assert.Contains("guestAccPanel/gtBindAccBtn", game.Player.Execute("show GUIAccountMgr"));

            game.Player.Execute("tap GUIAccountMgr/guestAccPanel/gtBindAccBtn");
            game.Player.Execute("type GUIAccountMgr/bindAccPanel/bindAccInput captain");
            game.Player.Execute("type GUIAccountMgr/bindAccPanel/bindPwdInput secret");
            game.Player.Execute("type GUIAccountMgr/bindAccPanel/bindPwdConfirmInput other");
            // A mismatched confirmation is refused, and so is the emptied one on the next tap.
            // USER_BINDING_REQ must still be absent after the run of 20.
            game.Player.Execute("tap GUIAccountMgr/bindAccPanel/bindAccBtn");
            game.Player.Execute("type GUIAccountMgr/bindAccPanel/bindPwdConfirmInput");
            game.Player.Execute("tap GUIAccountMgr/bindAccPanel/bindAccBtn");
            game.RunUntil(() => false, 20);
            Assert.False(game.Got("GS", PacketOpcode.USER_BINDING_REQ));

            game.Player.Execute("type GUIAccountMgr/bindAccPanel/bindPwdConfirmInput secret");
            game.Player.Execute("tap GUIAccountMgr/bindAccPanel/bindAccBtn");
            // With matching passwords the bind goes out, and the bound name then becomes the
            // stored login name.
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.USER_BINDING_REQ)));
            game.RunUntil(() => false, 20);
            Assert.Equal("captain", GameDefines.Setting_LoginName);

            // UpdateGUI is called directly so the window rebuilds after the bind. The delete panel
            // then shows the bound name, captain.
            Globals.Instance.MGUIManager.GetGUIWindow<GUIAccountMgr>().UpdateGUI();
            game.Player.Execute("tap GUIAccountMgr/guestAccPanel/gtDelRoleBtn");
            Assert.Contains("deleteAccPanel/delAccText [SpriteText] text=\"captain\"", game.Player.Execute("show GUIAccountMgr"));
            // The unbinding is sent only with the account's password typed.
            game.Player.Execute("tap GUIAccountMgr/deleteAccPanel/delConfirmBtn");
            game.RunUntil(() => false, 20);
            Assert.False(game.Got("GS", PacketOpcode.USER_UNBINDING_REQ));
            game.Player.Execute("type GUIAccountMgr/deleteAccPanel/delPwdInput secret");
            game.Player.Execute("tap GUIAccountMgr/deleteAccPanel/delConfirmBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.USER_UNBINDING_REQ)));
            // After the unbind the login name must become the empty string within 60 steps.
            Assert.True(game.RunUntil(() => GameDefines.Setting_LoginName == string.Empty, 60));
        }
    }

    [Fact]
    public void PushesChangeThePlayersRankAndTasks()
    {
        World world = GameHarness.ExampleWorld();
        // Clearing the example world's pushes leaves only the three below to reach the client
        // after entering the port.
        world.pushes.Clear();
        world.pushes["C2GS_ENTER_PORT_REQ"] = new System.Collections.Generic.List<World.Push>
        {
            new World.Push { opcode = "GS2C_PLAYER_INFO_CHANGE_RES", body = new JsonObject { ["errorCode"] = 10000, ["isAtOnceShow"] = true, ["roleRank"] = 2, ["roleFeat"] = 30, ["nextLevelFeat"] = 400 } },
            new World.Push { opcode = "GS2C_GM_PLAYER_MODIFY_VALUE", body = new JsonObject { ["errorCode"] = 10000, ["rank"] = 1, ["feat"] = 20, ["rankMaxFeat"] = 900 } },
            new World.Push { opcode = "GS2C_GM_TASK_COMPLETE", body = new JsonObject { ["errorCode"] = 10000, ["taskId"] = 700000001 } },
        };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            PlayerRankData rank = Globals.Instance.MGameDataManager.MActorData.RankData;
            // The asserts expect the GM push to add its rank and feat to those of the first push
            // (2+1 = 3, 30+20 = 50). Its rankMaxFeat replaces nextLevelFeat, giving 900 rather
            // than 400. The task id goes into the finished list.
            Assert.True(game.RunUntil(() => rank.RankLevel == 3 && Globals.Instance.MTaskManager._mFinishedList.Contains(700000001), 300));
            Assert.Equal(50, rank.CurrentRankFeat);
            Assert.Equal(900, rank.MaxRankFeat);
            Assert.Contains(700000001, Globals.Instance.MTaskManager._mFinishedList);
            // The rank-up effect ends in the rank window.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIRank>() != null, 300));
        }
    }

    [Fact]
    public void TheFleetRenameOpensWhenItsTaskIsDone()
    {
        World world = GameHarness.ExampleWorld();
        // The role starts with fleet name "Ship", so the change to "Vanguard" can be seen in the
        // actor data.
        world.responses["C2GS_LOGIN_GAME_SERVER_REQ"]["playerRole"]["playerRoleBase"]["roleFleetName"] = "Ship";
        world.pushes["C2GS_ENTER_PORT_REQ"] = new System.Collections.Generic.List<World.Push>
        {
            new World.Push { opcode = "C2GS_TASK_GETCOMPLETE_REQ", body = new JsonObject { ["errorCode"] = 10000, ["taskId"] = 700000160 } },
        };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUILogin>() != null, 300));
            game.Player.Execute("type GUILogin/TextInput/TextField Vanguard");
            game.Player.Execute("tap GUILogin/TextInput/InputButtonOK");
            // The new name must reach the actor data, and C2GS_UPDATE_FLEET_NAME_REQ must have
            // gone to the game server.
            Assert.True(game.RunUntil(() => Globals.Instance.MGameDataManager.MActorData.BasicData.FleetName == "Vanguard", 300));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_UPDATE_FLEET_NAME_REQ));
        }
    }

    [Fact]
    public void AnEnforcedUpgradeStopsTheLoginWithTheDownloadAddress()
    {
        World world = GameHarness.ExampleWorld();
        // The version answer carries isEnforceUpgrade and a download address. The dialog must show
        // that address.
        world.responses["CHANNEL_AND_VERSION_REQ"] = new JsonObject { ["errorCode"] = 10037, ["isEnforceUpgrade"] = true, ["versionDownload"] = "http://localhost/download" };
        using (GameHarness game = new GameHarness(world))
        {
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>() != null));
            Assert.Contains("http://localhost/download", game.Player.Execute("show GUIDialog"));
            // After a run of 30 the login must still not have begun: no LOGIN_CHALLENGE_REQ, and
            // no pre-login window.
            game.RunUntil(() => false, 30);
            Assert.False(game.Got("LS", PacketOpcode.LOGIN_CHALLENGE_REQ));
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUIPreLogin>());
        }
    }

    [Fact]
    public void AFailedRequestOfTheTipListShowsItsErrorText()
    {
        World world = GameHarness.ExampleWorld();
        // The friend list is asked for on entering the port. Its failing answer alone therefore
        // brings up GUIToolTips, with the text the assert expects for this code.
        world.responses["C2GS_Friend_List_Req"] = new JsonObject { ["errorCode"] = 10037 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIToolTips>() != null, 60));
            Assert.Contains("Please update the game.", game.Player.Execute("show GUIToolTips"));
        }
    }
}
