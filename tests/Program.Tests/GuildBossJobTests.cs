/*
 * Tests the later stages of the guild battle and the world boss fight by playing the game through
 * GameHarness against a scripted World. In that World, each answer is looked up by a message name
 * in responses, and the pushes to send are listed under the message they follow. Builders
 * (QuietWorld, UnionWorld, BossWorld with Against, Seat and Role) prepare the data, and
 * UnionJobTests' OpenGuildBattle and OpenBoss bring the player to each window. Several tests swap
 * entries in world.responses or world.pushes partway through, so only the requests made after that
 * point get the new answers or pushes. The checks read window dumps and use Count or Got on the
 * requests the server received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// The stages UnionJobTests leaves: the guild battle's knockout,
/// tops, rewards and pushes; the world boss fight (its scene objects placed by the boss battle
/// state), its attack, cooldown, pushes and quitting.
/// </summary>
public class GuildBossJobTests
{
    // How many requests of that opcode the server got (opcode names share values).
    static int Count(GameHarness game, string request)
    {
        // The name is parsed into the enum and compared by value with each received "GS " opcode;
        // because names share values, a _RES name also counts the request that has the same value.
        int code = (int)Enum.Parse(typeof(PacketOpcode), request);
        return game.Server.Received.Count(r => r.StartsWith("GS ") && (int)(PacketOpcode)Enum.Parse(typeof(PacketOpcode), r.Substring(3)) == code);
    }

    static void Tap(GameHarness game, string path)
    {
        // Asserting the harness's reply makes a missing or untappable widget fail the test here
        // instead of passing silently.
        Assert.Equal("tapped " + path, game.Player.Execute("tap " + path));
    }

    static World.Push Push(string opcode, JsonObject body)
    {
        // Overwrites any errorCode in the body with 10000, the value that successful answers carry
        // in these worlds.
        body["errorCode"] = 10000;
        return new World.Push { opcode = opcode, body = body };
    }

    static World QuietWorld()
    {
        World world = GameHarness.ExampleWorld();
        // No pushes are sent unless a test adds them, and the login package check answers that the
        // package is already received.
        world.pushes.Clear();
        world.responses["C2GS_PACKAGE_LOGIN_CHECK_REQ"] = new JsonObject { ["errorCode"] = 10000, ["loginPackageIsRecive"] = true, ["loginPackageReciveDay"] = 1 };
        return world;
    }

    // ---- The guild battle's later stages ----

    static World UnionWorld(int status)
    {
        World world = QuietWorld();
        // The player is role 1001, named Admiral, and leads guild 5, Sea Wolves; the seat tests
        // rely on these ids.
        world.responses["FACTION_MEMBER_INFO_REQ"] = new JsonObject { ["errorCode"] = 10000, ["factionMember"] = new JsonObject { ["roleId"] = 1001, ["roleName"] = "Admiral",
            ["faction"] = new JsonObject { ["factionId"] = 5, ["factionBase"] = new JsonObject { ["factionName"] = "Sea Wolves", ["factionRoleId"] = 1001, ["factionRoleName"] = "Admiral" } } } };
        // status sets the battle stage; the tests use 1, 3, 5 and 7, and the dumps show status 3
        // as the Semifinal and status 7 as the Champion page.
        world.responses["UNION_BATTLE_INFO_RES"] = new JsonObject { ["errorCode"] = 10000, ["isOpen"] = true, ["status"] = status, ["nextStatusRemainderSecond"] = 1200, ["continueSecond"] = 1800 };
        // A reward answer with 10001 instead of the success code.
        world.responses["UNION_BATTLE_GET_REWARD_RES"] = new JsonObject { ["errorCode"] = 10001 };
        // Match 11 is Sea Wolves (1 seat) against Reef Hawks (2 seats); match 12 is Storm Gulls (3
        // seats) against union -1 with no name, shown as "Empty seat".
        world.responses["UNION_BATTLE_KNOCKOUT_GET_FIGHTING_RES"] = new JsonObject { ["errorCode"] = 10000, ["againsts"] = new JsonArray {
            Against(11, 5, "Sea Wolves", 1, 6, "Reef Hawks", 2), Against(12, 7, "Storm Gulls", 3, -1, "", 0) } };
        // Match 11's seats: seats 1 and 4 have no leader (-1), seats 2 and 5 are held by guild 6's
        // Stranger and Pirate, and seat 3 by guild 5's Mate.
        world.responses["UNION_BATTLE_KNOCKOUT_GET_AGAINST_RES"] = new JsonObject { ["errorCode"] = 10000, ["againstId"] = 11, ["unionId1"] = 5, ["unionName1"] = "Sea Wolves", ["unionId2"] = 6, ["unionName2"] = "Reef Hawks",
            ["seats"] = new JsonArray { Seat(1, -1, "", -1), Seat(2, 33, "Stranger", 6), Seat(3, 34, "Mate", 5), Seat(4, -1, "", -1), Seat(5, 35, "Pirate", 6) } };
        return world;
    }

    static JsonObject Against(int id, int union1, string name1, int seats1, int union2, string name2, int seats2)
    {
        return new JsonObject { ["againstId"] = id, ["unionId1"] = union1, ["unionName1"] = name1, ["unionSeatsNumber1"] = seats1, ["unionId2"] = union2, ["unionName2"] = name2, ["unionSeatsNumber2"] = seats2 };
    }

    static JsonObject Seat(int id, int leaderId, string leader, int union)
    {
        // Every seat's leader has level 20, arena top 7, no image and two wins; only the id, the
        // names and the guild vary.
        return new JsonObject { ["seatsId"] = id, ["battleLeaderId"] = leaderId, ["battleLeaderName"] = leader, ["battleLeaderDegree"] = 20, ["battleLeaderArenaTop"] = 7, ["battleLeaderImage"] = "", ["belongsUnionId"] = union, ["winNumber"] = 2 };
    }

    static bool Shows(GameHarness game, string window, string text)
    {
        return game.Player.Execute("show " + window).Contains(text);
    }

    /// <summary>
    /// The first match row; later rows carry a "#2"-style suffix in the dump.
    /// </summary>
    const string Rows = "juesaizhankuang/item(Clone)";

    static void OpenSeats(GameHarness game)
    {
        // Opens the battle, waits for the match list's button to read "Seats", taps it, and
        // returns once Stranger's seat is drawn.
        UnionJobTests.OpenGuildBattle(game);
        Assert.True(game.RunUntil(() => Shows(game, "GUISociatyBattle", "juesaizhankuang/btnBenfangzhanchang/SpriteText [SpriteText] text=\"Seats\""), 100));
        Tap(game, "GUISociatyBattle/juesaizhankuang/btnBenfangzhanchang");
        Assert.True(game.RunUntil(() => Shows(game, "GUISociatyBattle", "juesai/PanelL1/name [SpriteText] text=\"Stranger\""), 100));
    }

    [Fact]
    public void TheKnockoutShowsTheRoundsMatchesThenTheSeatsOfTheGuildsMatchAndTakesASeat()
    {
        World world = UnionWorld(3);
        // A won contend against Stranger of guild 6, which the dialog at the end of the test
        // reports.
        world.responses["UNION_BATTLE_KNOCKOUT_CONTEND_RES"] = new JsonObject { ["errorCode"] = 10000, ["isWin"] = true, ["oldLeaderName"] = "Stranger", ["oldunionId"] = 6 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            UnionJobTests.OpenGuildBattle(game);
            // Waiting for the second row's first guild means both rows have been drawn.
            Assert.True(game.RunUntil(() => Shows(game, "GUISociatyBattle", Rows + "#2/name1 [SpriteText] text=\"" + GUIFontColor.NewColor8H + "Storm Gulls\""), 100));
            string battle = game.Player.Execute("show GUISociatyBattle");
            Assert.Contains("CustomRoot/TitleBG/SpriteText [SpriteText] text=\"Semifinal\"", battle);
            // Reef Hawks' seat count is shown in the first row.
            Assert.Contains(Rows + "/count2 [SpriteText] text=\"" + GUIFontColor.NewColor12H + "2 seats\"", battle);
            Assert.Contains(Rows + "#2/name2 [SpriteText] text=\"" + GUIFontColor.NewColor6H + "Empty seat\"", battle);

            // The player's guild is in a match: its button leads to that match's seats.
            Tap(game, "GUISociatyBattle/juesaizhankuang/btnBenfangzhanchang");
            Assert.True(game.RunUntil(() => Shows(game, "GUISociatyBattle", "juesai/PanelL1/name [SpriteText] text=\"Stranger\""), 100));
            // Opening the seats also sent the guild battle's quit opcode.
            Assert.True(game.Got("GS", PacketOpcode.UNION_BATTLE_QUIT_RES));
            battle = game.Player.Execute("show GUISociatyBattle");
            // The player's own guild is drawn in BloodRed and the opposing guild in NewColor3H.
            Assert.Contains("juesai/PackedSprite2/VS [SpriteText] text=\"" + GUIFontColor.BloodRed + "Sea Wolves" + GUIFontColor.NewColor6H + " VS " + GUIFontColor.NewColor3H + "Reef Hawks\"", battle);
            Assert.Contains("juesai/PanelL2/info [SpriteText] text=\"No leader\"", battle);
            Assert.Contains("juesai/PanelL1/Button/SpriteText [SpriteText] text=\"Attack\"", battle);
            // The seat of the player's own guild has no button.
            Assert.Contains("juesai/Panel/name [SpriteText] text=\"Mate\"", battle);
            // Mate holds the seat for guild 5, the player's guild, so no Attack button is drawn.
            Assert.DoesNotContain("juesai/Panel/Button", battle);

            Tap(game, "GUISociatyBattle/juesai/PanelL1/Button");
            Assert.True(game.RunUntil(() => Shows(game, "GUIDialog", "You beat Stranger of Reef Hawks and took the seat."), 100));
            Assert.True(game.Got("GS", PacketOpcode.UNION_BATTLE_KNOCKOUT_CONTEND_RES));
        }
    }

    [Fact]
    public void ASeatContendAfterTheKnockoutOrOnAProtectedSeatTellsWhyAndWithinThreeSecondsWaits()
    {
        World world = UnionWorld(3);
        // 68005 is an error code, which the client shows as "The final is over."
        world.responses["UNION_BATTLE_KNOCKOUT_CONTEND_RES"] = new JsonObject { ["errorCode"] = 68005 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenSeats(game);
            Tap(game, "GUISociatyBattle/juesai/PanelR2/Button");
            Assert.True(game.RunUntil(() => Shows(game, "GUIDialog", "The final is over."), 100));
            Tap(game, "GUIDialog/Button1OK");

            // Another seat within three seconds waits on the client.
            Tap(game, "GUISociatyBattle/juesai/PanelL2/Button");
            // The second contend is held on the client: the server still counts one contend
            // request.
            Assert.True(game.RunUntil(() => Shows(game, "GUIDialog", "Next round in "), 30));
            Assert.Equal(1, Count(game, "UNION_BATTLE_KNOCKOUT_CONTEND_RES"));
            Tap(game, "GUIDialog/Button1OK");

            // From here on, a contend is answered with a protected seat: 300 seconds, held by
            // Pirate.
            world.responses["UNION_BATTLE_KNOCKOUT_CONTEND_RES"] = new JsonObject { ["errorCode"] = 10000, ["isProtection"] = true, ["protectionRemainderSecond"] = 300, ["oldLeaderName"] = "Pirate" };
            float tapped = Time.time;
            // Letting more than three seconds of game time pass ends the client-side wait; the
            // bound only limits the loop.
            game.RunUntil(() => Time.time - tapped > 3.1f, 1000);
            Tap(game, "GUISociatyBattle/juesai/PanelR2/Button");
            Assert.True(game.RunUntil(() => Shows(game, "GUIDialog", "Pirate is protected for 300 s."), 100));
        }
    }

    [Fact]
    public void KnockoutPushesRedrawTheScoresTellOfALostSeatAndAtTheEndAskForTheRankingAndReward()
    {
        World world = UnionWorld(5);
        // Index 2 is seat 3, now held by the player (1001, guild 5), so the seat-change push that
        // follows takes it from the player.
        world.responses["UNION_BATTLE_KNOCKOUT_GET_AGAINST_RES"]["seats"][2] = Seat(3, 1001, "Admiral", 5);
        // Sent after the seats answer: seat 3 goes to Stranger of guild 6.
        world.pushes["UNION_BATTLE_KNOCKOUT_GET_AGAINST_RES"] = new List<World.Push> {
            Push("UNION_BATTLE_NOTIFY_KNOCKOUT_SEATS_CHANGE_RES", new JsonObject { ["seats"] = Seat(3, 33, "Stranger", 6) }) };
        world.responses["UNION_BATTLE_GET_HISTORY_PLAYER_TOP_RES"] = new JsonObject { ["tops"] = new JsonArray() };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenSeats(game);
            // The player held seat 3; a guild took it: the player is told, and the seats of the
            // other guild can be contended again.
            Assert.True(game.RunUntil(() => Shows(game, "GUIDialog", "Stranger of Reef Hawks took your seat."), 100));
            string seats = game.Player.Execute("show GUISociatyBattle");
            Assert.Contains("juesai/Panel/name [SpriteText] text=\"Stranger\"", seats);
            // The seat now belongs to another guild, so it gets an Attack button again.
            Assert.Contains("juesai/Panel/Button/SpriteText [SpriteText] text=\"Attack\"", seats);
            Tap(game, "GUIDialog/Button1OK");

            // Back to the matches: a fighting push redraws a score; the end of the event (status 9)
            // asks for the ranking and the reward.
            world.pushes["UNION_BATTLE_KNOCKOUT_GET_FIGHTING_RES"] = new List<World.Push> {
                Push("UNION_BATTLE_NOTIFY_KNOCKOUT_FIGHTING_RES", new JsonObject { ["againsts"] = new JsonArray { Against(11, 5, "Sea Wolves", 3, 6, "Reef Hawks", 2) } }),
                Push("UNION_BATTLE_NOTIFY_KNOCKOUT_END_RES", new JsonObject { ["status"] = 9, ["againsts"] = new JsonArray() }) };
            // Snapshot of reward requests, so the check at the end expects exactly one more.
            int rewards = Count(game, "UNION_BATTLE_GET_REWARD_RES");
            Tap(game, "GUISociatyBattle/juesai/btnbenlunduijue");
            Assert.True(game.RunUntil(() => Shows(game, "GUISociatyBattle", "lingqujiangli/text [SpriteText] text=\"Notice\""), 100));
            // Sea Wolves' count went from 1 to 3 seats through the pushed score.
            Assert.Contains(Rows + "/count1 [SpriteText] text=\"" + GUIFontColor.NewColor8H + "3 seats\"", game.Player.Execute("show GUISociatyBattle"));
            Assert.Equal(rewards + 1, Count(game, "UNION_BATTLE_GET_REWARD_RES"));
        }
    }

    [Fact]
    public void TheChampionIsNamedAndItsButtonLeadsToThePlayerRankingThenTheGuildRanking()
    {
        World world = UnionWorld(7);
        // The pushed start brings status 8 and match 21; Storm Gulls, with 3 seats against Sea
        // Wolves' 2, is named the winner.
        world.pushes["UNION_BATTLE_KNOCKOUT_GET_FIGHTING_RES"] = new List<World.Push> {
            Push("UNION_BATTLE_NOTIFY_KNOCKOUT_START_RES", new JsonObject { ["status"] = 8, ["nextStatusRemainderSecond"] = 600, ["continueSecond"] = 1800,
                ["againsts"] = new JsonArray { Against(21, 5, "Sea Wolves", 2, 7, "Storm Gulls", 3) } }) };
        // One player row; its reward of 300 silver, 5 feat and 0 honor is shown as "Silverx300
        // Featx5", without the zero honor.
        world.responses["UNION_BATTLE_GET_HISTORY_PLAYER_TOP_RES"] = new JsonObject { ["tops"] = new JsonArray {
            new JsonObject { ["roleName"] = "Mate", ["record"] = 40, ["rewardMoney"] = 300, ["rewardFeat"] = 5, ["rewardHonor"] = 0 } } };
        // The only guild row has top 2, so the list holds an empty row 1 and then Sea Wolves as
        // row 2.
        world.responses["UNION_BATTLE_GET_HISTORY_UNION_TOP_RES"] = new JsonObject { ["tops"] = new JsonArray {
            new JsonObject { ["top"] = 2, ["unionName"] = "Sea Wolves", ["unionDegree"] = 4, ["totalRecord"] = 90 } } };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            UnionJobTests.OpenGuildBattle(game);
            Assert.True(game.RunUntil(() => Shows(game, "GUISociatyBattle", "juesaizhankuang/textWin [SpriteText] text=\"Storm Gulls wins!\""), 100));
            string battle = game.Player.Execute("show GUISociatyBattle");
            Assert.Contains("CustomRoot/TitleBG/SpriteText [SpriteText] text=\"Champion\"", battle);
            Assert.Contains("juesaizhankuang/btnBenfangzhanchang/SpriteText [SpriteText] text=\"Rewards\"", battle);

            Tap(game, "GUISociatyBattle/juesaizhankuang/btnBenfangzhanchang");
            Assert.True(game.RunUntil(() => Shows(game, "GUISociatyBattle", "scrolist/itemPreb(Clone)/jiangli [SpriteText] text=\"Silverx300 Featx5\""), 100));
            battle = game.Player.Execute("show GUISociatyBattle");
            Assert.Contains("itemPreb(Clone)/chengyuan [SpriteText] text=\"Mate\"", battle);
            Assert.Contains("itemPreb(Clone)/zhanji [SpriteText] text=\"40\"", battle);

            // The guild ranking: without a first place, an empty row 1 leads.
            Tap(game, "GUISociatyBattle/lingqujiangli/btnlingqujiangli");
            Assert.True(game.RunUntil(() => Shows(game, "GUISociatyBattle", "itemPreb(Clone)#2/gonghui [SpriteText] text=\"Sea Wolves\""), 100));
            battle = game.Player.Execute("show GUISociatyBattle");
            Assert.Contains("gonghuipaiming/scrolist [UIScrollList] items=2", battle);
            Assert.Contains("gonghuipaiming/scrolist/itemPreb(Clone)/paiming [SpriteText] text=\"1\"", battle);
            Assert.Contains("gonghuipaiming/scrolist/itemPreb(Clone)#2/zhanji [SpriteText] text=\"90\"", battle);
            Tap(game, "GUISociatyBattle/gonghuipaiming/btnFanhui");
            // Going back from the guild ranking asks for the player ranking a second time.
            Assert.True(game.RunUntil(() => Count(game, "UNION_BATTLE_GET_HISTORY_PLAYER_TOP_RES") == 2, 100));
        }
    }

    [Fact]
    public void AHeldSeaTakenIsToldTheQualifiersEndListsTheSeasWinnersAndASeaShowsItsLeader()
    {
        World world = UnionWorld(1);
        // One sea, North Sea, held by the player (1001) for guild 5.
        world.responses["UNION_BATTLE_GET_SEAS_LIST_RES"] = new JsonObject { ["seas"] = new JsonArray {
            new JsonObject { ["seasId"] = 1, ["seasName"] = "North Sea", ["belongsUnionId"] = 5, ["belongsUnionName"] = "Sea Wolves", ["battleLeaderId"] = 1001, ["battleLeaderName"] = "Admiral" } } };
        world.responses["UNION_BATTLE_GET_SEAS__RES"] = new JsonObject { ["errorCode"] = 10000, ["seasName"] = "North Sea", ["battleLeaderName"] = "Stranger", ["battleLeaderDegree"] = 30,
            ["belongsUnionName"] = "Reef Hawks", ["winNumber"] = 4, ["battleLeaderArenaTop"] = 9, ["battleLeaderImage"] = "" };
        // After the seas list, a push gives sea 1 to Stranger of guild 6, which the player is told
        // about.
        world.pushes["UNION_BATTLE_GET_SEAS_LIST_RES"] = new List<World.Push> {
            Push("UNION_BATTLE_NOTIFY_SEAS_CHANGE_RES", new JsonObject { ["seasId"] = 1, ["battleLeaderId"] = 33, ["battleLeaderName"] = "Stranger", ["belongsUnionId"] = 6, ["belongsUnionName"] = "Reef Hawks" }) };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            UnionJobTests.OpenGuildBattle(game);
            Assert.True(game.RunUntil(() => Shows(game, "GUIDialog", "Stranger of Reef Hawks took your seat in North Sea."), 100));
            const string Row = "mingesai/scrolist/container/Radio7(Clone)";
            Assert.Contains(Row + "/leizhu [SpriteText] text=\"Stranger\"", game.Player.Execute("show GUISociatyBattle"));
            Tap(game, "GUIDialog/Button1OK");

            // The row's view button asks for the sea's details, which the dialogSeaInfo panel
            // shows.
            Tap(game, "GUISociatyBattle/" + Row + "/chakan");
            Assert.True(game.RunUntil(() => Shows(game, "GUISociatyBattle", "dialogSeaInfo/leizhu [SpriteText] text=\"Leader: Stranger\""), 100));
            string sea = game.Player.Execute("show GUISociatyBattle");
            Assert.Contains("dialogSeaInfo/dengji [SpriteText] text=\"Level 30\"", sea);
            Assert.Contains("dialogSeaInfo/shengchang [SpriteText] text=\"Wins: 4\"", sea);
            Tap(game, "GUISociatyBattle/dialogSeaInfo/BtnOK");
            Assert.DoesNotContain("dialogSeaInfo/title", game.Player.Execute("show GUISociatyBattle"));

            // The qualifiers' end is pushed: the seas' winners are listed.
            world.pushes["UNION_BATTLE_GET_SEAS_LIST_RES"] = new List<World.Push> {
                Push("UNION_BATTLE_NOTIFY_END_RES", new JsonObject { ["nextStatusRemainderSecond"] = 300, ["continueSecond"] = 600,
                    ["tops"] = new JsonArray { new JsonObject { ["seasName"] = "North Sea", ["unionId"] = 6, ["unionName"] = "Reef Hawks" } } }) };
            world.pushes["UNION_BATTLE_GET_REWARD_RES"] = new List<World.Push> {
                Push("UNION_BATTLE_NOTIFY_START_RES", new JsonObject { ["nextStatusRemainderSecond"] = 900, ["continueSecond"] = 1800 }) };
            // The window, left and opened again from the activity page, asks for the reward and the
            // seas; the start pushed after the reward's answer asks for the seas once more.
            Tap(game, "GUISociatyBattle/FormRoot/UICloseBtn");
            Tap(game, "GUIMainTank/btnActivity");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>() != null, 100));
            UnionJobTests.AwaitPushedButton(game, "UNION_BATTLE_INFO_RES", GUIActivity.BtnType.juntuanzhan);
            Tap(game, "GUIActivity/panelActivity/juntuanzhan");
            // Three seas list requests: the first opening, the reopening, and the one the pushed
            // start makes.
            Assert.True(game.RunUntil(() => Count(game, "UNION_BATTLE_GET_SEAS_LIST_RES") == 3, 100));
            Assert.True(game.RunUntil(() => Shows(game, "GUISociatyBattle", "baqiangmingdan/scrolist/item(Clone)/text [SpriteText] text=\"North Sea          Reef Hawks\""), 100));
            // The end push's 300 seconds are shown as 5 minutes.
            Assert.Contains("CustomRoot/TimeDeadline/SpriteText [SpriteText] text=\"Time left: 5 min", game.Player.Execute("show GUISociatyBattle"));
        }
    }

    // ---- The world boss fight ----

    static JsonObject Role(int id, string name, int harm, int total, int no)
    {
        // Every role has level 12, no image and the same warship model; harm, totalHarm and harmNO
        // vary.
        return new JsonObject { ["roleId"] = id, ["roleName"] = name, ["roleDegree"] = 12, ["roleImage"] = "", ["warshipModelId"] = 1212002001, ["harm"] = harm, ["totalHarm"] = total, ["harmNO"] = no };
    }

    static World BossWorld(int status)
    {
        World world = QuietWorld();
        // clearCDConsumeIngot = 5 is the price the clear-cooldown question quotes.
        world.responses["BOSS_BATTLE_INFO_RES"] = new JsonObject { ["errorCode"] = 10000, ["isOpen"] = true, ["status"] = status, ["nextStatusRemainderSecond"] = 1200, ["continueSecond"] = 1800, ["clearCDConsumeIngot"] = 5 };
        world.responses["BOSS_BATTLE_GET_REWARD_RES"] = new JsonObject { ["errorCode"] = 10001 };
        // The boss has 7500 of 10000 life left; the player, Admiral (1001), is listed second with
        // a total of 400.
        world.responses["BOSS_BATTLE_GET_FIGHTING_RES"] = new JsonObject { ["errorCode"] = 10000, ["bossId"] = 1312001001, ["bossLife"] = 7500, ["bossTotalLife"] = 10000,
            ["roles"] = new JsonArray { Role(21, "Mate", 300, 900, 1), Role(1001, "Admiral", 200, 400, 2) } };
        // A hit of 250 that brings the total to 650, which the hit dialog shows.
        world.responses["BOSS_BATTLE_CONTEND_RES"] = new JsonObject { ["errorCode"] = 10000, ["harm"] = 250, ["totalHarm"] = 650 };
        return world;
    }

    // With the boss being fought (status 1) the boss window enters the boss battle state, which
    // places the boss scene's objects.
    static void OpenFight(GameHarness game)
    {
        // The boss name label appearing marks the fight window as ready.
        UnionJobTests.OpenBoss(game);
        Assert.True(game.RunUntil(() => Shows(game, "GUIBossBattle", "labelBossName [SpriteText] text=\"Sea Serpent appears!\""), 200));
    }

    // An attack hits; the boss answers, the hit is told and its OK starts the cooldown.
    static void AttackAndCoolDown(GameHarness game)
    {
        Tap(game, "GUIBossBattle/btnAttack");
        Assert.True(game.RunUntil(() => Shows(game, "GUIBossBattle", "theDialog/Msg [SpriteText] text=\"You hit Sea Serpent for 250. Total 650\""), 300));
        Tap(game, "GUIBossBattle/theDialog/Button1OK");
        // The cooldown shows 30 right after OK; the tests below count from there.
        Assert.Contains("btnAttack/SpriteText [SpriteText] text=\"Wait 30\"", game.Player.Execute("show GUIBossBattle"));
    }

    [Fact]
    public void TheFightPlacesItsShipsAttacksCoolsDownClearsTheCooldownAndQuits()
    {
        // Status 1 opens straight into the fight.
        using (GameHarness game = new GameHarness(BossWorld(1), tutorialDone: true))
        {
            OpenFight(game);
            Assert.Equal(GameState.GAME_STATE_BOSSBATTLE, Singleton<GameStatusManager>.Instance.MGameState);
            string boss = game.Player.Execute("show GUIBossBattle");
            Assert.Contains("labelMyName [SpriteText] text=\"Admiral\"", boss);
            Assert.Contains("labelMyHunt [SpriteText] text=\"Damage 400\"", boss);
            // The 1200 seconds left read as 20:00 at first, so the prefix "19:5" allows up to
            // about ten seconds to pass before the dump.
            Assert.Contains("labelBattleTime [SpriteText] text=\"Battle ends in 19:5", boss);
            Assert.Contains("btnAttack/SpriteText [SpriteText] text=\"Attack\"", boss);

            // Each fleet's button over the scene shows its admiral: the second is Mate's.
            Tap(game, "UICamera/EZ3DItemParent/_ShipButton(Clone)(Clone)");
            Assert.Contains("labelMyName [SpriteText] text=\"Mate\"", game.Player.Execute("show GUIBossBattle"));
            Tap(game, "UICamera/EZ3DItemParent/_ShipButton(Clone)");
            Assert.Contains("labelMyName [SpriteText] text=\"Admiral\"", game.Player.Execute("show GUIBossBattle"));
            AttackAndCoolDown(game);
            // The countdown ticks from 30 to 29 while the game runs.
            Assert.True(game.RunUntil(() => Shows(game, "GUIBossBattle", "btnAttack/SpriteText [SpriteText] text=\"Wait 29\""), 100));
            // Without the question asked for, a tap in the cooldown clears it at once.
            Tap(game, "GUIBossBattle/btnAttack");
            Assert.True(game.RunUntil(() => Shows(game, "GUIBossBattle", "btnAttack/SpriteText [SpriteText] text=\"Attack\""), 100));
            Assert.True(game.Got("GS", PacketOpcode.BOSS_BATTLE_CLEAR_CD_RES));

            // Closing the battle info sends the quit, returns to the port and removes the boss
            // battle object.
            Tap(game, "GUIBossBattle/btnCloseBattleInfo");
            Assert.True(game.RunUntil(() => Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_PORT, 100));
            Assert.True(game.Got("GS", PacketOpcode.BOSS_BATTLE_QUIT_FIGHTING_RES));
            Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(C_BossBattle)));
        }
    }

    [Fact]
    public void WhileTheToggleKeepsAskingTheCooldownIsClearedOnlyOnOkAndStateOneStopsTheQuestion()
    {
        // Only the question itself writes its choice, and it is asked only where the data folder
        // holds "true": a device whose player chose to be asked.
        string saved = "{\"ShowClearCDTip1001\": {\"Kind\": \"s\", \"Value\": \"true\"}}";
        // configure writes the prefs file before the game starts; the key ends in 1001, the
        // player's role id in this world.
        using (GameHarness game = new GameHarness(BossWorld(1), tutorialDone: true, configure: () => System.IO.File.WriteAllText(PlayerPrefs.FilePath, saved)))
        {
            OpenFight(game);
            AttackAndCoolDown(game);
            Tap(game, "GUIBossBattle/btnAttack");
            string boss = game.Player.Execute("show GUIBossBattle");
            Assert.Contains("theDialog/Title [SpriteText] text=\"Clear cooldown\"", boss);
            Assert.Contains("theDialog/Msg [SpriteText] text=\"Clear the cooldown for 5 ingots?\"", boss);
            Tap(game, "GUIBossBattle/theDialog/Button1Cancel");
            // After Cancel, the game runs for a while and no clear request is sent.
            game.RunUntil(() => false, 20);
            Assert.False(game.Got("GS", PacketOpcode.BOSS_BATTLE_CLEAR_CD_RES));

            // Asked again, the toggle in state "one" (the default) stops the question for later.
            Tap(game, "GUIBossBattle/btnAttack");
            Assert.Contains("theDialog/Toggle1 [UIStateToggleBtn] text=\"\" state=0 (one)", game.Player.Execute("show GUIBossBattle"));
            Tap(game, "GUIBossBattle/theDialog/Button1OK");
            Assert.True(game.RunUntil(() => Shows(game, "GUIBossBattle", "btnAttack/SpriteText [SpriteText] text=\"Attack\""), 100));
            // OK with the toggle in state "one" saves "false", so the next tap below clears the
            // cooldown without asking, as the second clear request shows.
            Assert.Equal("false", PlayerPrefs.GetString("ShowClearCDTip1001"));
            AttackAndCoolDown(game);
            Tap(game, "GUIBossBattle/btnAttack");
            Assert.True(game.RunUntil(() => Count(game, "BOSS_BATTLE_CLEAR_CD_RES") == 2, 100));
        }
    }

    [Fact]
    public void ClearingTheCooldownWithoutEnoughIngotsSaysSoAndTheCooldownGoesOn()
    {
        World world = BossWorld(1);
        // The clear request fails for lack of ingots; the client shows that message and the
        // countdown keeps running.
        world.responses["BOSS_BATTLE_CLEAR_CD_RES"] = new JsonObject { ["errorCode"] = (int)ErrorCodes.BULLION_IS_NOT_ENOUGH };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenFight(game);
            AttackAndCoolDown(game);
            Tap(game, "GUIBossBattle/btnAttack");
            Assert.True(game.RunUntil(() => Shows(game, "GUIBossBattle", "theDialog/Msg [SpriteText] text=\"Not enough ingots.\""), 100));
            Assert.Contains("btnAttack/SpriteText [SpriteText] text=\"Wait ", game.Player.Execute("show GUIBossBattle"));
        }
    }

    [Fact]
    public void AnAttackOnAFledBossEndsTheFightAndItsOkLeavesTheSceneForTheReward()
    {
        World world = BossWorld(1);
        // The attack's answer is the error for a boss that has fled, which turns the hit dialog
        // into the escape dialog.
        world.responses["BOSS_BATTLE_CONTEND_RES"] = new JsonObject { ["errorCode"] = (int)ErrorCodes.ERR_BOSSWAR_DIE };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenFight(game);
            Tap(game, "GUIBossBattle/btnAttack");
            Assert.True(game.RunUntil(() => Shows(game, "GUIBossBattle", "theDialog/Title [SpriteText] text=\"Sea Serpent escaped!\""), 100));
            Assert.Contains("theDialog/Msg [SpriteText] text=\"The boss escaped.\"", game.Player.Execute("show GUIBossBattle"));
            // Its OK leaves the boss scene for the port and asks for the reward, now waiting.
            world.responses["BOSS_BATTLE_GET_REWARD_RES"] = new JsonObject { ["errorCode"] = 10000, ["totalHarm"] = 650, ["rewardMoney"] = 200, ["rewardFeat"] = 3, ["rewardHonor"] = 1, ["rewardItemId"] = -1 };
            Tap(game, "GUIBossBattle/theDialog/Button1OK");
            Assert.True(game.RunUntil(() => Shows(game, "GUIBossBattle", "theDialog/Msg [SpriteText] text=\"Damage 650, silver 200, feat 3, honor 1. \""), 100));
            Assert.Equal(GameState.GAME_STATE_PORT, Singleton<GameStatusManager>.Instance.MGameState);
            Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(C_BossBattle)));
        }
    }

    [Fact]
    public void PushesStartTheFightUpdateItsShipsAndEndItWithTheLastHitsReward()
    {
        // Status 0: the boss window waits until the pushed start turns it to the fight.
        World world = BossWorld(0);
        // Pushes are sent after these requests: the start after the reward request, the fighting
        // update after the fighting request, and the end after the attack.
        world.pushes["BOSS_BATTLE_GET_REWARD_REQ"] = new List<World.Push> {
            Push("BOSS_BATTLE_NOTIFY_START_RES", new JsonObject { ["bossId"] = 1312001001, ["bossTotalLife"] = 10000, ["nextStatusRemainderSecond"] = 1500, ["continueSecond"] = 1800 }) };
        world.pushes["BOSS_BATTLE_GET_FIGHTING_REQ"] = new List<World.Push> {
            Push("BOSS_BATTLE_NOTIFY_FIGHTING_RES", new JsonObject { ["bossId"] = 1312001001, ["bossLife"] = 5000, ["bossTotalLife"] = 10000,
                ["roles"] = new JsonArray { Role(1001, "Admiral", 500, 900, 1), Role(21, "Mate", 300, 900, 2) } }) };
        world.pushes["BOSS_BATTLE_CONTEND_REQ"] = new List<World.Push> {
            Push("BOSS_BATTLE_NOTIFY_END_RES", new JsonObject { ["bossIsKilled"] = true, ["lastKilledBossPlayerName"] = "Admiral", ["rewardLastKillMoney"] = 500 }) };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            UnionJobTests.OpenBoss(game);
            // The start push turns the waiting window to the fight; the fighting push updates the ships.
            Assert.True(game.RunUntil(() => Shows(game, "GUIBossBattle", "labelMyHunt [SpriteText] text=\"Damage 900\""), 300));
            Assert.Equal(GameState.GAME_STATE_BOSSBATTLE, Singleton<GameStatusManager>.Instance.MGameState);
            // The start push's 1500 seconds read as 25:00, so the text begins with a 2.
            Assert.Contains("labelBattleTime [SpriteText] text=\"Battle ends in 2", game.Player.Execute("show GUIBossBattle"));

            Tap(game, "GUIBossBattle/btnAttack");
            Assert.True(game.RunUntil(() => Shows(game, "GUIBossBattle", "theDialog/Msg [SpriteText] text=\"Last hit reward: 500 silver\""), 100));
            Assert.Contains("theDialog/Title [SpriteText] text=\"Sea Serpent defeated!\"", game.Player.Execute("show GUIBossBattle"));
            Tap(game, "GUIBossBattle/theDialog/Button1OK");
            Assert.True(game.RunUntil(() => Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_PORT, 100));
            // Two reward requests: one when the boss window opened, and one after the end dialog's
            // OK.
            Assert.True(game.RunUntil(() => Count(game, "BOSS_BATTLE_GET_REWARD_RES") == 2, 100));
        }
    }
}
