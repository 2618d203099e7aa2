/*
 * Plays the guild battle, the world boss and the convoy through the activity page against a
 * scripted server. Each test builds a World from the example world with its pushes cleared and
 * sets the JSON answers the client will get, keyed by opcode. It then taps and reads windows
 * through the harness player's show and tap commands. The guild battle and boss buttons appear
 * only once their info is pushed after a heartbeat, so those tests go through AwaitPushedButton,
 * while the convoy is opened by tapping its button directly. Tests also change entries in
 * World.responses during a run and expect later requests to see the new answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static GameHarness;

/// <summary>
/// The guild battle, the world boss, the convoy.
/// </summary>
public class UnionJobTests
{
    /// <summary>
    /// Clears the example world's scripted pushes so that nothing arrives unasked; tests add only
    /// the pushes they need.
    /// </summary>
    static World QuietWorld()
    {
        World world = GameHarness.ExampleWorld();
        world.pushes.Clear();
        return world;
    }

    static void OpenActivityPage(GameHarness game)
    {
        game.EnterPort();
        // The main screen asks for the guild battle's info as it opens; its answer is let in
        // before the page opens, so that only the answers the tests ask for reach the page.
        Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.UNION_BATTLE_INFO_RES), 300));
        // Runs 30 more frames, with the result ignored, so the info answer is handled before the
        // page opens.
        game.RunUntil(() => false, 30);
        game.Player.Execute("tap GUIMainTank/btnActivity");
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>() != null, 100));
    }

    // ---- The guild battle ----

    static JsonObject Sea(int id, string name, int unionId, string union, int leaderId, string leader)
    {
        // Builds one entry of the seas list answer from its ids and names.
        return new JsonObject { ["seasId"] = id, ["seasName"] = name, ["belongsUnionId"] = unionId, ["belongsUnionName"] = union, ["battleLeaderId"] = leaderId, ["battleLeaderName"] = leader };
    }

    static World UnionWorld(bool member, int status)
    {
        World world = QuietWorld();
        world.responses["C2GS_PACKAGE_LOGIN_CHECK_REQ"] = new JsonObject { ["errorCode"] = 10000, ["loginPackageIsRecive"] = true, ["loginPackageReciveDay"] = 1 };
        // member chooses between a guild member answer, in which the player's roleId equals the
        // guild's factionRoleId, and an error-coded answer used for a player outside a guild.
        world.responses["FACTION_MEMBER_INFO_REQ"] = member
            ? new JsonObject { ["errorCode"] = 10000, ["factionMember"] = new JsonObject { ["roleId"] = 1001, ["roleName"] = "Admiral",
                ["faction"] = new JsonObject { ["factionId"] = 5, ["factionBase"] = new JsonObject { ["factionName"] = "Sea Wolves", ["factionRoleId"] = 1001, ["factionRoleName"] = "Admiral" } } } }
            : new JsonObject { ["errorCode"] = 69002 };
        world.responses["UNION_BATTLE_INFO_RES"] = new JsonObject { ["errorCode"] = 10000, ["isOpen"] = true, ["status"] = status, ["nextStatusRemainderSecond"] = 5400, ["continueSecond"] = 7200 };
        // A test that wants a reward shown replaces this error-coded answer.
        world.responses["UNION_BATTLE_GET_REWARD_RES"] = new JsonObject { ["errorCode"] = 10001 };
        // Two seas: North Sea is held by another guild, and Coral Sea has -1 ids and empty names.
        world.responses["UNION_BATTLE_GET_SEAS_LIST_RES"] = new JsonObject { ["seas"] = new JsonArray {
            Sea(1, "North Sea", 6, "Reef Hawks", 33, "Stranger"), Sea(2, "Coral Sea", -1, "", -1, "") } };
        return world;
    }

    // The guild battle's and the boss's buttons are put on the activity page by their info
    // arriving while the page is open: the server pushes it after a heartbeat while the event runs.
    internal static void AwaitPushedButton(GameHarness game, string info, GUIActivity.BtnType button)
    {
        // Replaces any heartbeat pushes, so the next heartbeat answer is followed by the info. The
        // push reuses the answer this world holds under the same opcode, so a test's change to
        // that answer, such as isOpen, is what gets pushed.
        game.World.pushes["C2GS_HEARTBEAT_REQ"] = new List<World.Push> { new World.Push { opcode = info, body = game.World.responses[info] } };
        // The page's view always holds the button; it is the page's own once the info added it.
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>().DictBtn.ContainsKey(button), 1200));
    }

    // The guild-battle button's tap asks for the guild member info, whose answer asks for the
    // battle's info, which opens the battle window.
    internal static void OpenGuildBattle(GameHarness game)
    {
        OpenActivityPage(game);
        AwaitPushedButton(game, "UNION_BATTLE_INFO_RES", GUIActivity.BtnType.juntuanzhan);
        // The button must be enabled before the tap. The window opens only after the member info
        // answer and then the battle info answer, so up to 300 frames are allowed.
        Assert.Contains("state=NORMAL", Line(game.Player.Execute("show GUIActivity"), "panelActivity/juntuanzhan"));
        Assert.Equal("tapped GUIActivity/panelActivity/juntuanzhan", game.Player.Execute("tap GUIActivity/panelActivity/juntuanzhan"));
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>() != null, 300));
    }

    [Fact]
    public void AGuildLeaderSeesTheSeasOfTheQuotaRoundAndContendsForOne()
    {
        using (GameHarness game = new GameHarness(UnionWorld(true, 1), tutorialDone: true))
        {
            OpenGuildBattle(game);
            // Waits for the second sea's row, which shows the seas list has been filled, before
            // reading the whole window.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUISociatyBattle").Contains("haiyu [SpriteText] text=\"Coral Sea\""), 100));
            string battle = game.Player.Execute("show GUISociatyBattle");
            // The first cloned row, which holds North Sea.
            const string Row = "mingesai/scrolist/container/Radio7(Clone)";
            // Worked numbers: 5400 of 7200 seconds remain. 5400 s is 1.5 h, shown in whole hours
            // as 1 h, and the bar is (7200 - 5400) / 7200 = 0.25.
            Assert.Contains("CustomRoot/TimeDeadline/SpriteText [SpriteText] text=\"Time left: 1 h\"", battle);
            Assert.Contains("CustomRoot/TimeDeadline/Bar [UIProgressBar] value=0.25", battle);
            Assert.Contains(Row + "/haiyu [SpriteText] text=\"North Sea\"", battle);
            Assert.Contains(Row + "/gonghui [SpriteText] text=\"Reef Hawks\"", battle);
            Assert.Contains(Row + "/leizhu [SpriteText] text=\"Stranger\"", battle);
            // The member's guild asks for its battle reward; the activity page has closed.
            Assert.True(game.Got("GS", PacketOpcode.UNION_BATTLE_GET_REWARD_RES));
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>());

            // The leader contends for the first sea (selected, held by another guild) and wins it.
            game.World.responses["UNION_BATTLE_CONTEND_RES"] = new JsonObject { ["errorCode"] = 10000, ["isWin"] = true, ["seasId"] = 1, ["oldLeaderName"] = "Stranger", ["oldUnionName"] = "Reef Hawks" };
            // Tapping this row's button sends the contend request for the first sea.
            game.Player.Execute("tap GUISociatyBattle/" + Row + "/gonglei");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("You beat Stranger of Reef Hawks and took the seat in North Sea."), 100));
            Assert.True(game.Got("GS", PacketOpcode.UNION_BATTLE_CONTEND_RES));
            game.Player.Execute("tap GUIDialog/Button1OK");
            // Waits up to 30 frames for the dialog to close; the result is not asserted.
            game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>() == null || !Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>().IsVisible, 30);

            // Another try within three seconds is held back on the client with the seconds to wait.
            int sent = game.Server.Received.Count(r => r == "GS UNION_BATTLE_CONTEND_RES");
            game.Player.Execute("tap GUISociatyBattle/" + Row + "/gonglei");
            // The held-back tap gives a dialog naming North Sea's group instead of a request.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Group North Sea"), 30));
            Assert.Equal(sent, game.Server.Received.Count(r => r == "GS UNION_BATTLE_CONTEND_RES"));
        }
    }

    [Fact]
    public void AWaitingBattleRewardIsShownToAMemberAndClaimedOnConfirm()
    {
        World world = UnionWorld(true, 1);
        // A success answer with a score and rewards makes the reward dialog appear once the battle
        // window opens.
        world.responses["UNION_BATTLE_GET_REWARD_RES"] = new JsonObject { ["errorCode"] = 10000, ["record"] = 40, ["rewardMoney"] = 300, ["rewardFeat"] = 5, ["rewardHonor"] = 2 };
        world.responses["UNION_BATTLE_RECEIVE_REWARD_RES"] = new JsonObject { ["errorCode"] = 10000 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenGuildBattle(game);
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Score 40. Reward: 300 silver, 5 feat, 2 honor."), 100));
            // Nothing is claimed until the dialog is confirmed.
            Assert.False(game.Got("GS", PacketOpcode.UNION_BATTLE_RECEIVE_REWARD_RES));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.UNION_BATTLE_RECEIVE_REWARD_RES), 100));
            // The claim's answer is acknowledged with a tooltip.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIToolTips").Contains("Success."), 100));
        }
    }

    [Fact]
    public void OutsideAGuildOnlyTheRulesShowWithoutACountdownAndNothingIsAsked()
    {
        using (GameHarness game = new GameHarness(UnionWorld(false, 1), tutorialDone: true))
        {
            OpenGuildBattle(game);
            // Waits for the rules text before reading the window.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUISociatyBattle").Contains("jianjie/item [SpriteText] text=\"Sign up to join.\""), 100));
            string battle = game.Player.Execute("show GUISociatyBattle");
            Assert.Contains("CustomRoot/TitleBG/SpriteText [SpriteText] text=\"Group battle\"", battle);
            Assert.Contains("jianjie/bottom [SpriteText] text=\"Only group leaders can sign up.\"", battle);
            // There is no countdown line at all, not even an empty one.
            Assert.DoesNotContain("CustomRoot/TimeDeadline/SpriteText", battle);
            // The 20 frames give any request time to go out before the test asserts that none was
            // sent.
            game.RunUntil(() => false, 20);
            Assert.False(game.Got("GS", PacketOpcode.UNION_BATTLE_GET_REWARD_RES));
            Assert.False(game.Got("GS", PacketOpcode.UNION_BATTLE_GET_SEAS_LIST_RES));
        }
    }

    [Fact]
    public void AClosedGuildBattleLeavesItsButtonDisabledAndOpensNothing()
    {
        World world = UnionWorld(true, 1);
        // Changing this node changes both the answer and what AwaitPushedButton pushes, since the
        // push reuses it.
        world.responses["UNION_BATTLE_INFO_RES"]["isOpen"] = false;
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenActivityPage(game);
            AwaitPushedButton(game, "UNION_BATTLE_INFO_RES", GUIActivity.BtnType.juntuanzhan);
            // Info with isOpen false still adds the button, but disabled.
            Assert.Contains("state=DISABLED", Line(game.Player.Execute("show GUIActivity"), "panelActivity/juntuanzhan"));
            game.Player.Execute("tap GUIActivity/panelActivity/juntuanzhan");
            // Frames run so that a window about to open would have opened.
            game.RunUntil(() => false, 30);
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>());
        }
    }

    // ---- The world boss ----

    static World BossWorld(int status)
    {
        World world = QuietWorld();
        world.responses["C2GS_PACKAGE_LOGIN_CHECK_REQ"] = new JsonObject { ["errorCode"] = 10000, ["loginPackageIsRecive"] = true, ["loginPackageReciveDay"] = 1 };
        // Worked numbers: 3725 of 7450 seconds remain. 3725 s is 1 h 2 min 5 s, shown as 01:02:05
        // and ticking down, so the tests match only up to 01:02:0. The bar is (7450 - 3725) / 7450
        // = 0.5.
        world.responses["BOSS_BATTLE_INFO_RES"] = new JsonObject { ["errorCode"] = 10000, ["isOpen"] = true, ["status"] = status, ["nextStatusRemainderSecond"] = 3725, ["continueSecond"] = 7450, ["clearCDConsumeIngot"] = 5 };
        world.responses["BOSS_BATTLE_GET_REWARD_RES"] = new JsonObject { ["errorCode"] = 10001 };
        return world;
    }

    // The boss button's tap opens the boss window.
    internal static void OpenBoss(GameHarness game)
    {
        OpenActivityPage(game);
        // The same enabled check as for the guild battle, this time for the boss button.
        AwaitPushedButton(game, "BOSS_BATTLE_INFO_RES", GUIActivity.BtnType.bosszhan);
        Assert.Contains("state=NORMAL", Line(game.Player.Execute("show GUIActivity"), "panelActivity/bosszhan"));
        Assert.Equal("tapped GUIActivity/panelActivity/bosszhan", game.Player.Execute("tap GUIActivity/panelActivity/bosszhan"));
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>() != null, 300));
    }

    static JsonObject Top(string name, int level, int harm, int money, bool lastKill)
    {
        // With feat and honor 0 and item id -1, the reward column shows only silver, as in
        // Silverx300、 below.
        return new JsonObject { ["roleName"] = name, ["roleDegree"] = level, ["harm"] = harm, ["rewardMoney"] = money, ["rewardFeat"] = 0, ["rewardHonor"] = 0, ["rewardItemId"] = -1, ["isLastKilled"] = lastKill };
    }

    [Fact]
    public void BeforeTheFightTheBossWindowCountsDownListsTheLastTopAndShowsTheRules()
    {
        World world = BossWorld(0);
        // Two rows: Mate is the last killer and Admiral is not.
        world.responses["BOSS_BATTLE_GET_HISTORY_PLAYER_TOP_RES"] = new JsonObject { ["errorCode"] = 10000, ["tops"] = new JsonArray { Top("Mate", 9, 5000, 300, true), Top("Admiral", 12, 4000, 200, false) } };
        world.responses["BOSS_BATTLE_DESCRIPTION_RES"] = new JsonObject { ["errorCode"] = 10000, ["openTime"] = "21:00", ["continueMinute"] = 30, ["limitDegree"] = 20 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenBoss(game);
            // No reward waits (the server refuses it), so the info page counts down to the fight.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIBossBattle").Contains("labelInfoTime [SpriteText] text=\"Next battle in 01:02:0"), 100));
            // The rules description is asked for as the window opens, before any tap.
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.BOSS_BATTLE_DESCRIPTION_RES), 100));
            // These frames let the description and top answers be handled before the snapshot.
            game.RunUntil(() => false, 20);
            string boss = game.Player.Execute("show GUIBossBattle");
            Assert.Contains("progressTime [UIProgressBar] value=0.5", boss);
            // The last top, each row a rank, name, level, damage and reward: the last killer's row
            // in one colour, the player's own in another.
            Assert.Contains("tScrollList/List [UIScrollList] items=2", boss);
            Assert.Contains("itemPfb(Clone)/Lable1 [SpriteText] text=\"" + GUIFontColor.NewColor8H + "Mate\"", boss);
            Assert.Contains("itemPfb(Clone)/Lable4 [SpriteText] text=\"" + GUIFontColor.NewColor8H + "Silverx300、\"", boss);
            // In the show output, the second clone is named with #2.
            Assert.Contains("itemPfb(Clone)#2/Lable1 [SpriteText] text=\"" + GUIFontColor.NewColor3H + "Admiral\"", boss);
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>());

            // No frames run between this tap and the show, so the rule text comes from the
            // description answer received earlier.
            game.Player.Execute("tap GUIBossBattle/btnRuleInfo");
            boss = game.Player.Execute("show GUIBossBattle");
            Assert.Contains("labelRuleInfo [SpriteText] text=\"Opens at 21:00 for 30 min, level 20+\"", boss);
        }
    }

    [Fact]
    public void AWaitingRewardIsShownOnOpeningAndReceivedOnConfirm()
    {
        World world = BossWorld(0);
        world.responses["BOSS_BATTLE_GET_REWARD_RES"] = new JsonObject { ["errorCode"] = 10000, ["totalHarm"] = 4000, ["rewardMoney"] = 200, ["rewardFeat"] = 3, ["rewardHonor"] = 1, ["rewardItemId"] = -1 };
        world.responses["BOSS_BATTLE_RECEIVE_REWARD_RES"] = new JsonObject { ["errorCode"] = 10000 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenBoss(game);
            // The reward dialog is part of the boss window (theDialog), not a GUIDialog.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIBossBattle").Contains("theDialog/Msg [SpriteText] text=\"Damage 4000, silver 200, feat 3, honor 1. \""), 100));
            // Until confirmed, the info page does not count down.
            Assert.Contains("labelInfoTime [SpriteText] text=\"\"", game.Player.Execute("show GUIBossBattle"));
            Assert.False(game.Got("GS", PacketOpcode.BOSS_BATTLE_RECEIVE_REWARD_RES));

            game.Player.Execute("tap GUIBossBattle/theDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.BOSS_BATTLE_RECEIVE_REWARD_RES), 100));
            // After the claim, the countdown starts as it does when no reward is waiting.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIBossBattle").Contains("labelInfoTime [SpriteText] text=\"Next battle in 01:02:0"), 100));
        }
    }

    // ---- The convoy ----

    static JsonObject Route(int money, int feat, int iron, int wood, int seconds)
    {
        // One convoy route; keepTime is its escort time in seconds.
        return new JsonObject { ["moneyBase"] = money, ["GongJiReward"] = feat, ["ironReward"] = iron, ["woodReward"] = wood, ["keepTime"] = seconds };
    }

    static World ConvoyWorld()
    {
        World world = QuietWorld();
        world.responses["C2GS_PACKAGE_LOGIN_CHECK_REQ"] = new JsonObject { ["errorCode"] = 10000, ["loginPackageIsRecive"] = true, ["loginPackageReciveDay"] = 1 };
        // Four routes with indexes 0 to 3, shown as Route 1 to Route 4; route 3's 3600 s shows as
        // 60 min.
        world.responses["Protect_Reward_Req"] = new JsonObject { ["errorCode"] = 10000, ["protectedFleets"] = new JsonArray {
            Route(1000, 10, 5, 5, 1800), Route(2000, 20, 10, 10, 2400), Route(4000, 40, 20, 20, 3000), Route(8000, 80, 40, 40, 3600) } };
        // The escort is not started and there is no own fleet; protectDayNum 3 is shown as Escorts
        // done: 3, which OpenConvoy waits for.
        world.responses["Protect_OwnStatus_Req"] = new JsonObject { ["errorCode"] = 10000, ["beenRobNum"] = 0, ["protectDayNum"] = 3, ["startProtected"] = false };
        return world;
    }

    static void OpenConvoy(GameHarness game)
    {
        OpenActivityPage(game);
        // The convoy button needs no pushed info.
        game.Player.Execute("tap GUIActivity/panelActivity/husong");
        // Waits up to 200 frames for the own-status answer to fill the page.
        Assert.True(game.RunUntil(() => game.Player.Execute("show GUIConvoy").Contains("Escorts done: 3"), 200));
    }

    [Fact]
    public void TheConvoyShowsItsRoutesStartsAnEscortAndClaimsItsReward()
    {
        World world = ConvoyWorld();
        world.responses["Protect_End_Req"] = new JsonObject { ["errorCode"] = 10000, ["rewardMoney"] = 1000, ["rewardGongJi"] = 10, ["robbedNum"] = 1 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenConvoy(game);
            string convoy = game.Player.Execute("show GUIConvoy");
            Assert.Contains("huHangItemList0/lableName [SpriteText] text=\"Route 1\"", convoy);
            Assert.Contains("huHangItemList3/lableCountTime [SpriteText] text=\"60 min\"", convoy);
            // Route index 1 lists its four rewards in a fixed order, one per line.
            Assert.Contains("huHangItemList1/lableJiangLi [SpriteText] text=\"Reward:\\n1. Silverx2000\\n2. Featx20\\n3. Ironx10\\n4. Woodx10\"", convoy);
            Assert.Contains("btnHuHangStart [UIButton] text=\"Start escort\"", convoy);

            game.Player.Execute("tap GUIConvoy/btnHuHangStart");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.Protect_Start_Req), 100));
            // Once the escort starts, the start button is removed from the page, not only
            // disabled.
            Assert.True(game.RunUntil(() => !game.Player.Execute("show GUIConvoy").Contains("btnHuHangStart"), 100));
            // Route index 0 keeps 1800 s, which is 30:00, so 29:59 shows the countdown has begun
            // from the first route's time.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIConvoy").Contains("lableLeftTime [SpriteText] text=\"Time left: 29:59\""), 10));

            // Reopened when the escort has run its time, the same button claims the reward.
            world.responses["Protect_OwnStatus_Req"] = new JsonObject { ["errorCode"] = 10000, ["beenRobNum"] = 1, ["protectDayNum"] = 2, ["startProtected"] = true,
                ["ownProtectedFleet"] = new JsonObject { ["roleId"] = 1001, ["playerName"] = "Admiral", ["playerLevel"] = 12, ["protectedIdx"] = 2, ["remainLeftTime"] = 0 } };
            // Switching to the raid tab and back makes the page ask for its own status again, now
            // answered with a finished escort on route index 2.
            game.Player.Execute("tap GUIConvoy/radioQiangJie");
            game.Player.Execute("tap GUIConvoy/radioHuHang");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIConvoy").Contains("btnHuHangStart [UIButton] text=\"Claim reward\""), 100));
            game.Player.Execute("tap GUIConvoy/btnHuHangStart");
            // protectedIdx 2 shows as Route 3; the robbed count and reward come from the end
            // answer set above.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Escort on Route 3 done. Robbed 1 times. Reward: Silverx1000 Featx10"), 100));
            // After the claim, the page offers a new escort again.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIConvoy").Contains("btnHuHangStart [UIButton] text=\"Start escort\""), 100));

            // The report tab writes each report into its row.
            world.responses["Protect_Report_Req"] = new JsonObject { ["errorCode"] = 10000, ["reportList"] = new JsonArray { new JsonObject { ["money"] = 1000, ["protectedIdx"] = 2, ["reportType"] = 0 } } };
            game.Player.Execute("tap GUIConvoy/radioZhangBao");
            // The report's protectedIdx 2 is written as Route 3 together with its money.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIConvoy").Contains(" escort on Route 3 done: Silverx1000"), 100));
        }
    }

    static JsonObject Fleet(int roleId, string name, int level, int route, int left)
    {
        // One escort in the raid list; remainLeftTime is the seconds left.
        return new JsonObject { ["roleId"] = roleId, ["playerName"] = name, ["playerLevel"] = level, ["protectedIdx"] = route, ["remainLeftTime"] = left };
    }

    /// <summary>
    /// The first row of the raid list.
    /// </summary>
    const string RaidRow = "scrollList/Container0";

    [Fact]
    public void TheRaidPageListsEscortsLooksAtOneAndRobsItAfterTheQuestion()
    {
        World world = ConvoyWorld();
        world.responses["Protect_List_Req"] = new JsonObject { ["errorCode"] = 10000, ["robNumber"] = 1, ["protectedFleets"] = new JsonArray { Fleet(21, "Mate", 9, 1, 600), Fleet(33, "Stranger", 5, 3, 300) } };
        world.responses["Protect_Check_Req"] = new JsonObject { ["errorCode"] = 10000, ["rewardMoney"] = 400, ["rewardGongJi"] = 4, ["rewardIronWoodRate"] = 100 };
        world.responses["Protect_Rob_Req"] = new JsonObject { ["robberResult"] = 1 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenConvoy(game);
            game.Player.Execute("tap GUIConvoy/radioQiangJie");
            // robNumber 1 from the list answer shows as Raids done: 1.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIConvoy").Contains("lableTopTimes [SpriteText] text=\"Raids done: 1\""), 100));
            string raid = game.Player.Execute("show GUIConvoy");
            Assert.Contains("scrollList [UIScrollList] items=2", raid);
            // Routes are shown one above protectedIdx: 1 is Route 2 and 3 is Route 4.
            Assert.Contains(RaidRow + "/lable [SpriteText] text=\"Route 2     LV:9      Mate\"", raid);
            Assert.Contains("scrollList/Container1/lable [SpriteText] text=\"Route 4     LV:5      Stranger\"", raid);
            // Sorted by time left, the rows stay, the shorter first.
            game.Player.Execute("tap GUIConvoy/btnSort");
            raid = game.Player.Execute("show GUIConvoy");
            Assert.Contains("scrollList [UIScrollList] items=2", raid);
            // InRange requires Mate's text to start after Stranger's, so Stranger, with 300 s
            // left, is listed before Mate, with 600 s.
            Assert.InRange(raid.IndexOf("LV:9      Mate\""), raid.IndexOf("LV:5      Stranger\"") + 1, raid.Length);

            // Robbing asks first.
            game.Player.Execute("tap GUIConvoy/" + RaidRow + "/btnQiang");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Raid this fleet?"), 100));
            Assert.False(game.Got("GS", PacketOpcode.Protect_Rob_Req));
            game.Player.Execute("tap GUIDialog/Button1OK");
            // Only the OK tap sends the rob request.
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.Protect_Rob_Req), 100));

            // Looking at an escort asks what robbing it would bring.
            game.Player.Execute("tap GUIConvoy/" + RaidRow + "/btnLook");
            // rewardIronWoodRate 100 shows as all of it.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Reward: Silverx400 Featx4. Iron and wood: all of it"), 100));
        }
    }

    [Fact]
    public void AFleetPickedButNotStartedStillOffersTheStartAfterItsTimeHasPassed()
    {
        World world = ConvoyWorld();
        // Gives the own status a fleet on route index 2 with 1 second left, while startProtected
        // stays false.
        world.responses["Protect_OwnStatus_Req"]["ownProtectedFleet"] = Fleet(1001, "Admiral", 12, 2, 1);
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenConvoy(game);
            // The 60 frames let that second pass, and the page must still offer the start and not
            // the claim.
            game.RunUntil(() => false, 60);
            Assert.Contains("btnHuHangStart [UIButton] text=\"Start escort\"", game.Player.Execute("show GUIConvoy"));
        }
    }

    [Fact]
    public void PromotingTheFleetAsksItsPriceAndMovesToTheNextRoute()
    {
        World world = ConvoyWorld();
        // The price is asked for before anything changes, and the request to move up is sent only
        // after confirming.
        world.responses["Protect_Promote_Money_Req"] = new JsonObject { ["errorCode"] = 10000, ["nextProtectIdxMoney"] = 500 };
        world.responses["Protect_Promote_Req"] = new JsonObject { ["nextProtectIdx"] = 1 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenConvoy(game);
            game.Player.Execute("tap GUIConvoy/btnHuHangUp");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Upgrade the fleet for 500 silver?"), 100));
            Assert.False(game.Got("GS", PacketOpcode.Protect_Promote_Req));
            game.Player.Execute("tap GUIDialog/Button1OK");
            // nextProtectIdx 1 becomes the selected route.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIConvoy>().SelectID == 1, 100));
            Assert.True(game.Got("GS", PacketOpcode.Protect_Promote_Req));
            // A started escort now runs the promoted route's time.
            game.Player.Execute("tap GUIConvoy/btnHuHangStart");
            // Route index 1 keeps 2400 s, which is 40:00, so a started escort counts down from
            // 39:5x.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIConvoy").Contains("lableLeftTime [SpriteText] text=\"Time left: 39:5"), 100));
        }
    }
}
