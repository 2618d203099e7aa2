/*
 * Tests the copy sweep and the task tracker against scripted server worlds. QuietWorld clears the
 * example world's pushes, and SweepWorld and TaskWorld add responses and pushes on top of it.
 * Single tests then overwrite fields before the harness starts, or in one case while it runs. The
 * sweep tests go through OpenSweep and StartSweep, then read the sweep window dump and
 * CopySweepManager. The task tests enter the port and read the task manager's lists, the tracker
 * and dialog windows, and the requests the game server got.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using static GameHarness;

/// <summary>
/// The copy sweep; story tasks and NPC talks.
/// </summary>
public class SweepTaskJobTests
{
    /// <summary>
    /// Receives dumped windows so they appear in the test log.
    /// </summary>
    readonly ITestOutputHelper _out;
    public SweepTaskJobTests(ITestOutputHelper output) { _out = output; }

    static World QuietWorld()
    {
        World world = GameHarness.ExampleWorld();
        // With every push removed, only the pushes a test adds itself arrive; the login-package
        // check then gets an answer of its own.
        world.pushes.Clear();
        world.responses["C2GS_PACKAGE_LOGIN_CHECK_REQ"] = new JsonObject { ["errorCode"] = 10000, ["loginPackageIsRecive"] = true, ["loginPackageReciveDay"] = 1 };
        return world;
    }

    /// <summary>
    /// Looked up through Globals on every access rather than stored.
    /// </summary>
    static CopySweepManager Sweep { get { return Globals.Instance.MCopySweepManager; } }

    /// <summary>
    /// The copy id every sweep answer names; the first test checks that the sweep window picked
    /// this same id.
    /// </summary>
    const int CopyId = 1700000001;

    /// <summary>
    /// One run's result: copy-level money, contribution 3 and technology 2, plus a single NPC drop
    /// with the given exp and one item 201. Run(2, true, 45, 110) is what later shows as "EXP +45"
    /// and "Silver +110".
    /// </summary>
    static JsonObject Run(int raidNo, bool finished, int exp, int money)
    {
        return new JsonObject
        {
            ["raidNO"] = raidNo, ["isFinished"] = finished,
            ["baseInfo"] = new JsonObject { ["basicMoney"] = money, ["basicContribution"] = 3, ["technology"] = 2 },
            ["npcFalls"] = new JsonArray { new JsonObject {
                ["npcNO"] = 1, ["baseInfo"] = new JsonObject { ["basicExp"] = exp },
                ["items"] = new JsonArray { new JsonObject { ["itemId"] = 201, ["amount"] = 1, ["isSale"] = true } } } },
        };
    }

    // The sweep's answers: a start of 3 seconds; asked again after the countdown, the server
    // says the sweep is over with two runs.
    static World SweepWorld()
    {
        World world = QuietWorld();
        // Start answer: 3 seconds left, which the window renders as 00:00:03.
        world.responses["C2GS_RAID_START_REQ"] = new JsonObject { ["errorCode"] = 10000, ["copyId"] = CopyId, ["overageSecond"] = 3, ["beginTime"] = 1000 };
        // Asked again after the countdown, the server reports the sweep finished with two runs,
        // giving the two-row result list.
        world.responses["C2GS_RAID_GETRAID_REQ"] = new JsonObject { ["errorCode"] = 10000, ["copyId"] = CopyId, ["status"] = 2, ["alreadyNumber"] = 2, ["overageSecond"] = 0, ["isFinished"] = true, ["copyFalls"] = new JsonArray { Run(1, true, 40, 100), Run(2, true, 45, 110) } };
        // The stop answer carries the one run done and isFinished false, which is why the ended
        // sweep lists one item.
        world.responses["C2GS_RAID_STOP_REQ"] = new JsonObject { ["errorCode"] = 10000, ["copyId"] = CopyId, ["alreadyNumber"] = 1, ["overageSecond"] = 0, ["isFinished"] = false, ["copyFalls"] = new JsonArray { Run(1, true, 40, 100) } };
        // The speed-up answer finishes both runs and reports a cost of 1 ingot.
        world.responses["C2GS_RAID_ACCELERATE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["copyId"] = CopyId, ["alreadyNumber"] = 2, ["overageSecond"] = 0, ["isFinished"] = true, ["consumeIngot"] = 1, ["copyFalls"] = new JsonArray { Run(1, true, 40, 100), Run(2, true, 45, 110) } };
        return world;
    }

    // From the port: the copy list and the first copy's sweep button.
    static string OpenSweep(GameHarness game)
    {
        game.EnterPort();
        game.Player.Execute("tap GUIMainTank/TankLeftBottom/Btn_gongji");
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUICopySelect>() != null));
        game.Player.Execute("tap GUICopySelect/ScrollList/Container1/SingleCopyPrefab(Clone)/Bottom/ButtonWipe");
        // Waits until the sweep window is open and the copy list has closed, so later taps and
        // dumps reach the sweep window.
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUICopySweep>() != null && Globals.Instance.MGUIManager.GetGUIWindow<GUICopySelect>() == null));
        return game.Player.Execute("show GUICopySweep");
    }

    // Start: the admiral is not on a ship in the example fleet, so the game asks first.
    static void StartSweep(GameHarness game)
    {
        // Tapping Sweep raises the admiral warning first; no start is sent before its confirm.
        game.Player.Execute("tap GUICopySweep/ButtonSweep");
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>() != null));
        Assert.Contains("text=\"Your admiral is not on a ship.\"", game.Player.Execute("show GUIDialog"));
        game.Player.Execute("tap GUIDialog/Button1OK");
        // The wait ends once the start answer has made the manager report a running sweep.
        Assert.True(game.RunUntil(() => Sweep.IsSweeping));
    }

    [Fact]
    public void ASweepStartsCountsDownAndShowsEachRunsResultsWhenTheServerSaysItIsOver()
    {
        using (GameHarness game = new GameHarness(SweepWorld(), tutorialDone: true))
        {
            string shown = OpenSweep(game);
            Assert.Contains("ButtonSweep [UIButton] text=\"Sweep\" state=NORMAL", shown);
            Assert.Contains("ButtonEndSweep [UIButton] text=\"End sweep\" state=DISABLED", shown);
            // The window opens at 4 runs costing 20 oil, which is 5 oil per run, the same rate the
            // oil-cap test uses.
            Assert.Contains("textSweepCount [SpriteText] text=\"4\"", shown);
            Assert.Contains("textCosumeOil [SpriteText] text=\"Needs 20 Oil\"", shown);
            Assert.Equal(CopyId, Sweep.CopyID);

            // Plus raises the run count by one, from 4 to 5.
            game.Player.Execute("tap GUICopySweep/ButtonPlus");
            Assert.Contains("textSweepCount [SpriteText] text=\"5\"", game.Player.Execute("show GUICopySweep"));
            StartSweep(game);
            Assert.True(game.Got("GS", PacketOpcode.C2GS_RAID_START_REQ));
            shown = game.Player.Execute("show GUICopySweep");
            Assert.Contains("TextTime [SpriteText] text=\"00:00:03\"", shown);
            // While the sweep runs, the Sweep button is relabelled Speed up and End sweep is
            // enabled.
            Assert.Contains("ButtonSweep [UIButton] text=\"Speed up\" state=NORMAL", shown);
            Assert.Contains("ButtonEndSweep [UIButton] text=\"End sweep\" state=NORMAL", shown);

            Assert.True(game.RunUntil(() => game.Player.Execute("show GUICopySweep").Contains("TextTime [SpriteText] text=\"00:00:01\"")));
            // At zero the client asks the server, whose answer ends the sweep with its runs.
            Assert.True(game.RunUntil(() => !Sweep.IsSweeping, 900));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_RAID_GETRAID_REQ));
            shown = game.Player.Execute("show GUICopySweep");
            _out.WriteLine(shown);
            Assert.Contains("ButtonSweep [UIButton] text=\"Sweep\" state=NORMAL", shown);
            Assert.Contains("ButtonEndSweep [UIButton] text=\"End sweep\" state=DISABLED", shown);
            // Two rows, one per run in the follow-up answer, titled Round 1 and Round 2.
            Assert.Contains("ScrollList [UIScrollList] items=2", shown);
            Assert.Contains("text=\"Round 1\"", shown);
            Assert.Contains("text=\"Round 2\"", shown);
            Assert.Contains("EXP +45", shown);
            Assert.Contains("Silver +110", shown);
        }
    }

    [Fact]
    public void SpeedUpPaysIngotsForTheRestAndEndStopsTheSweepWithTheRunsDone()
    {
        World world = SweepWorld();
        // The start answer is edited in place before the harness is built, so this game counts
        // down from 125 seconds, shown as 00:02:05.
        world.responses["C2GS_RAID_START_REQ"]["overageSecond"] = 125;
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenSweep(game);
            StartSweep(game);
            Assert.Contains("TextTime [SpriteText] text=\"00:02:05\"", game.Player.Execute("show GUICopySweep"));
            // 125 s left cost 3 ingots (whole minutes, rounded up).
            game.Player.Execute("tap GUICopySweep/ButtonSweep");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>() != null));
            Assert.Contains("text=\"Finish the sweep now for 3 ingots?\"", game.Player.Execute("show GUIDialog"));
            game.Player.Execute("tap GUIDialog/Button1OK");
            // The speed-up answer reports isFinished true, which ends the sweep with its two runs.
            Assert.True(game.RunUntil(() => !Sweep.IsSweeping));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_RAID_ACCELERATE_REQ));
            string shown = game.Player.Execute("show GUICopySweep");
            Assert.Contains("ButtonSweep [UIButton] text=\"Sweep\" state=NORMAL", shown);
            Assert.Contains("ScrollList [UIScrollList] items=2", shown);

            // A new sweep, ended by the player: the server hands the one run done.
            StartSweep(game);
            // A fresh sweep starts with an empty result list until the stop answer fills it.
            Assert.Contains("ScrollList [UIScrollList] items=0", game.Player.Execute("show GUICopySweep"));
            game.Player.Execute("tap GUICopySweep/ButtonEndSweep");
            Assert.True(game.RunUntil(() => !Sweep.IsSweeping));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_RAID_STOP_REQ));
            shown = game.Player.Execute("show GUICopySweep");
            Assert.Contains("ScrollList [UIScrollList] items=1", shown);
            Assert.Contains("ButtonEndSweep [UIButton] text=\"End sweep\" state=DISABLED", shown);
        }
    }

    [Fact]
    public void SpeedUpWithoutMoreIngotsThanItsCostSendsNothingAndTheMainScreenReopensTheRunningSweep()
    {
        World world = SweepWorld();
        // 600 seconds is exactly 10 whole minutes, so by the round-up rule the speed-up costs 10
        // ingots.
        world.responses["C2GS_RAID_START_REQ"]["overageSecond"] = 600;
        // The player holds exactly 10 ingots, no more than the cost, so the confirmed speed-up
        // must send nothing.
        world.responses["C2GS_LOGIN_GAME_SERVER_REQ"]["playerRole"]["playerRoleWealth"]["roleIngot"] = 10;
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenSweep(game);
            StartSweep(game);
            game.Player.Execute("tap GUICopySweep/ButtonSweep");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>() != null));
            game.Player.Execute("tap GUIDialog/Button1OK");
            // Runs 30 steps so that a request, if one were sent, would have time to go out.
            game.RunUntil(() => false, 30);
            Assert.False(game.Got("GS", PacketOpcode.C2GS_RAID_ACCELERATE_REQ));
            Assert.True(Sweep.IsSweeping);

            // Closed and opened again from the main screen's copy button: no copy list while the
            // sweep runs, the sweep window with its countdown and the speed-up button.
            game.Player.Execute("tap GUICopySweep/FormRoot/UICloseBtn");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUICopySweep>() == null));
            game.Player.Execute("tap GUIMainTank/TankLeftBottom/Btn_gongji");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUICopySweep>() != null));
            string shown = game.Player.Execute("show GUICopySweep");
            Assert.Contains("ButtonSweep [UIButton] text=\"Speed up\" state=NORMAL", shown);
            // A few seconds may pass before the reopen, so the timer may read 00:10:00 or any
            // 00:09:5x.
            Assert.Matches("TextTime \\[SpriteText\\] text=\"00:(10:00|09:5\\d)\"", shown);
            // While a sweep runs, the copy button opens the sweep window directly and the copy
            // list stays closed.
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUICopySelect>());
        }
    }

    [Fact]
    public void TheRunCountStaysWithinTheOilAndZeroRunsAreNotSent()
    {
        using (GameHarness game = new GameHarness(SweepWorld(), tutorialDone: true))
        {
            OpenSweep(game);
            // 180 oil pay for 36 runs of 5; one more is refused and the count kept.
            game.Player.Execute("tap GUICopySweep/ButtonMax");
            // 180 oil divided by 5 per run gives the 36 shown.
            Assert.Contains("textSweepCount [SpriteText] text=\"36\"", game.Player.Execute("show GUICopySweep"));
            game.Player.Execute("tap GUICopySweep/ButtonPlus");
            Assert.Contains("textSweepCount [SpriteText] text=\"36\"", game.Player.Execute("show GUICopySweep"));
            // A second Max tap puts the count back to 4, the count the window opened with.
            game.Player.Execute("tap GUICopySweep/ButtonMax");
            Assert.Contains("textSweepCount [SpriteText] text=\"4\"", game.Player.Execute("show GUICopySweep"));
            // Four taps take the count from 4 to 0; the fifth leaves it at 0, so the count does
            // not go negative.
            for (int i = 0; i < 5; i++) game.Player.Execute("tap GUICopySweep/ButtonMinus");
            Assert.Contains("textSweepCount [SpriteText] text=\"0\"", game.Player.Execute("show GUICopySweep"));
            // With zero runs the confirm dialog still appears, but confirming neither sends a
            // start nor starts a sweep.
            game.Player.Execute("tap GUICopySweep/ButtonSweep");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>() != null));
            game.Player.Execute("tap GUIDialog/Button1OK");
            game.RunUntil(() => false, 30);
            Assert.False(game.Got("GS", PacketOpcode.C2GS_RAID_START_REQ));
            Assert.False(Sweep.IsSweeping);
        }
    }

    /// <summary>
    /// The tracker window, or null while it is not open.
    /// </summary>
    static GUITaskTrack Track { get { return Globals.Instance.MGUIManager.GetGUIWindow<GUITaskTrack>(); } }

    // The server offers task 700000002 (sink 3 pirate ships); the kill count arrives as pushes
    // after the accept, the last one completing it; handing it in pays 50 exp and 200 silver.
    static World TaskWorld()
    {
        World world = QuietWorld();
        // The running-task answer lists no tasks, so any offered task comes from the accept-list
        // request.
        world.responses["C2GS_TASK_GETRUNNING_REQ"] = new JsonObject { ["errorCode"] = 10000 };
        world.responses["C2GS_TASK_GETACCEPT_REQ"] = new JsonObject { ["errorCode"] = 10000, ["tasks"] = new JsonArray { new JsonObject { ["taskId"] = 700000002 } } };
        world.responses["C2GS_TASK_ACCEPT_REQ"] = new JsonObject { ["errorCode"] = 10000, ["taskId"] = 700000002 };
        world.responses["C2GS_TASK_GETCOMPLETE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["taskId"] = 700000002, ["rewardExp"] = 50, ["rewardMoney"] = 200 };
        // Sent after the accept: all 3 kills arrive in one push that also marks the task
        // completed.
        world.pushes["C2GS_TASK_ACCEPT_REQ"] = new System.Collections.Generic.List<World.Push>
        {
            new World.Push { opcode = "GS2C_TASK_KILL_NPC_NUMBER_RES", body = new JsonObject { ["errorCode"] = 10000, ["tasks"] = new JsonArray { new JsonObject { ["taskId"] = 700000002, ["killNPCNumber"] = 3, ["taskIsCompleted"] = true } } } },
        };
        // The admiral's level-up, pushed with the running tasks, asks for the tasks on offer.
        world.pushes["C2GS_TASK_GETRUNNING_REQ"] = new System.Collections.Generic.List<World.Push>
        {
            new World.Push { opcode = "GS2C_PLAYER_INFO_CHANGE_RES", body = new JsonObject { ["errorCode"] = 10000, ["isAtOnceShow"] = true, ["generalInfos"] = new JsonArray { new JsonObject { ["isAdmiral"] = true } } } },
        };
        return world;
    }

    [Fact]
    public void TheTrackerAcceptsTheOfferedTaskTheKillsCompleteItAndHandingItInShowsItsReward()
    {
        World world = TaskWorld();
        // The hand-in also rewards a ship, which joins the player's ships.
        world.responses["C2GS_TASK_GETCOMPLETE_REQ"]["warshipInfo"] = new JsonObject { ["shipId"] = 77, ["logicId"] = 1, ["shipName"] = "Prize", ["WarShipBasicInfo"] = new JsonObject { ["life"] = 500 }, ["warshipGeneral"] = new JsonObject { ["generalListId"] = -1 } };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            // Waits for the tracker to open after entering the port.
            Assert.True(game.RunUntil(() => Track != null));
            // The offer list fills only after the pushed level-up triggers the request for tasks
            // on offer.
            Assert.True(game.RunUntil(() => Globals.Instance.MTaskManager._mCanAcceptList.Contains(700000002)));
            string shown = game.Player.Execute("show GUITaskTrack");
            _out.WriteLine(shown);
            Assert.Contains("MainTaskButton0 [UIButton] text=\"Sink 3 pirate ships\"", shown);

            game.Player.Execute("tap GUITaskTrack/MainTaskButton0");
            // The accept answer and the kill push together place the task in the unfinished list
            // in state COMPLETE.
            Assert.True(game.RunUntil(() => Globals.Instance.MTaskManager._mUnfinishList.Any(t => t.Task_ID == 700000002 && t.State == TALKSTATE.COMPLETE)));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_TASK_ACCEPT_REQ));
            Assert.Equal(3, Globals.Instance.MTaskManager._mUnfinishList[0].KilledPNCNum);
            // Once accepted, the task is gone from the offer list.
            Assert.Empty(Globals.Instance.MTaskManager._mCanAcceptList);
            // The tracker carries the first unfinished task; with none left, no task.
            Assert.Equal(700000002, Track.MainTaskButton0.Data);
            // Handed in, it leaves nothing on offer.
            world.responses["C2GS_TASK_GETACCEPT_REQ"] = new JsonObject { ["errorCode"] = 10000 };

            game.Player.Execute("tap GUITaskTrack/MainTaskButton0");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUISingleDrop>() != null));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_TASK_GETCOMPLETE_REQ));
            shown = game.Player.Execute("show GUISingleDrop");
            _out.WriteLine(shown);
            // The hand-in answer's 50 exp and 200 silver appear as the first two drop lines.
            Assert.Contains("DropItem0/DropTextPreb(Clone) [SpriteText] text=\"Group EXP50\"", shown);
            Assert.Contains("DropItem1/DropTextPreb(Clone) [SpriteText] text=\"Silver200\"", shown);
            Assert.Contains(700000002, Globals.Instance.MTaskManager._mFinishedList);
            // Ship 77 from the hand-in answer is now found in the player's ship data under its
            // name.
            Assert.Equal("Prize", Globals.Instance.MGameDataManager.MActorData.GetWarshipData(77).BasicData.Name);
            Assert.DoesNotContain(Globals.Instance.MTaskManager._mUnfinishList, t => t.Task_ID == 700000002);
            // With the task handed in and nothing offered, the tracker button ends up holding no
            // task.
            Assert.True(game.RunUntil(() => Track.MainTaskButton0.Data == null));
        }
    }

    /// <summary>
    /// A running-task entry with zero kills and not arrived; isPass defaults to false, so the
    /// task's copy counts as not yet passed.
    /// </summary>
    static JsonObject Running(int id, bool pass = false)
    {
        return new JsonObject { ["taskId"] = id, ["isPass"] = pass, ["isArrival"] = false, ["killedNPCNum"] = 0 };
    }

    [Fact]
    public void TappingTheTargetBuildingOfATalkTaskPlaysItsTalkLineByLineThenHandsItIn()
    {
        World world = TaskWorld();
        // The login's running-task answer brings talk task 700000004, so no accept step is needed.
        world.responses["C2GS_TASK_GETRUNNING_REQ"] = new JsonObject { ["errorCode"] = 10000, ["tasks"] = new JsonArray { Running(700000004) } };
        world.responses["C2GS_TASK_GETCOMPLETE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["taskId"] = 700000004, ["rewardMoney"] = 100 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            Assert.True(game.RunUntil(() => Globals.Instance.MTaskManager._mUnfinishList.Count == 1));
            // A talk task (Task_Type 1) has met its goal once it runs.
            Assert.Equal(TALKSTATE.COMPLETE, Globals.Instance.MTaskManager._mUnfinishList[0].State);
            // The task's target is building 900050100, the oil refinery.
            game.TouchBuilding(EBuildingType.OIL_REFINERY);
            // Touching the target building opens the talk window at its first line.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUITaskTalkView").Contains("TalkText [SpriteText] text=\"The harbour master sent for me?\"")));
            game.Player.Execute("tap GUITaskTalkView/TalkBtn");
            Assert.Contains("TalkText [SpriteText] text=\"Yes, Admiral. Here is your pay.\"", game.Player.Execute("show GUITaskTalkView"));
            // The hand-in waits for the talk to end, so after the first tap nothing has been sent.
            Assert.False(game.Got("GS", PacketOpcode.C2GS_TASK_GETCOMPLETE_REQ));
            game.Player.Execute("tap GUITaskTalkView/TalkBtn");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUISingleDrop>() != null));
            // The last tap closes the talk window and sends the hand-in, whose 100 silver shows in
            // the drop window.
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUITaskTalkView>());
            Assert.True(game.Got("GS", PacketOpcode.C2GS_TASK_GETCOMPLETE_REQ));
            Assert.Contains("text=\"Silver100\"", game.Player.Execute("show GUISingleDrop"));
            Assert.Contains(700000004, Globals.Instance.MTaskManager._mFinishedList);
        }
    }

    [Fact]
    public void MainTasksLeadTheTrackerAndAPassedCopyLetsItsTaskBeHandedIn()
    {
        World world = TaskWorld();
        // Task 1 is no main task: the main task after it in the answer still leads.
        world.responses["C2GS_TASK_GETRUNNING_REQ"] = new JsonObject { ["errorCode"] = 10000, ["tasks"] = new JsonArray { Running(1), Running(700000003) } };
        world.responses["C2GS_TASK_GETCOMPLETE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["taskId"] = 700000003, ["rewardMoney"] = 300 };
        // Running the copy passes it (pushed at its entry, as the example world pushes its drops).
        world.pushes["C2GS_ENTER_COPY_REQ"] = new System.Collections.Generic.List<World.Push>
        {
            new World.Push { opcode = "GS2C_Task_PASS_COPY_RES", body = new JsonObject { ["errorCode"] = 10000, ["taskIds"] = new JsonArray { 700000003 } } },
        };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            Assert.True(game.RunUntil(() => Globals.Instance.MTaskManager._mUnfinishList.Count == 2));
            // The main task 700000003 comes first in the unfinished list, although the answer
            // lists it second.
            Assert.Equal(new[] { 700000003, 1 }, Globals.Instance.MTaskManager._mUnfinishList.Select(t => t.Task_ID));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUITaskTrack").Contains("MainTaskButton0 [UIButton] text=\"Clear Harbour Raid\"")));

            // Not yet passed: a tap follows the task and hands nothing in.
            game.Player.Execute("tap GUITaskTrack/MainTaskButton0");
            // Gives a hand-in request 20 steps to appear if the tap had sent one.
            game.RunUntil(() => false, 20);
            Assert.False(game.Got("GS", PacketOpcode.C2GS_TASK_GETCOMPLETE_REQ));

            // Entering the copy fires the pushed pass notice that marks 700000003 as passed.
            game.EnterFirstCopy();
            Assert.True(game.RunUntil(() => Globals.Instance.MTaskManager._mUnfinishList[0].IsPass));
            game.Player.Execute("tap GUITaskTrack/MainTaskButton0");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUISingleDrop>() != null));
            Assert.Contains("text=\"Silver300\"", game.Player.Execute("show GUISingleDrop"));
            // After the hand-in only the non-main task 1 remains unfinished.
            Assert.Equal(new[] { 1 }, Globals.Instance.MTaskManager._mUnfinishList.Select(t => t.Task_ID));
        }
    }

    [Fact]
    public void AnAcceptAnswerForATaskNotOfferedChangesNothing()
    {
        World world = TaskWorld();
        // The accept answer names task 700000003, which was never offered.
        world.responses["C2GS_TASK_ACCEPT_REQ"] = new JsonObject { ["errorCode"] = 10000, ["taskId"] = 700000003 };
        // Without the kill push, the accept answer alone decides what changes.
        world.pushes.Remove("C2GS_TASK_ACCEPT_REQ");
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            Assert.True(game.RunUntil(() => Globals.Instance.MTaskManager._mCanAcceptList.Count == 1));
            game.Player.Execute("tap GUITaskTrack/MainTaskButton0");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_TASK_ACCEPT_REQ)));
            game.RunUntil(() => false, 20);
            Assert.Empty(Globals.Instance.MTaskManager._mUnfinishList);
            // The offer list still holds 700000002, and no task has been added to the unfinished
            // list.
            Assert.Equal(new[] { 700000002 }, Globals.Instance.MTaskManager._mCanAcceptList);
        }
    }
}
