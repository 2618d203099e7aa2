/*
 * Drives the game through GameHarness against scripted server worlds to check the arena, a
 * player's harbour with its PK duel, and the results pushed to the dock. Each world starts from
 * the example world with its pushes emptied and holds canned JSON answers keyed by request opcode.
 * Helpers build these worlds, open the relevant window by tapping through the port's main screen,
 * and poll with RunUntil until a window's text dump shows what is expected. Assertions read those
 * dumps, the packets the fake server received and the game's global singletons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static GameHarness;

/// <summary>
/// The arena, a player's harbour and the PK duel, port defence, port contest.
/// </summary>
public class ContestJobTests
{
    /// <summary>
    /// Example world whose pushes dictionary is emptied, so no request is followed by a push unless
    /// a test adds one back, as the duel and chest tests do.
    /// </summary>
    static World QuietWorld()
    {
        World world = GameHarness.ExampleWorld();
        world.pushes.Clear();
        return world;
    }

    /// <summary>
    /// Enters the port, opens the activity panel and waits until Line finds the named button in the
    /// panel's dump. Line returns "" while the button is absent, so the wait fails the test if the
    /// button never shows within the limit of 100. Only then is the button tapped.
    /// </summary>
    static void OpenActivity(GameHarness game, string button)
    {
        game.EnterPort();
        game.Player.Execute("tap GUIMainTank/btnActivity");
        Assert.True(game.RunUntil(() => Line(game.Player.Execute("show GUIActivity"), "panelActivity/" + button) != "", 100));
        game.Player.Execute("tap GUIActivity/panelActivity/" + button);
    }

    // ---- The arena ----

    static JsonObject ArenaInfo(int battles, long cd)
    {
        // Arena info answer: the player ranks 40 with two rivals just above at 38 and 39, and a
        // streak push for Rival. The battles and cd arguments let tests vary battles left and the
        // cooldown. arenaBattleBuyNum 1 sets the price in the buy test to (1 + 1) * 2 = 4.
        return new JsonObject
        {
            ["errorCode"] = 10000,
            ["arenaRoleRanking"] = new JsonArray
            {
                new JsonObject { ["roleId"] = 501, ["admiralName"] = "Rival", ["admiralAvatar"] = "Avatar1", ["admiralDegree"] = 12, ["ranking"] = 38, ["deviceModel"] = 1 },
                new JsonObject { ["roleId"] = 502, ["admiralName"] = "Foe", ["admiralAvatar"] = "Avatar2", ["admiralDegree"] = 9, ["ranking"] = 39, ["deviceModel"] = 2 },
            },
            ["arenaPush"] = new JsonArray { new JsonObject { ["roleId"] = 501, ["admiralName"] = "Rival", ["winningStreakNum"] = 3 } },
            ["Ranking_Battle_Num"] = battles, ["Ranking_Reward_Recive_Time"] = 3600,
            ["arenaRoleReward"] = new JsonObject { ["arenaFeat"] = 20, ["arenaMoney"] = 800 },
            ["Role_Ranking"] = 40, ["Ranking_Battle_CD"] = cd, ["arenaBattleBuyNum"] = 1,
            ["arenaBattleReward"] = new JsonObject { ["arenaBattleFeat"] = 5, ["arenaBattleMoney"] = 100 },
        };
    }

    /// <summary>
    /// Arena world with defaults of 3 battles and no cooldown. Its battle log has two entries:
    /// Rival attacking the player (attackerRoleId 501) at battleTime 7500, shown as "2 h ago", with
    /// rank falling from 38 to 40; and the player's own attack on Foe (attackerRoleId 0) at 30,
    /// shown as "Just now".
    /// </summary>
    static World ArenaWorld(int battles = 3, long cd = 0)
    {
        World world = QuietWorld();
        world.responses["C2GS_ARENA_INFO_REQ"] = ArenaInfo(battles, cd);
        world.responses["C2GS_ARENA_BATTLE_LOG_REQ"] = new JsonObject
        {
            ["errorCode"] = 10000,
            ["battleLog"] = new JsonArray
            {
                new JsonObject { ["admiralName"] = "Rival", ["attackerRoleId"] = 501, ["isWinner"] = false, ["battleTime"] = 7500, ["rankChange"] = -2, ["rankNumLast"] = 38, ["rankNumNow"] = 40 },
                new JsonObject { ["admiralName"] = "Foe", ["attackerRoleId"] = 0, ["isWinner"] = true, ["battleTime"] = 30, ["rankChange"] = 0, ["rankNumLast"] = 40, ["rankNumNow"] = 40 },
            },
        };
        // Two top entries, so the top list is expected to hold items=2.
        world.responses["C2GS_ARENA_RANKING_TOP_REQ"] = new JsonObject
        {
            ["errorCode"] = 10000,
            ["arenaRankingTop"] = new JsonArray
            {
                new JsonObject { ["roleId"] = 600, ["admiralName"] = "Champion", ["admiralDegree"] = 30, ["arenaRanking"] = 1, ["deviceModel"] = 1 },
                new JsonObject { ["roleId"] = 601, ["admiralName"] = "Second", ["admiralDegree"] = 28, ["arenaRanking"] = 2, ["deviceModel"] = 2 },
            },
        };
        return world;
    }

    [Fact]
    public void TheArenaOpensFromTheActivitiesWithItsRivalsAndRewardAndChallengesTheOneChosen()
    {
        using (GameHarness game = new GameHarness(ArenaWorld(), tutorialDone: true))
        {
            OpenActivity(game, "jingjichang");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIArena>() != null, 200));
            // "Rank 40: feat 20, silver 800" comes from Role_Ranking and arenaRoleReward. Waiting
            // for it means the info answer has been applied before the other fields are checked.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIArena").Contains("Rank 40: feat 20, silver 800"), 100));
            string shown = game.Player.Execute("show GUIArena");
            Assert.Contains("General1/GeneralNameText [SpriteText] text=\"Rival\"", shown);
            // Foe's ranking 39 and admiralDegree 9.
            Assert.Contains("General2/LevelText [SpriteText] text=\"[#D016F2FF]Rank 39 [#FFA500FF]Lv 9\"", shown);
            Assert.Contains("CustomRoot/RankingBattleNum [SpriteText] text=\"Battles left: 3\"", shown);
            // From the arenaPush entry: Rival with winningStreakNum 3.
            Assert.Contains("_mMessageText [SpriteText] text=\"Rival won 3 in a row!\"", shown);

            // The info button opens the battle log window; the list button opens the top list.
            game.Player.Execute("tap GUIArena/CustomRoot/PVPInfoButton");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIArenaInfo>() != null, 100));
            shown = game.Player.Execute("show GUIArenaInfo");
            Assert.Contains("Logline/LogText [SpriteText] text=\"[#FFA500FF]2 h ago [#147DFFFF]Rival[#FFA500FF] attacked you, lost rank fell to 40[#00FF00FF]\"", shown);
            Assert.Contains("Logline/LogText [SpriteText] text=\"[#FFA500FF]Just now you attacked [#147DFFFF]Foe[#FFA500FF], won rank unchanged[#00FF00FF]\"", shown);
            game.Player.Execute("tap GUIArena/CustomRoot/PVPListButton");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIArenaTop>() != null, 100));
            shown = game.Player.Execute("show GUIArenaTop");
            Assert.Contains("CustomRoot/TopList [UIScrollList] items=2", shown);
            Assert.Contains("line/Name [SpriteText] text=\"Champion\"", shown);
            Assert.Contains("line/Ranking [SpriteText] text=\"2\"", shown);

            // Choosing General1 selects Rival as the target, which the start button requires.
            game.Player.Execute("tap GUIArena/CustomRoot/GeneralList/Container/GeneralInfo/General1/AvatarIcon");
            game.Player.Execute("tap GUIArena/CustomRoot/StartPVPButton");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_ENTER_BATTLE_REQ), 300));
            // The battle itself is BattleJobTests' part: the answer takes the game into the battle state.
            Assert.True(game.RunUntil(() => Singleton<GameStatusManager>.Instance.GetStatus() == GameState.GAME_STATE_BATTLE, 300));
            // The connection must stay up across the switch into battle.
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    /// <summary>
    /// Waits until the rival list has filled in, so later taps hit real entries. The caller owns
    /// the returned harness and disposes it.
    /// </summary>
    static GameHarness OpenArena(World world)
    {
        GameHarness game = new GameHarness(world, tutorialDone: true);
        OpenActivity(game, "jingjichang");
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIArena>() != null
            && game.Player.Execute("show GUIArena").Contains("General1/GeneralNameText [SpriteText] text=\"Rival\""), 300));
        return game;
    }

    /// <summary>
    /// Runs a command, then polls the tooltip window for up to 30 until its dump contains a
    /// SpriteText. The lambda stores each dump in tip, so the last one is returned even on timeout,
    /// and a failing Assert.Contains then shows what was on screen.
    /// </summary>
    static string TipAfter(GameHarness game, string command)
    {
        game.Player.Execute(command);
        string tip = "";
        game.RunUntil(() => (tip = game.Player.Execute("show GUIToolTips")).Contains("[SpriteText]"), 30);
        return tip;
    }

    [Fact]
    public void AChallengeNeedsARivalChosenNotOneselfAndABattleLeft()
    {
        // No battles left: the start button brings only a tooltip.
        World world = ArenaWorld(battles: 0);
        using (GameHarness game = OpenArena(world))
        {
            Assert.Contains("Cannot challenge yet.", TipAfter(game, "tap GUIArena/CustomRoot/StartPVPButton"));
        }
        world = ArenaWorld();
        JsonArray rivals = (JsonArray)world.responses["C2GS_ARENA_INFO_REQ"]["arenaRoleRanking"];
        // The second rival is given the player's own roleId, so choosing General2 targets oneself.
        rivals[1]["roleId"] = (int)world.responses["C2GS_LOGIN_GAME_SERVER_REQ"]["playerRole"]["roleId"];
        using (GameHarness game = OpenArena(world))
        {
            // Tapped before any rival is chosen, this tooltip is expected.
            Assert.Contains("Arena is not open.", TipAfter(game, "tap GUIArena/CustomRoot/StartPVPButton"));
            game.Player.Execute("tap GUIArena/CustomRoot/GeneralList/Container/GeneralInfo/General2/AvatarIcon");
            Assert.Contains("Cannot challenge this player.", TipAfter(game, "tap GUIArena/CustomRoot/StartPVPButton"));
            // A condition that is never true simply runs 30 frames, giving a late request time to
            // be sent before the negative check.
            game.RunUntil(() => false, 30);
            Assert.False(game.Got("GS", PacketOpcode.C2GS_ENTER_BATTLE_REQ));
        }
    }

    [Fact]
    public void TheCooldownCountsDownAndIsClearedThroughTheDialogAtItsPrice()
    {
        // 150 s of cooldown reads as "Wait 02:30". The clear request answers with a price of 3
        // ingots.
        World world = ArenaWorld(cd: 150);
        world.responses["C2GS_ARENA_REDUCE_CD_REQ"] = new JsonObject { ["errorCode"] = 10000, ["costIngot"] = 3 };
        using (GameHarness game = OpenArena(world))
        {
            // The countdown ticks from the next frame on, a second at a time.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIArena").Contains("_mStartPVPText [SpriteText] text=\"Wait 02:30\""), 10));
            game.Player.Execute("tap GUIArena/CustomRoot/GeneralList/Container/GeneralInfo/General1/AvatarIcon");
            game.Player.Execute("tap GUIArena/CustomRoot/StartPVPButton");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Clear the cooldown for 3 ingots?"), 60));
            // While the cooldown runs, the start button opens the price dialog instead of sending
            // a battle request.
            Assert.False(game.Got("GS", PacketOpcode.C2GS_ENTER_BATTLE_REQ));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_ARENA_REDUCE_CD_REQ), 60));
            // After the clear, the button text returns to "Challenge".
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIArena").Contains("_mStartPVPText [SpriteText] text=\"Challenge\""), 60));
        }
    }

    [Fact]
    public void ABattleIsBoughtAtTheDaysPriceAndANonVipIsToldInstead()
    {
        World world = ArenaWorld();
        // The server's count after the purchase is 4, which the label shows.
        world.responses["C2GS_ARENA_ADD_BATTLE_NUM_REQ"] = new JsonObject { ["errorCode"] = 10000, ["Arena_Battle_Num"] = 4 };
        using (GameHarness game = OpenArena(world))
        {
            game.Player.Execute("tap GUIArena/CustomRoot/AddYBButton");
            // One bought today already: the next costs (1 + 1) * 2.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Buy a battle for 4 ingots?"), 60));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIArena").Contains("RankingBattleNum [SpriteText] text=\"Battles left: 4\""), 60));
            // The day's purchase count rises from 1 to 2.
            Assert.Equal(2, Globals.Instance.MGameDataManager.MActorData.TodayBuyBattleNum);
        }
        world = ArenaWorld();
        // A buy count of -1 makes the buy button show "Not enough silver." Confirming that dialog
        // sends nothing.
        world.responses["C2GS_ARENA_INFO_REQ"]["arenaBattleBuyNum"] = -1;
        using (GameHarness game = OpenArena(world))
        {
            game.Player.Execute("tap GUIArena/CustomRoot/AddYBButton");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Not enough silver."), 60));
            game.Player.Execute("tap GUIDialog/Button1OK");
            game.RunUntil(() => false, 30);
            Assert.False(game.Got("GS", PacketOpcode.C2GS_ARENA_ADD_BATTLE_NUM_REQ));
        }
    }

    // ---- A player's harbour and the PK duel ----

    static World DockWorld(long pkCd = 0)
    {
        // Dock world with one player per page, giving "Page 1/2" and "Page 2/2". Corsair has two
        // ships and can be dueled. The test below expects Ally (campId 1) to count as the player's
        // own camp. pkCd sets the cooldown the dock opens with.
        World world = QuietWorld();
        world.responses["Player_Dock_Req"] = new JsonObject
        {
            ["errorCode"] = 10000, ["pkCD"] = pkCd,
            ["players"] = new JsonArray
            {
                new JsonObject { ["roleId"] = 701, ["admiralName"] = "Corsair", ["admiralDegree"] = 15, ["campId"] = 22400010, ["roleRank"] = 4, ["vipDegree"] = 2,
                    ["ships"] = new JsonArray { DockShip(2, "Black Gull", 0), DockShip(3, "Sea Wolf", 1) } },
                new JsonObject { ["roleId"] = 702, ["admiralName"] = "Ally", ["admiralDegree"] = 11, ["campId"] = 1, ["roleRank"] = 2, ["vipDegree"] = 0,
                    ["ships"] = new JsonArray { DockShip(4, "Harbour Guard", 0) } },
            },
        };
        // Starting a duel returns a cooldown of 125 s; clearing it costs 3 ingots.
        world.responses["C2GS_Pk_Begin_Req"] = new JsonObject { ["errorCode"] = 10000, ["PK_CD"] = 125 };
        world.responses["C2GS_Pk_Clear_CD_Req"] = new JsonObject { ["errorCode"] = 10000, ["costIngot"] = 3 };
        return world;
    }

    static JsonObject DockShip(int id, string name, int place)
    {
        // Position is the ship's place index. Sea Wolf at place 1 is checked against
        // BattleStatus.PlacePosition(false, 1).
        return new JsonObject { ["ShipID"] = id, ["WarShip_TypeId"] = 1230000001, ["shipName"] = name, ["Position"] = place };
    }

    // The name labels of the ships in the scene.
    static string ShipNames(GameHarness game)
    {
        // Takes the scene's 3D-item dump, keeps lines with a "_Name [" label and cuts each down to
        // the object name before " [". The names are joined with commas, giving "" when no ship
        // labels exist.
        return string.Join(",", game.Player.Execute("show UICamera/EZ3DItemParent").Split('\n').Where(l => l.Contains("_Name [")).Select(l => l.Trim().Split(" [")[0]));
    }

    /// <summary>
    /// Waits for a nonzero sea area id before touching the player-port building, then for the first
    /// page. The caller owns and disposes the harness.
    /// </summary>
    static GameHarness OpenDock(World world)
    {
        GameHarness game = new GameHarness(world, tutorialDone: true);
        game.EnterPort();
        Assert.True(game.RunUntil(() => Globals.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID != 0, 600));
        game.TouchBuilding(EBuildingType.PLAYER_PORT);
        Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPlayerDock").Contains("Page 1/2"), 300));
        // The bulletin the main screen asked for has come over the dock: the player closes it.
        game.Player.Execute("tap GUISystemBb/FormRoot/UICloseBtn");
        return game;
    }

    [Fact]
    public void TheHarbourPagesThroughThePlayersBefriendsOneDuelsAnotherAndClearsTheCooldown()
    {
        using (GameHarness game = OpenDock(DockWorld()))
        {
            Assert.Equal(GameState.GAME_STATE_PLAYER_DOCK, Singleton<GameStatusManager>.Instance.GetStatus());
            GUIPlayerDock dock = Globals.Instance.MGUIManager.GetGUIWindow<GUIPlayerDock>();
            Assert.True(dock.ButtonsParent.gameObject.activeSelf);
            // On the first page, page-up is hidden.
            Assert.Contains("PageUpBtn [UIButton] text=\"\" state=NORMAL hidden", game.Player.Execute("show GUIPlayerDock"));
            // The page's player's ships lie named where a battle places the other side.
            Assert.True(game.RunUntil(() => ShipNames(game) == "Black Gull_Name,Sea Wolf_Name", 60));
            Assert.Contains("Black Gull_Name [SpriteText] text=\"[#FFFFFFFF]Black Gull\"", game.Player.Execute("show UICamera/EZ3DItemParent"));
            // Exact position equality: the ship must sit at the battle place itself.
            Assert.Equal(BattleStatus.PlacePosition(false, 1), GameObject.Find("Sea Wolf").transform.position);

            // The second page's player is of the player's own camp: no duel, a friend request.
            game.Player.Execute("tap GUIPlayerDock/PageDownBtn");
            Assert.True(game.RunUntil(() => ShipNames(game) == "Harbour Guard_Name", 60));
            string shown = game.Player.Execute("show GUIPlayerDock");
            Assert.Contains("PageLabelText [SpriteText] text=\"Page 2/2\"", shown);
            // On the last page, page-down is hidden.
            Assert.Contains("PageDownBtn [UIButton] text=\"\" state=NORMAL hidden", shown);
            Assert.Contains("Cannot duel a player of your own camp.", TipAfter(game, "tap GUIPlayerDock/PKBtn"));
            game.Player.Execute("tap GUIPlayerDock/AddFriendBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_Add_Friend_Req), 60));
            // The refused duel sent no PK request, only the friend request.
            Assert.False(game.Got("GS", PacketOpcode.C2GS_Pk_Begin_Req));

            game.Player.Execute("tap GUIPlayerDock/PageUpBtn");
            Assert.Contains("PageLabelText [SpriteText] text=\"Page 1/2\"", game.Player.Execute("show GUIPlayerDock"));
            game.Player.Execute("tap GUIPlayerDock/PKBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_Pk_Begin_Req), 300));
            // 125 s of cooldown: shown as minutes:seconds, clearing costs a started minute more.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPlayerDock").Contains("CdTimeLeftLable [SpriteText] text=\"Cooldown(2:4)\""), 60));
            Assert.Contains("LableNeedIngot [SpriteText] text=\"Clear for 3 ingots\"", game.Player.Execute("show GUIPlayerDock"));
            // Tapping PK during the cooldown raises the clear panel to y 0. OK moves it back to y
            // 10000 and sends the clear request.
            game.Player.Execute("tap GUIPlayerDock/PKBtn");
            Assert.Equal(0f, dock.ClearTimeTips.transform.localPosition.y);
            game.Player.Execute("tap GUIPlayerDock/ClearTimeTipsOKBtn");
            Assert.Equal(10000f, dock.ClearTimeTips.transform.localPosition.y);
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_Pk_Clear_CD_Req), 60));
            // After the clear, the cooldown label is hidden while keeping its text.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPlayerDock").Contains("CdTimeLeftLable [SpriteText] text=\"Cooldown(2:4)\" hidden"), 60));
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    [Fact]
    public void ADuelIsPlayedAsABattleWhoseResultDialogGoesBackToTheDockAndReturnLeavesTheDock()
    {
        World world = DockWorld();
        // The example world's answer to a duel: the battle, then the result.
        world.pushes["C2GS_Pk_Begin_Req"] = GameHarness.ExampleWorld().pushes["C2GS_Pk_Begin_Req"];
        using (GameHarness game = OpenDock(world))
        {
            game.Player.Execute("tap GUIPlayerDock/PKBtn");
            Assert.True(game.RunUntil(() => Singleton<GameStatusManager>.Instance.GetStatus() == GameState.GAME_STATE_BATTLE, 300));
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUIPlayerDock>());
            // The duel is played with battle type TASK_BATTLE.
            Assert.Equal(BattleType.TASK_BATTLE, Singleton<GameStatusManager>.Instance.MBattleStatus.MBattleResult.BattleType);
            // The result text ends with GUIPlayerDock.TEMPTIME appended.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("SpriteText [SpriteText] text=\"You beat Corsair: honor +6, reputation +3. " + GUIPlayerDock.TEMPTIME + "\""), 1200));
            Assert.Contains("ResultText [SpriteText] text=\"won\"", game.Player.Execute("show GUIBattle"));

            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPlayerDock").Contains("Page 1/2"), 300));
            Assert.Equal(GameState.GAME_STATE_PLAYER_DOCK, Singleton<GameStatusManager>.Instance.GetStatus());
            // The flag marking a PK entered from the dock is cleared once back in the dock.
            Assert.False(Singleton<GameStatusManager>.Instance.EnterPKBattleByPlayerDock);
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUIBattle>());
            Assert.True(game.RunUntil(() => ShipNames(game) == "Black Gull_Name,Sea Wolf_Name", 60));

            // The return button leaves the dock for the port. The GUIPlayerDock window and the
            // ships' name labels must both be gone.
            game.Player.Execute("tap GUIMainTank/TankLeftBottom/Btn_return");
            Assert.True(game.RunUntil(() => Singleton<GameStatusManager>.Instance.GetStatus() == GameState.GAME_STATE_PORT, 60));
            Assert.DoesNotContain("GUIPlayerDock", game.Player.Execute("windows"));
            Assert.Equal("", ShipNames(game));
        }
    }

    [Fact]
    public void AChestCountPushAsksForTheDockAgainAndADuelAgainstThePlayerIsAHintThatShowsItsResultInTheDock()
    {
        World world = DockWorld();
        int me = (int)world.responses["C2GS_LOGIN_GAME_SERVER_REQ"]["playerRole"]["roleId"];
        // Pushes after the dock request: a chest-count push, a result where the player (me) was
        // attacked, and a result for roleId me + 1. Only the first result is expected to leave
        // data and a hint.
        world.pushes["Player_Dock_Req"] = new List<World.Push>
        {
            new World.Push { opcode = "Player_Dock_Chest_Num_Req", body = new JsonObject { ["errorCode"] = 10000 } },
            new World.Push { opcode = "GS2C_Pk_Result_Res", body = new JsonObject { ["errorCode"] = 10000, ["Attacker_Admiral_Name"] = "Corsair", ["Attacked_RoleId"] = me, ["Attacker_Is_Win"] = true, ["Loss_Reputation"] = 4 } },
            new World.Push { opcode = "GS2C_Pk_Result_Res", body = new JsonObject { ["errorCode"] = 10000, ["Attacker_Admiral_Name"] = "Other", ["Attacked_RoleId"] = me + 1 } },
        };
        // GUIPlayerDock.data outlives a harness, so it is reset; otherwise the data != null wait
        // could pass on an older value.
        GUIPlayerDock.data = null; // a static of the window: the last run's result goes
        using (GameHarness game = OpenDock(world))
        {
            // The chest-count push makes the dock ask for its info again.
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_Player_Dock_Info_Req), 100));
            Assert.True(game.RunUntil(() => GUIPlayerDock.data != null, 100));
            // Ten more frames let the result for another role be handled before checking it
            // changed neither data nor the hint count.
            game.RunUntil(() => false, 10);
            Assert.Equal("Corsair", GUIPlayerDock.data.Attacker_Admiral_Name);
            Assert.Equal(1, Globals.Instance.MGUIDataManager.HintMsgMgr.Count);
            Assert.IsType<PkHintMsg>(Globals.Instance.MGUIDataManager.HintMsgMgr.GetHintMsg(0));

            // The hint tapped: the dock again, with the attacked side's result.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIMainTank").Contains("hintMsgBtn [UIButton] text=\"Corsair\""), 60));
            game.Player.Execute("tap GUIMainTank/hintMsgBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("SpriteText [SpriteText] text=\"Corsair beat you: reputation -4. " + GUIPlayerDock.TEMPTIME + "\""), 100));
            Assert.Equal(GameState.GAME_STATE_PLAYER_DOCK, Singleton<GameStatusManager>.Instance.GetStatus());
            // Tapping the hint removes it from the hint list.
            Assert.Equal(0, Globals.Instance.MGUIDataManager.HintMsgMgr.Count);
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPlayerDock").Contains("Page 1/2"), 300));
            // Confirming the result dialog closes it and leaves the dock on its first page.
            Assert.DoesNotContain("GUIDialog", game.Player.Execute("windows"));
        }
    }
}
