/*
 * Tests of the daily task wheel, the sea exploration and the treasure island. Each one builds a
 * World of canned server answers keyed by request name. Some worlds also have pushes that are sent
 * after a given request. The test then starts a GameHarness with the tutorial done and enters
 * port. It taps control paths and reads each window back as a text dump from "show". Assertions
 * check the client's requests through Got or Server.Received, the dumped lines, and the state of
 * the managers the windows fill. RunUntil polls a condition up to a limit, so a condition that
 * never holds just runs the harness for that whole span.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static GameHarness;

/// <summary>
/// The daily task wheel, the exploration of the sea grid, the treasure
/// island lottery.
/// </summary>
public class DailyJobTests
{
    /// <summary>
    /// One wheel entry: the task id, the percent where its sector starts, and its width. The two
    /// entries in DailyWorld split the wheel into 0–50 and 50–100.
    /// </summary>
    static JsonObject Task(int id, int begin, int percent)
    {
        return new JsonObject { ["taskId"] = id, ["beginPercent"] = begin, ["percent"] = percent };
    }

    /// <summary>
    /// Every answer uses errorCode 10000 for success. The flag only decides whether GETRUNNING
    /// returns task 710000003 with its counts, or only errorCode 10001 and the counts.
    /// </summary>
    static World DailyWorld(bool running)
    {
        World world = GameHarness.ExampleWorld();
        // Pushes from the example world are dropped, so only the pushes a test adds itself arrive.
        world.pushes.Clear();
        world.responses["C2GS_PACKAGE_LOGIN_CHECK_REQ"] = new JsonObject { ["errorCode"] = 10000, ["loginPackageIsRecive"] = true, ["loginPackageReciveDay"] = 1 };
        // The wheel list keeps this order: 710000002 shows as itemIconList1 and 710000003 as
        // itemIconList2 in the assertions below.
        world.responses["C2GS_TASKDAILY_GETLIST_REQ"] = new JsonObject { ["errorCode"] = 10000, ["tasks"] = new JsonArray { Task(710000002, 0, 50), Task(710000003, 50, 50) } };
        // Without a running task the server answers with an error and the day's counts.
        world.responses["C2GS_TASKDAILY_GETRUNNING_REQ"] = running
            ? new JsonObject { ["errorCode"] = 10000, ["taskId"] = 710000003, ["beginPercent"] = 50, ["percent"] = 50, ["maxNumber"] = 10, ["acceptNumber"] = 4, ["completedNumber"] = 3 }
            : new JsonObject { ["errorCode"] = 10001, ["maxNumber"] = 10, ["acceptNumber"] = 2 };
        // A randomPercent of 25 falls inside the 0–50 sector of 710000002. acceptNumber 3 leaves
        // 10 − 3 = 7 tasks. completedNumber 2 is the count behind the 1.2 reward rate checked in
        // the wheel test.
        world.responses["C2GS_TASKDAILY_GETRANDOM_REQ"] = new JsonObject { ["errorCode"] = 10000, ["taskId"] = 710000002, ["randomPercent"] = 25, ["maxNumber"] = 10, ["acceptNumber"] = 3, ["completedNumber"] = 2, ["isReward"] = false };
        // The 240 money here is the number the wheel test later finds in GUISingleDrop.
        world.responses["C2GS_TASKDAILY_ACCELERATE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["taskId"] = 710000002, ["rewardMoney"] = 240, ["rewardExp"] = 96 };
        world.responses["C2GS_TASKDAILY_QUIT_REQ"] = new JsonObject { ["errorCode"] = 10000, ["taskId"] = 710000003 };
        // The 500 money and 5 ingots here come back as the "500" drop and the "You got 5 ingots."
        // tooltip in the completion tests.
        world.responses["C2GS_TASKDAILY_COMPLETE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["taskId"] = 710000003, ["rewardMoney"] = 500, ["rewardIngot"] = 5 };
        return world;
    }

    /// <summary>
    /// Enters port and waits until the client has asked for the running task. It then opens
    /// Activity and then the daily task window, and returns that window's dump.
    /// </summary>
    static string OpenDailyTasks(GameHarness game)
    {
        game.EnterPort();
        Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_TASKDAILY_GETRUNNING_REQ), 300));
        // The condition never holds, so this runs the full 20 and lets the GETRUNNING answer be
        // handled before the window opens.
        game.RunUntil(() => false, 20);
        game.Player.Execute("tap GUIMainTank/btnActivity");
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>() != null, 100));
        // Assert.Equal on the exact echo confirms that the tap reached that control.
        Assert.Equal("tapped GUIActivity/panelActivity/richangrenwu", game.Player.Execute("tap GUIActivity/panelActivity/richangrenwu"));
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUITaskDaily>() != null, 100));
        return game.Player.Execute("show GUITaskDaily");
    }

    [Fact]
    public void TheWheelGivesARandomTaskThatIsFinishedNowForIngots()
    {
        using (GameHarness game = new GameHarness(DailyWorld(false), tutorialDone: true))
        {
            // With no running task, the count shown comes from the error answer: maxNumber 10 −
            // acceptNumber 2 = 8.
            string daily = OpenDailyTasks(game);
            Assert.Contains("Tasks left today:   [#FF0000FF]8", Line(daily, "CustomRoot/mTimesText"));
            Assert.Contains("No task", Line(daily, "CustomRoot/mHeadText"));
            Assert.Contains("state=NORMAL", Line(daily, "CustomRoot/mStartButton"));
            // With no task, the give-up button is missing from the dump altogether.
            Assert.DoesNotContain("CustomRoot/mGaveUpBtn", daily);

            game.Player.Execute("tap GUITaskDaily/CustomRoot/mStartButton");
            // Tapping start sends GETRANDOM. The test then waits for the task's name to show, and
            // the 600 limit leaves room for the wheel to stop.
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_TASKDAILY_GETRANDOM_REQ), 100));
            Assert.True(game.RunUntil(() => Line(game.Player.Execute("show GUITaskDaily"), "CustomRoot/mHeadText").Contains("Patrol the harbour"), 600));
            daily = game.Player.Execute("show GUITaskDaily");
            // The reward grows with the level and the tasks done today (2: rate 1.2).
            int level = Globals.Instance.MGameDataManager.MActorData.BasicData.Level;
            // The int casts truncate. At level 10 this expects 10·10·1.2 = 120 silver and
            // 2·10·10·1.2 = 240 EXP.
            Assert.Contains("Silver: " + (int)(10 * level * 1.2f), Line(daily, "CustomRoot/mReWardText"));
            Assert.Contains("EXP: " + (int)(2 * level * level * 1.2f), Line(daily, "CustomRoot/mReWardText"));
            Assert.Contains("checked=true", Line(daily, "CustomRoot/mZhuanPan/itemIconList1"));
            // After the draw, the count follows GETRANDOM's acceptNumber 3 instead of the earlier
            // 2.
            Assert.Contains("Tasks left today:   [#FF0000FF]7", Line(daily, "CustomRoot/mTimesText"));
            Assert.Contains("state=DISABLED", Line(daily, "CustomRoot/mStartButton"));
            Assert.Contains("text=\"Give up\"", Line(daily, "CustomRoot/mGaveUpBtn"));

            game.Player.Execute("tap GUITaskDaily/CustomRoot/mImmediatelyCompletBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Finish now for 20 ingots?"), 100));
            // Tapping immediate completion only opens the dialog. No ACCELERATE request goes out
            // until OK is tapped.
            Assert.False(game.Got("GS", PacketOpcode.C2GS_TASKDAILY_ACCELERATE_REQ));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_TASKDAILY_ACCELERATE_REQ), 100));
            // Once the accelerate answer is handled, the window goes back to "No task" and the
            // give-up button goes away.
            Assert.True(game.RunUntil(() => Line(game.Player.Execute("show GUITaskDaily"), "CustomRoot/mHeadText").Contains("No task"), 100));
            Assert.DoesNotContain("CustomRoot/mGaveUpBtn", game.Player.Execute("show GUITaskDaily"));
            // 240 is the rewardMoney of the accelerate answer.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUISingleDrop").Contains("240"), 300));
        }
    }

    [Fact]
    public void ARunningTaskIsRestoredAtEntryAndGivenUp()
    {
        using (GameHarness game = new GameHarness(DailyWorld(true), tutorialDone: true))
        {
            // GETRUNNING answers with task 710000003, so the window opens already showing it.
            string daily = OpenDailyTasks(game);
            // The running task comes back with the port: its wheel place, its texts and buttons.
            Assert.Contains("Visit the shipyard", Line(daily, "CustomRoot/mHeadText"));
            Assert.Contains("checked=true", Line(daily, "CustomRoot/mZhuanPan/itemIconList2"));
            // 10 − acceptNumber 4 from the running answer gives 6.
            Assert.Contains("Tasks left today:   [#FF0000FF]6", Line(daily, "CustomRoot/mTimesText"));
            Assert.Contains("state=DISABLED", Line(daily, "CustomRoot/mStartButton"));
            // The restored task is also in the task manager's unfinished list, marked as a daily
            // task.
            Assert.Contains(Globals.Instance.MTaskManager._mUnfinishList, t => t.Task_ID == 710000003 && t.IsTaskDaily);
            // The main screen's tracker names it.
            Assert.Contains("MainTaskButton0 [UIButton] text=\"Visit the shipyard\"", game.Player.Execute("show GUITaskTrack"));

            // Giving up asks for confirmation first. QUIT is only sent after OK.
            game.Player.Execute("tap GUITaskDaily/CustomRoot/mGaveUpBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Give up this task?"), 100));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_TASKDAILY_QUIT_REQ), 100));
            // After the QUIT answer for 710000003, the head text resets, start is enabled again,
            // and the task leaves the unfinished list.
            Assert.True(game.RunUntil(() => Line(game.Player.Execute("show GUITaskDaily"), "CustomRoot/mHeadText").Contains("No task"), 100));
            Assert.Contains("state=NORMAL", Line(game.Player.Execute("show GUITaskDaily"), "CustomRoot/mStartButton"));
            Assert.DoesNotContain(Globals.Instance.MTaskManager._mUnfinishList, t => t.Task_ID == 710000003);
        }
    }

    [Fact]
    public void ATaskTheServerCallsDoneIsCompletedForItsReward()
    {
        // The running task starts the same way as in the test before.
        World world = DailyWorld(true);
        // The server tells the task can be handed in, after the running daily task was given.
        world.pushes["C2GS_TASKDAILY_GETRUNNING_REQ"] = new List<World.Push> { new World.Push { opcode = "GS2C_TASKDAILY_CANCOMPLETE_RES", body = new JsonObject { ["errorCode"] = 10000 } } };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            // This waits on the task manager's state instead of a window, because the CANCOMPLETE
            // push arrives right after GETRUNNING while the daily window is still closed.
            Assert.True(game.RunUntil(() => Globals.Instance.MTaskManager.mTaskDailyData.mCurDailyState == TaskDailyData.DAILYTASKSTATE.CANCOMPLETE, 300));
            game.Player.Execute("tap GUIMainTank/btnActivity");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>() != null, 100));
            game.Player.Execute("tap GUIActivity/panelActivity/richangrenwu");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUITaskDaily>() != null, 100));
            string daily = game.Player.Execute("show GUITaskDaily");
            // In the CANCOMPLETE state, the window offers Complete and hides the give-up button.
            Assert.Contains("text=\"Complete\"", Line(daily, "CustomRoot/mCompletBtn"));
            Assert.DoesNotContain("CustomRoot/mGaveUpBtn", daily);

            // Handing in asks for no confirmation.
            game.Player.Execute("tap GUITaskDaily/CustomRoot/mCompletBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_TASKDAILY_COMPLETE_REQ), 100));
            Assert.True(game.RunUntil(() => Line(game.Player.Execute("show GUITaskDaily"), "CustomRoot/mHeadText").Contains("No task"), 100));
            // The 5 ingots are the rewardIngot of the COMPLETE answer.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIToolTips").Contains("You got 5 ingots."), 100));
        }
    }

    [Fact]
    public void ATaskTheServerCompletesWhileTheDailyWindowIsClosedStillGivesItsReward()
    {
        World world = DailyWorld(true);
        // The server hands the running task in on its own, the daily window not open.
        world.pushes["C2GS_TASKDAILY_GETRUNNING_REQ"] = new List<World.Push> { new World.Push { opcode = "GS2C_TASKDAILY_COMPLETE_RES", body = world.responses["C2GS_TASKDAILY_COMPLETE_REQ"] } };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            // No window is opened here. Both the tooltip and the drop must come from the push
            // alone.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIToolTips").Contains("You got 5 ingots."), 300));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUISingleDrop").Contains("500"), 300));
        }
    }

    [Fact]
    public void WithNoTaskLeftTodayTheWheelCannotStart()
    {
        World world = DailyWorld(false);
        // acceptNumber equals maxNumber, so 10 − 10 = 0 tasks are left.
        world.responses["C2GS_TASKDAILY_GETRUNNING_REQ"] = new JsonObject { ["errorCode"] = 10001, ["maxNumber"] = 10, ["acceptNumber"] = 10 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_TASKDAILY_GETRUNNING_REQ), 300));
            // This runs the full 20 so the zero count is handled before Activity opens.
            game.RunUntil(() => false, 20);
            game.Player.Execute("tap GUIMainTank/btnActivity");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>() != null, 100));
            // The daily task entry in Activity is disabled, so the wheel window can't be reached
            // at all.
            Assert.Contains("state=DISABLED", Line(game.Player.Execute("show GUIActivity"), "panelActivity/richangrenwu"));
        }
    }

    // ---- Exploration ----

    static World ExploreWorld()
    {
        // Exploration world: every answer succeeds. Each step's exploreFall is an empty object,
        // apart from Auto's array of four.
        World world = GameHarness.ExampleWorld();
        world.pushes.Clear();
        world.responses["C2GS_PACKAGE_LOGIN_CHECK_REQ"] = new JsonObject { ["errorCode"] = 10000, ["loginPackageIsRecive"] = true, ["loginPackageReciveDay"] = 1 };
        // The ship starts at 2, which is also the farthest point, with refreshCount 0. The test
        // expects Free refresh from this state.
        world.responses["Explore_Start_Req"] = new JsonObject { ["errorCode"] = 10000, ["currentExploreId"] = 2, ["farthestExploreId"] = 2, ["refreshCount"] = 0, ["exploreFall"] = new JsonObject() };
        // A manual step moves current and farthest to 3, with no battle.
        world.responses["Explore_Manual_Req"] = new JsonObject { ["errorCode"] = 10000, ["currentExploreId"] = 3, ["farthestExploreId"] = 3, ["isBattle"] = false, ["isBattleWin"] = true, ["exploreFall"] = new JsonObject() };
        // skipCost 30 is the ingot price named in the skip dialog.
        world.responses["Explore_Skip_Cost_Req"] = new JsonObject { ["errorCode"] = 10000, ["skipCost"] = 30 };
        world.responses["Explore_Skip_Req"] = new JsonObject { ["errorCode"] = 10000, ["currentExploreId"] = 4, ["farthestExploreId"] = 4, ["exploreFall"] = new JsonObject() };
        // A refresh sends the ship back to 0 while the farthest point stays at 4. That puts it
        // behind the farthest point, and the button becomes Auto sail.
        world.responses["Explore_Refresh_Req"] = new JsonObject { ["errorCode"] = 10000, ["currentExploreId"] = 0, ["farthestExploreId"] = 4, ["exploreFall"] = new JsonObject() };
        // Four fall entries come back for one auto request. The test expects the ship to end at 4
        // afterwards.
        world.responses["Explore_Auto_Req"] = new JsonObject { ["errorCode"] = 10000, ["exploreFall"] = new JsonArray { new JsonObject(), new JsonObject(), new JsonObject(), new JsonObject() } };
        return world;
    }

    /// <summary>
    /// Unlike the daily helper, this does not wait for any request after entering port. It opens
    /// Activity and then the exploration window.
    /// </summary>
    static void OpenExploration(GameHarness game)
    {
        game.EnterPort();
        game.Player.Execute("tap GUIMainTank/btnActivity");
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>() != null, 100));
        game.Player.Execute("tap GUIActivity/panelActivity/tansuo");
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIExploration>() != null, 100));
    }

    [Fact]
    public void TheShipStepsByHandSkipsForIngotsThenRefreshesAndSailsOnItsOwn()
    {
        using (GameHarness game = new GameHarness(ExploreWorld(), tutorialDone: true))
        {
            OpenExploration(game);
            // No wait is needed: Explore_Start_Req has already been sent by the time the window
            // exists.
            Assert.True(game.Got("GS", PacketOpcode.Explore_Start_Req));
            string sea = game.Player.Execute("show GUIExploration");
            // At the farthest point with no refresh used, the button offers the free refresh.
            Assert.Contains("text=\"Free refresh\" state=NORMAL", Line(sea, "CustomRoot/btnRefresh"));
            // Every fourth step has the red marks.
            Assert.Contains("CustomRoot/ocean/btnMarkBlueM", sea);
            Assert.DoesNotContain("CustomRoot/ocean/btnMarkRedM", sea);

            game.Player.Execute("tap GUIExploration/CustomRoot/ocean/btnMarkBlueM");
            // The blue mark starts a manual step. The 400 limit allows time before
            // Explore_Manual_Req is sent.
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.Explore_Manual_Req), 400));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIExploration").Contains("CustomRoot/ocean/btnMarkRedM"), 100));
            // currExplorationID follows the manual answer's currentExploreId of 3.
            Assert.Equal(3, Globals.Instance.MGUIManager.GetGUIWindow<GUIExploration>().currExplorationID);

            game.Player.Execute("tap GUIExploration/CustomRoot/btnTiaoguo");
            // The skip button first asks for the price and shows it in a dialog. Explore_Skip_Req
            // waits for OK.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Spend 30 ingots?"), 100));
            Assert.False(game.Got("GS", PacketOpcode.Explore_Skip_Req));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.Explore_Skip_Req), 300));
            // The skip answer moves the ship to 4.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIExploration>().currExplorationID == 4, 100));

            game.Player.Execute("tap GUIExploration/CustomRoot/btnRefresh");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.Explore_Refresh_Req), 100));
            // After the refresh answer (current 0, farthest 4), the same button reads Auto sail.
            Assert.True(game.RunUntil(() => Line(game.Player.Execute("show GUIExploration"), "CustomRoot/btnRefresh").Contains("text=\"Auto sail\""), 200));

            // Behind the farthest point the button sails on its own, up to five steps a request.
            game.Player.Execute("tap GUIExploration/CustomRoot/btnRefresh");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.Explore_Auto_Req), 100));
            // The 600 limit leaves room for the auto sail to reach 4.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIExploration>().currExplorationID == 4, 600));
            // Back at the farthest point, the button offers Free refresh again.
            Assert.True(game.RunUntil(() => Line(game.Player.Execute("show GUIExploration"), "CustomRoot/btnRefresh").Contains("text=\"Free refresh\""), 200));
        }
    }

    // ---- Treasure island ----

    static World TreasureWorld()
    {
        World world = GameHarness.ExampleWorld();
        world.pushes.Clear();
        world.responses["C2GS_PACKAGE_LOGIN_CHECK_REQ"] = new JsonObject { ["errorCode"] = 10000, ["loginPackageIsRecive"] = true, ["loginPackageReciveDay"] = 1 };
        // Two prizes by position: position 1 is item 201 ×1 and position 2 is item 202 ×5. One
        // global log says a player won prize 1.
        world.responses["C2GS_TreasureIsland_Initial_Req"] = new JsonObject
        {
            ["errorCode"] = 10000,
            ["treasureDics"] = new JsonArray
            {
                new JsonObject { ["prizePosition"] = 1, ["itemId"] = 201, ["itemNum"] = 1, ["quality"] = 3 },
                new JsonObject { ["prizePosition"] = 2, ["itemId"] = 202, ["itemNum"] = 5, ["quality"] = 1 },
            },
            ["treasureGlobalLogs"] = new JsonArray { new JsonObject { ["roleName"] = "Skipper", ["hitPrizeId"] = 1 } },
        };
        // The draw wins prize 2. The player's own log records item 202 ×5.
        world.responses["C2GS_TreasureIsland_Lottery_Req"] = new JsonObject
        {
            ["errorCode"] = 10000,
            ["prizeId"] = new JsonArray { 2 },
            ["treasureLogs"] = new JsonArray { new JsonObject { ["itemName"] = 202, ["itemNum"] = 5 } },
        };
        return world;
    }

    /// <summary>
    /// Counts the lottery requests the server received, so repeated taps can be told apart from a
    /// single one.
    /// </summary>
    static int Draws(GameHarness game)
    {
        return game.Server.Received.Count(r => r == "GS " + PacketOpcode.C2GS_TreasureIsland_Lottery_Req);
    }

    [Fact]
    public void TheIslandShowsItsPrizesAndADrawLightsThePrizeWon()
    {
        using (GameHarness game = new GameHarness(TreasureWorld(), tutorialDone: true))
        {
            game.EnterPort();
            game.Player.Execute("tap GUIMainTank/btnActivity");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>() != null, 100));
            game.Player.Execute("tap GUIActivity/panelActivity/xunbao");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIJinYin>() != null, 100));
            // Opening the island also closes the Activity window.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>() == null, 100));
            string island = game.Player.Execute("show GUIJinYin");
            // The prizes by their places, and the winners of all players.
            Assert.Contains("Naval gunX1", Line(island, "CustomRoot/itemIconList0/Name"));
            Assert.Contains("Repair kitX5", Line(island, "CustomRoot/itemIconList1/Name"));
            Assert.Contains("text=\"Skipper\"", Line(island, "CustomRoot/tScrollList1/List/itemPfb(Clone)/Lable0"));
            // The global log row names the winner and the item of the prize won, which here is
            // prize 1.
            Assert.Contains("Naval gunX1", Line(island, "CustomRoot/tScrollList1/List/itemPfb(Clone)/Lable1"));

            // A second tap before the answer spends no more tickets.
            game.Player.Execute("tap GUIJinYin/CustomRoot/randomButton");
            // The second tap comes before the first answer has arrived.
            game.Player.Execute("tap GUIJinYin/CustomRoot/randomButton");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_TreasureIsland_Lottery_Req), 100));
            // After a second of shuffling, the prize won is lit and written to the player's list.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIJinYin").Contains("Repair kit:5"), 300));
            island = game.Player.Execute("show GUIJinYin");
            // Prize 2's icon is lit and prize 1's is not, matching prizeId 2 in the answer.
            Assert.Contains("checked=true", Line(island, "CustomRoot/itemIconList1"));
            Assert.Contains("text=\"1\"", Line(island, "CustomRoot/itemIconList1/Count"));
            Assert.Contains("checked=false", Line(island, "CustomRoot/itemIconList0"));
            // Two taps, but only one lottery request reached the server.
            Assert.Equal(1, Draws(game));

            // A refused draw lets the next tap draw again.
            game.World.responses["C2GS_TreasureIsland_Lottery_Req"] = new JsonObject { ["errorCode"] = 10001 };
            game.Player.Execute("tap GUIJinYin/CustomRoot/randomButton");
            // The tap after the successful draw is sent, so the earlier draw no longer blocks new
            // ones.
            Assert.True(game.RunUntil(() => Draws(game) == 2, 100));
            game.RunUntil(() => false, 20);
            game.Player.Execute("tap GUIJinYin/CustomRoot/randomButton");
            // After the refusal and 20 more, the next tap still sends a third request. A refused
            // draw leaves the button usable.
            Assert.True(game.RunUntil(() => Draws(game) == 3, 100));
        }
    }
}
