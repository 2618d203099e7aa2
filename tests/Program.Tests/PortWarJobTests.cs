/*
 * xUnit tests that run the game client inside GameHarness against a scripted World. The World
 * holds a response for each request opcode and a list of pushes sent after a given response. Each
 * test builds a World with DefenceWorld or ContestWorld and adjusts it, opens the activity from
 * the port screen through OpenActivity, then taps controls with Player.Execute. It polls the text
 * dumps of windows with RunUntil until the expected line appears. Assertions check the rendered
 * text, the state of the managers on Globals.Instance and which GS packets the fake server
 * received. Several tests end by checking that the GS connection is still up.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static GameHarness;

/// <summary>
/// Port defence (teams against the waves) and the port contest.
/// </summary>
public class PortWarJobTests
{
    /// <summary>
    /// Opens an activity from the port's main screen: enter the port, tap the activity button, and
    /// wait up to 100 RunUntil steps. The wait ends when the activity panel's dump has a line for
    /// the named button, where Line returns "" when no line matches. Only then is the button
    /// tapped, because the panel fills after the first tap and an earlier tap would find nothing.
    /// </summary>
    static void OpenActivity(GameHarness game, string button)
    {
        game.EnterPort();
        game.Player.Execute("tap GUIMainTank/btnActivity");
        Assert.True(game.RunUntil(() => Line(game.Player.Execute("show GUIActivity"), "panelActivity/" + button) != "", 100));
        game.Player.Execute("tap GUIActivity/panelActivity/" + button);
    }

    /// <summary>
    /// Turns the tuples into World.Push entries in the given order. The list is stored under a
    /// response opcode in world.pushes, so its pushes reach the client after that response.
    /// </summary>
    static List<World.Push> Pushes(params (string opcode, JsonObject body)[] list)
    {
        return list.Select(p => new World.Push { opcode = p.opcode, body = p.body }).ToList();
    }

    // ---- Port defence ----

    const int Berlin = 1600000005;

    /// <summary>
    /// Builds one team as the defence responses send it. Every team is at Berlin with fortDegree 3
    /// and attackAddition 15, and only the id, leader name, member count and status vary. The
    /// member count is rendered against the client's capacity, so 1 shows as "1/3".
    /// </summary>
    static JsonObject Team(int id, string leader, int members, int status)
    {
        return new JsonObject { ["teamID"] = id, ["portID"] = Berlin, ["fortDegree"] = 3, ["attackAddition"] = 15,
            ["teamLeaderName"] = leader, ["teamMemberNumber"] = members, ["teamStatus"] = status };
    }

    /// <summary>
    /// Builds one team member at level 12, which the member panel renders as "(LV12)". The tests
    /// give the player's own admiral roleID 1001, and a leave notice carrying that roleID is
    /// treated as the player being put out.
    /// </summary>
    static JsonObject Member(int memberId, int roleId, string name, bool leader)
    {
        return new JsonObject { ["memberID"] = memberId, ["roleID"] = roleId, ["admiralName"] = name, ["admiralAvatar"] = "Avatar1",
            ["admiralDegree"] = 12, ["isTeamLeader"] = leader };
    }

    /// <summary>
    /// Starting World for the defence tests. The event is open, and entering returns inspire 20
    /// with two teams. The port list holds Berlin with flourish 300. Creating a team makes the
    /// player leader of team 13 with one member. Fetching the teams again returns three teams, with
    /// team 13 at two members, matching the leader plus one pushed joiner. Every response uses
    /// errorCode 10000, the code these tests use for success.
    /// </summary>
    static World DefenceWorld()
    {
        World world = GameHarness.ExampleWorld();
        // Clearing the example's pushes means the only pushes in these tests are the ones each
        // test adds itself.
        world.pushes.Clear();
        world.responses["PORT_DEFENSE_ISBEGIN_RES"] = new JsonObject { ["errorCode"] = 10000, ["isOpen"] = true };
        world.responses["PORT_DEFENSE_ENTER_RES"] = new JsonObject { ["errorCode"] = 10000, ["inspire"] = 20,
            ["teams"] = new JsonArray { Team(11, "Rival", 1, 0), Team(12, "Foe", 3, 1) } };
        world.responses["PORT_DEFENSE_GET_PORTS_RES"] = new JsonObject { ["errorCode"] = 10000,
            ["ports"] = new JsonArray { new JsonObject { ["portID"] = Berlin, ["flourish"] = 300 } } };
        world.responses["PORT_DEFENSE_CREATE_TEAM_RES"] = new JsonObject { ["errorCode"] = 10000,
            ["member"] = Member(1, 1001, "Admiral", true), ["team"] = Team(13, "Admiral", 1, 3) };
        world.responses["PORT_DEFENSE_GET_TEAMS_RES"] = new JsonObject { ["errorCode"] = 10000,
            ["teams"] = new JsonArray { Team(11, "Rival", 1, 0), Team(12, "Foe", 3, 1), Team(13, "Admiral", 2, 3) } };
        return world;
    }

    /// <summary>
    /// Path prefix of the first row in the team list. Rows further down use BackGround8Package2 and
    /// BackGround8Package3.
    /// </summary>
    const string Row1 = "CustomRoot/BackGround8Package1/";
    /// <summary>
    /// Path prefix of the member slots in the right panel, where the slots are NumberN with the
    /// name in SpriteTextN.
    /// </summary>
    const string Members = "CustomRoot/RightPanel/MemberGroup/";

    [Fact]
    public void PortDefenceOpensWithItsTeamsAndTheLeaderCreatesATeamAndStartsItsBattle()
    {
        World world = DefenceWorld();
        // A mate joins the new team; the battle's result comes after the start.
        world.pushes["PORT_DEFENSE_CREATE_TEAM_RES"] = Pushes(("PORT_DEFENSE_NOTIFY_MEMBER_STATUS_RES", new JsonObject { ["errorCode"] = 10000,
            ["status"] = (int)PDEFENSE_UPDATE_MSG.PDEFENSE_MEMBER_ADD_TEAM, ["teamMember"] = Member(2, 21, "Mate", false) }));
        // Attaching the result to the battle-start response means the result can only arrive after
        // the client has sent the start request.
        world.pushes["PORT_DEFENSE_BATTLE_TEAM_RES"] = Pushes(("PORT_DEFENSE_NOTIFY_BATTLE_RESULT_RES", new JsonObject { ["errorCode"] = 10000 }));
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            // Taps the baoweizhan button in the activity panel, which opens GUIPortDefense.
            OpenActivity(game, "baoweizhan");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIPortDefense>() != null, 200));
            // The rows come from the enter response, which arrives after the window opens, so the
            // test waits for the first row before reading the dump.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortDefense").Contains(Row1 + "TextGroup/HeaderName [SpriteText] text=\"[#EEDA10FF]Rival\""), 100));
            string shown = game.Player.Execute("show GUIPortDefense");
            Assert.Contains(Row1 + "TextGroup/PortName [SpriteText] text=\"Berlin\"", shown);
            Assert.Contains(Row1 + "TextGroup/PeopleCount [SpriteText] text=\"[#EEDA10FF]1/3\"", shown);
            Assert.Contains(Row1 + "BtnJoin [UIButton] text=\"[#E9E6D8FF]Join\" state=NORMAL", shown);
            // Team 12 has status 1 and is rendered with the red Waiting text in its Info line.
            Assert.Contains("CustomRoot/BackGround8Package2/TextGroup/Info [SpriteText] text=\"[#F26262FF]Waiting\"", shown);
            // The enter response holds only two teams, so the third row has no PortName line.
            Assert.Equal("", Line(shown, "CustomRoot/BackGround8Package3/TextGroup/PortName"));
            // The inspire value of 20 from the enter response is shown as a percentage.
            Assert.Contains("CustomRoot/TextInspire [SpriteText] text=\"[#F26262FF]Inspire+20%\"", shown);
            Assert.Contains("CustomRoot/RightPanel/BtnTeamCreate [UIButton] text=\"[#E9E6D8FF]Create team\"", shown);

            // Creating a team: the ports to choose from, then the chosen one.
            game.Player.Execute("tap GUIPortDefense/CustomRoot/RightPanel/BtnTeamCreate");
            // Create team opens the port chooser, filled from PORT_DEFENSE_GET_PORTS_RES, and the
            // flourish of 300 appears in green.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIPortDefList>() != null, 100));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortDefList").Contains("listItemPreb(Clone)/Flourish [SpriteText] text=\"[#68C829FF]300\""), 100));
            Assert.Contains("listItemPreb(Clone)/Name [SpriteText] text=\"[#FFFFFFFF]Berlin\"", game.Player.Execute("show GUIPortDefList"));
            // Confirming the port sends the create request, and the chooser closes once that is
            // done.
            game.Player.Execute("tap GUIPortDefList/CustomRoot/ButtonOK");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIPortDefList>() == null, 100));
            // The new team (the leader and the mate who joined) and the list fetched again with it.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortDefense").Contains(Members + "SpriteTextCount [SpriteText] text=\"[#EEDA10FF]2/3\""), 100));
            // The third row appears only when the list is fetched again through GET_TEAMS, where
            // team 13 is led by the player.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortDefense").Contains("BackGround8Package3/TextGroup/HeaderName [SpriteText] text=\"[#EEDA10FF]Admiral\""), 100));
            shown = game.Player.Execute("show GUIPortDefense");
            Assert.Contains(Members + "Number1/SpriteText1 [SpriteText] text=\"[#EEDA10FF]Admiral\\n(LV12)\"", shown);
            Assert.Contains(Members + "Number2/SpriteText2 [SpriteText] text=\"[#EEDA10FF]Mate\\n(LV12)\"", shown);
            // Button3 in a member slot is the removal control, and it is shown here because the
            // player leads the team.
            Assert.Contains(Members + "Number2/Button3 [UIButton]", shown);
            Assert.Contains("CustomRoot/RightPanel/BtnTeamCreate [UIButton] text=\"[#E9E6D8FF]Leave team\"", shown);
            // The join button on the row of the player's own team is disabled.
            Assert.Contains("BackGround8Package3/BtnJoin [UIButton] text=\"[#E9E6D8FF]Join\" state=DISABLED", shown);

            // Two of three: the start asks first.
            game.Player.Execute("tap GUIPortDefense/CustomRoot/BtnBattleStart");
            // With two of three members the start asks for confirmation first, and no start
            // request goes out until the dialog is answered.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Your team is not full. Start anyway?"), 60));
            Assert.False(game.Got("GS", PacketOpcode.PORT_DEFENSE_BATTLE_TEAM_RES));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.PORT_DEFENSE_BATTLE_TEAM_RES), 60));
            // The result ends the wait: the radar goes and the team shows again.
            Assert.True(game.RunUntil(() => Globals.Instance.MPortDefenseManager.puBattleData != null, 60));
            // A predicate that is never true makes RunUntil just run five steps and ignore its
            // result, which lets the windows settle before their visibility is checked.
            game.RunUntil(() => false, 5);
            // The radar window still exists after the result, but it is hidden.
            Assert.False(Globals.Instance.MGUIManager.GetGUIWindow<GUIRadarScan>().IsVisible);
            Assert.Contains(Members + "SpriteTextCount [SpriteText] text=\"[#EEDA10FF]2/3\"", game.Player.Execute("show GUIPortDefense"));

            // Closing the window tells the server.
            game.Player.Execute("tap GUIPortDefense/FormRoot/UICloseBtn");
            // Closing the defence window sends the exit request and removes the window, and the
            // connection stays up.
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.PORT_DEFENSE_EXIT_RES), 60));
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUIPortDefense>());
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    /// <summary>
    /// Creates a harness, opens the defence window and waits up to 300 steps for the first team
    /// row. The harness is returned undisposed, so each caller puts it in a using block.
    /// </summary>
    static GameHarness OpenDefence(World world)
    {
        GameHarness game = new GameHarness(world, tutorialDone: true);
        OpenActivity(game, "baoweizhan");
        Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortDefense").Contains(Row1 + "TextGroup/HeaderName [SpriteText] text=\"[#EEDA10FF]Rival\""), 300));
        return game;
    }

    /// <summary>
    /// Counts how many times the fake server received a GS request with this opcode. The entries
    /// have the form "GS " plus the opcode name. This is needed where a request is expected more
    /// than once and a check for presence alone cannot tell how many times it was sent.
    /// </summary>
    static int Count(GameHarness game, PacketOpcode opcode)
    {
        return game.Server.Received.Count(r => r == "GS " + opcode);
    }

    [Fact]
    public void AMemberJoiningAnotherTeamLeavesHisFirstAfterTheQuestionAndHasNoStartButton()
    {
        World world = DefenceWorld();
        // Joining team 11 returns Rival as leader and the player (roleID 1001) as an ordinary
        // member.
        world.responses["PORT_DEFENSE_ENTER_TEAM_RES"] = new JsonObject { ["errorCode"] = 10000,
            ["teamMembers"] = new JsonArray { Member(1, 501, "Rival", true), Member(2, 1001, "Admiral", false) } };
        using (GameHarness game = OpenDefence(world))
        {
            game.Player.Execute("tap GUIPortDefense/" + Row1 + "BtnJoin");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortDefense").Contains(Members + "Number2/SpriteText2 [SpriteText] text=\"[#EEDA10FF]Admiral\\n(LV12)\""), 100));
            string shown = game.Player.Execute("show GUIPortDefense");
            Assert.Contains(Members + "Number1/SpriteText1 [SpriteText] text=\"[#EEDA10FF]Rival\\n(LV12)\"", shown);
            // Not the leader: no start, no removing.
            Assert.Equal("", Line(shown, "CustomRoot/BtnBattleStart"));
            Assert.Equal("", Line(shown, Members + "Number2/Button3"));
            // The first join has sent exactly one enter request.
            Assert.Equal(1, Count(game, PacketOpcode.PORT_DEFENSE_ENTER_TEAM_RES));

            // Already in a team: the join asks, the exit goes first and the wanted team is joined after its answer.
            game.Player.Execute("tap GUIPortDefense/" + Row1 + "BtnJoin");
            // Joining while already in a team asks first, and the exit request is held back until
            // the dialog is confirmed.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Leave the defense?"), 60));
            Assert.False(game.Got("GS", PacketOpcode.PORT_DEFENSE_EXIT_TEAM_RES));
            game.Player.Execute("tap GUIDialog/Button1OK");
            // After confirmation the client sends the exit, waits for its answer and then sends a
            // second enter request, so the count reaches 2.
            Assert.True(game.RunUntil(() => Count(game, PacketOpcode.PORT_DEFENSE_ENTER_TEAM_RES) == 2, 100));
            Assert.True(game.Got("GS", PacketOpcode.PORT_DEFENSE_EXIT_TEAM_RES));
            // The joined team id is 11 again. The wanted team id, which carries the target across
            // the exit, is reset to -1 once the join is done.
            Assert.Equal(11, Globals.Instance.MPortDefenseManager.puJoinTeamID);
            Assert.Equal(-1, Globals.Instance.MPortDefenseManager.puJoinWantedTeamID);
        }
    }

    [Fact]
    public void TheLeaderRemovesAMemberAndIsToldWhenHeIsPutOutHimself()
    {
        World world = DefenceWorld();
        world.responses["PORT_DEFENSE_CREATE_TEAM_RES"]["team"] = Team(13, "Admiral", 1, 3);
        // A mate joins right after the team is created, which gives the leader a second slot to
        // remove.
        world.pushes["PORT_DEFENSE_CREATE_TEAM_RES"] = Pushes(("PORT_DEFENSE_NOTIFY_MEMBER_STATUS_RES", new JsonObject { ["errorCode"] = 10000,
            ["status"] = (int)PDEFENSE_UPDATE_MSG.PDEFENSE_MEMBER_ADD_TEAM, ["teamMember"] = Member(2, 21, "Mate", false) }));
        // The server confirms the removal and tells the team the mate left.
        world.pushes["PORT_DEFENSE_DELETE_MEMBER_RES"] = Pushes(("PORT_DEFENSE_NOTIFY_MEMBER_STATUS_RES", new JsonObject { ["errorCode"] = 10000,
            ["status"] = (int)PDEFENSE_UPDATE_MSG.PDEFENSE_MEMBER_LEAVE_TEAM, ["teamMember"] = Member(2, 21, "Mate", false) }));
        using (GameHarness game = OpenDefence(world))
        {
            game.Player.Execute("tap GUIPortDefense/CustomRoot/RightPanel/BtnTeamCreate");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIPortDefList>() != null, 100));
            game.Player.Execute("tap GUIPortDefList/CustomRoot/ButtonOK");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortDefense").Contains(Members + "SpriteTextCount [SpriteText] text=\"[#EEDA10FF]2/3\""), 100));

            // Tapping Button3 in the second slot asks the server to delete that member. The
            // confirmation tip and the pushed leave notice together bring the team back to 1/3
            // with the slot empty.
            game.Player.Execute("tap GUIPortDefense/" + Members + "Number2/Button3");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIToolTips").Contains("Member removed."), 60));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortDefense").Contains(Members + "SpriteTextCount [SpriteText] text=\"[#EEDA10FF]1/3\""), 60));
            Assert.Equal("", Line(game.Player.Execute("show GUIPortDefense"), Members + "Number2/SpriteText2"));

            // The leader himself put out (the team broken up): back to creating one.
            game.World.pushes["PORT_DEFENSE_BUY_INSPIRE_RES"] = Pushes(("PORT_DEFENSE_NOTIFY_MEMBER_STATUS_RES", new JsonObject { ["errorCode"] = 10000,
                ["status"] = (int)PDEFENSE_UPDATE_MSG.PDEFENSE_MEMBER_LEAVE_TEAM, ["teamMember"] = Member(1, 1001, "Admiral", true) }));
            // Buying inspire serves only as the trigger for the pushed notice that the player
            // himself left. Its response reports a total of 120.
            game.World.responses["PORT_DEFENSE_BUY_INSPIRE_RES"] = new JsonObject { ["errorCode"] = 10000, ["totalInspire"] = 120 };
            // The silver inspire button asks for confirmation before it sends the purchase.
            game.Player.Execute("tap GUIPortDefense/CustomRoot/BtnMoneyWard");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Inspire with silver?"), 60));
            game.Player.Execute("tap GUIDialog/Button1OK");
            // A leave notice carrying the player's own roleID ends his membership. The tip is
            // shown, the right-panel button goes back to Create team and puJoinTeamID becomes -1.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIToolTips").Contains("You left the team."), 60));
            string shown = game.Player.Execute("show GUIPortDefense");
            Assert.Contains("CustomRoot/RightPanel/BtnTeamCreate [UIButton] text=\"[#E9E6D8FF]Create team\"", shown);
            Assert.Equal(-1, Globals.Instance.MPortDefenseManager.puJoinTeamID);
            // The morale shown stops at 100% and the boost buttons are off there.
            Assert.Contains("CustomRoot/TextInspire [SpriteText] text=\"[#F26262FF]Inspire+100%\"", shown);
            Assert.Contains("CustomRoot/BtnMoneyWard [UIButton] text=\"[#E9E6D8FF]Silver inspire\" state=DISABLED", shown);
        }
    }

    [Fact]
    public void PagingPastTheLastTeamKeepsTheListAndAnAbortedBattleShutsTheWindow()
    {
        World world = DefenceWorld();
        // Any further GET_TEAMS request now fails with code 10101, and the test shows that the
        // client answers it with the No more teams tip.
        world.responses["PORT_DEFENSE_GET_TEAMS_RES"] = new JsonObject { ["errorCode"] = 10101 };
        using (GameHarness game = OpenDefence(world))
        {
            // Paging forward asks the server for the next page of teams.
            game.Player.Execute("tap GUIPortDefense/CustomRoot/BtnForward");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIToolTips").Contains("No more teams."), 60));
            Assert.Contains(Row1 + "TextGroup/HeaderName [SpriteText] text=\"[#EEDA10FF]Rival\"", game.Player.Execute("show GUIPortDefense"));
            // The failed page leaves the current list unchanged, with its two teams from the enter
            // response.
            Assert.Equal(2, Globals.Instance.MPortDefenseManager.puListTeams.Count);

            // The team's battle aborted on the server: the event is over for the player.
            game.World.responses["PORT_DEFENSE_BATTLE_TEAM_RES"] = new JsonObject { ["errorCode"] = 10102 };
            // This join returns three members with the player as leader, so the team is full and
            // the start is allowed.
            game.World.responses["PORT_DEFENSE_ENTER_TEAM_RES"] = new JsonObject { ["errorCode"] = 10000,
                ["teamMembers"] = new JsonArray { Member(1, 1001, "Admiral", true), Member(2, 21, "Mate", false), Member(3, 22, "Gunner", false) } };
            game.Player.Execute("tap GUIPortDefense/" + Row1 + "BtnJoin");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortDefense").Contains(Members + "SpriteTextCount [SpriteText] text=\"[#EEDA10FF]3/3\""), 100));
            // A full team starts without the question.
            game.Player.Execute("tap GUIPortDefense/CustomRoot/BtnBattleStart");
            // With a full team the start goes out without a dialog. The error code of 10102 on the
            // battle response gives the Team dismissed tip, closes the window and turns
            // puDefenseOn off, while the connection stays open.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIToolTips").Contains("Team dismissed."), 60));
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUIPortDefense>());
            Assert.False(Globals.Instance.MPortDefenseManager.puDefenseOn);
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    // ---- The port contest ----

    static JsonObject Board(params JsonObject[] publishes)
    {
        // The contest board as the enter response sends it. remainSecond 3725 is 3600 plus 120
        // plus 5, which is 01:02:05. The clock check matches only the prefix "01:02:0" because the
        // clock ticks down while the test waits. The allies list has two roles, shown as "Alliance
        // members: 2", and winTops names Rival with four wins for the streak banner.
        return new JsonObject
        {
            ["seaId"] = Berlin, ["portCampId"] = 2, ["artilleryLevel"] = 4, ["artilleryAttackAdditional"] = 12,
            ["alliesFraction"] = 150, ["axisFraction"] = 90, ["remainSecond"] = 3725,
            ["alliesCampRoles"] = new JsonArray { new JsonObject { ["roleName"] = "Admiral" }, new JsonObject { ["roleName"] = "Mate" } },
            ["axisCampRoles"] = new JsonArray { new JsonObject { ["roleName"] = "Rival" } },
            ["battlePublishes"] = new JsonArray(publishes),
            ["winTops"] = new JsonArray { new JsonObject { ["campId"] = 2, ["roleName"] = "Rival", ["winNumber"] = 4 } },
        };
    }

    static JsonObject Publish(string winner, string loser, int camp, int wins)
    {
        // One battle report. The winner's camp id selects the colour of the names, and winNumber
        // selects the wording: 3 reads as a streak, and 1 as ending one.
        return new JsonObject { ["winRoleName"] = winner, ["failRoleName"] = loser, ["winCampId"] = camp, ["winNumber"] = wins, ["rewardFraction"] = 10, ["isFlat"] = false };
    }

    /// <summary>
    /// Starting World for the contest tests. The contest is open, no ended contest has a reward
    /// waiting, and entering returns inspire 20, orders 40 and a board holding two reports.
    /// </summary>
    static World ContestWorld()
    {
        World world = GameHarness.ExampleWorld();
        world.pushes.Clear();
        world.responses["PORT_CONTEND_ISBEGIN_RES"] = new JsonObject { ["errorCode"] = 10000, ["isOpen"] = true };
        // No contest has ended: no reward waits.
        world.responses["PORT_CONTEND_GET_CONTEND_REWARD_RES"] = new JsonObject { ["errorCode"] = 10001 };
        world.responses["PORT_CONTEND_ENTER_RES"] = new JsonObject { ["errorCode"] = 10000, ["inspire"] = 20, ["command"] = 40,
            ["battleInfo"] = Board(Publish("Rival", "Mate", 2, 3), Publish("Admiral", "Foe", 1, 1)) };
        return world;
    }

    /// <summary>
    /// Path prefix of the title block on the contest board.
    /// </summary>
    const string Title = "CustomRoot/BackGround7PackageM/BackGround8Package1/TextGroup/";

    [Fact]
    public void ThePortContestOpensWithItsBoardAndThePlayerJoinsStopsAndInspires()
    {
        World world = ContestWorld();
        // Buying inspire returns a total of 30 and buying orders returns 100, which is the value
        // at which the order button is disabled.
        world.responses["PORT_CONTEND_BUY_INSPIRE_RES"] = new JsonObject { ["errorCode"] = 10000, ["totalInspire"] = 30 };
        world.responses["PORT_CONTEND_BUY_COMMAND_RES"] = new JsonObject { ["errorCode"] = 10000, ["totalCommand"] = 100 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenActivity(game, "zhengduozhan");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIPortVie>() != null, 200));
            // The board: the port, both sides, the reports (newest below), the streak banner; the clock ticks.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortVie").Contains("CustomRoot/TimeLeft [SpriteText] text=\"[#F26262FF]Time left 01:02:0"), 600));
            string shown = game.Player.Execute("show GUIPortVie");
            Assert.Contains(Title + "PortName [SpriteText] text=\"[#FF9141FF]Port battle: Berlin\"", shown);
            Assert.Contains(Title + "FortInfo [SpriteText] text=\"[#68C829FF]Fort level 4  Attack +12%\"", shown);
            // The camp's name is the word of its id (1, 2), which the word table lacks (see the report).
            Assert.Contains("hero [#789EEDFF]Rival[#FFFFFFFF] has won 4 in a row!\"", Line(shown, Title + "BattleInfo"));
            Assert.Contains("CustomRoot/BackGround7PackageL/TextAlliance [SpriteText] text=\"Alliance members: 2\"", shown);
            Assert.Contains("CustomRoot/BackGround7PackageR/ScrollList/container/Text [SpriteText] text=\"[#789EEDFF]Rival\"", shown);
            // Two reports, with the list scrolled to index 1, the last item.
            Assert.Contains("CustomRoot/BackGround7PackageM/ScrollList [UIScrollList] items=2 scrolledTo=1", shown);
            // Camp 2 names are drawn in #789EEDFF and camp 1 names in #EEDA10FF, here Rival
            // against Mate with a winNumber of 3.
            Assert.Contains("Text [SpriteText] text=\"[#789EEDFF]Rival[#FFFFFFFF] beat [#EEDA10FF]Mate[#FFFFFFFF], 3 wins in a row for ", shown);
            Assert.Contains("Text [SpriteText] text=\"[#EEDA10FF]Admiral[#FFFFFFFF] beat [#789EEDFF]Foe[#FFFFFFFF] and ended the streak for ", shown);
            Assert.Contains("CustomRoot/TextWard [SpriteText] text=\"Inspire: 20\"", shown);
            Assert.Contains("CustomRoot/TextOrder [SpriteText] text=\"Orders: 40\"", shown);

            // Joining: the button turns into the stop; stopping turns it back.
            game.Player.Execute("tap GUIPortVie/CustomRoot/BtnBattleInsert");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortVie").Contains("CustomRoot/BtnBattleInsert [UIButton] text=\"[#E9E6D8FF]Stop\""), 100));
            Assert.Contains("CustomRoot/TextBattleInfo [SpriteText] text=\"Tap to stop fighting.\"", game.Player.Execute("show GUIPortVie"));
            Assert.True(game.Got("GS", PacketOpcode.PORT_CONTEND_START_BATTLE_RES));
            game.Player.Execute("tap GUIPortVie/CustomRoot/BtnBattleInsert");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortVie").Contains("CustomRoot/BtnBattleInsert [UIButton] text=\"[#E9E6D8FF]Join battle\""), 100));
            Assert.True(game.Got("GS", PacketOpcode.PORT_CONTEND_STOP_BATTLE_RES));

            // Inspiring with silver asks first; the total comes back.
            game.Player.Execute("tap GUIPortVie/CustomRoot/BtnMoneyWard");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>() != null, 60));
            Assert.False(game.Got("GS", PacketOpcode.PORT_CONTEND_BUY_INSPIRE_RES));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortVie").Contains("CustomRoot/TextWard [SpriteText] text=\"Inspire: 30\""), 100));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIToolTips").Contains("Inspire succeeded."), 60));

            // Orders up to 100: the order button goes off.
            game.Player.Execute("tap GUIPortVie/CustomRoot/BtnBattleOrder");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Give orders to your camp?"), 60));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortVie").Contains("CustomRoot/TextOrder [SpriteText] text=\"Orders: 100\""), 100));
            Assert.Contains("CustomRoot/BtnBattleOrder [UIButton] text=\"[#E9E6D8FF]Give orders\" state=DISABLED", game.Player.Execute("show GUIPortVie"));

            // Closing leaves the contest on the server.
            game.Player.Execute("tap GUIPortVie/FormRoot/UICloseBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.PORT_CONTEND_EXIT_RES), 60));
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUIPortVie>());
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    static JsonObject Reward(string name, int serial, bool self)
    {
        // Builds one entry of the top list. The score is 200 minus ten times the rank, so rank 1
        // gives 190 and rank 9 gives 110.
        return new JsonObject { ["roleName"] = name, ["topSerial"] = serial, ["isSelf"] = self, ["totalFraction"] = 200 - serial * 10,
            ["rewardFeat"] = 30, ["rewardContribution"] = 20, ["rewardHonor"] = 10 };
    }

    static JsonObject ContestResult()
    {
        // The result of an ended contest. The allies have 480 against the axis's 310 and camp 1
        // beat camp 2. With changeCampStatus 1 the scroll text says that Alliance took Berlin. The
        // top list has four entries, and the fourth has rank 9.
        return new JsonObject { ["errorCode"] = 10000, ["seaId"] = Berlin, ["alliesTotalFraction"] = 480, ["axisTotalFraction"] = 310,
            ["winCampId"] = 1, ["failCampId"] = 2, ["changeCampStatus"] = 1,
            ["rewardTop"] = new JsonArray { Reward("Admiral", 1, true), Reward("Rival", 2, false), Reward("Mate", 3, false), Reward("Foe", 9, false) } };
    }

    /// <summary>
    /// Path prefix of the first line of the result's top list.
    /// </summary>
    const string EndRow1 = "CustomRoot/BackGround8Package1/TextGroup/";

    [Fact]
    public void TheContestsEndClosesTheBoardShowsTheResultAndTheRewardIsClaimed()
    {
        World world = ContestWorld();
        // The contest ends while the player looks at the board: the server pushes the end, the client asks for the result.
        world.pushes["PORT_CONTEND_STOP_BATTLE_RES"] = Pushes(("PORT_CONTEND_CONTEND_REWARD_NOTIFY_RES", new JsonObject { ["errorCode"] = 10000 }));
        // Claiming the reward returns feat 30, contribution 20, ingots 5 and honor 10, which all
        // appear in the claimed message.
        world.responses["PORT_CONTEND_RECEIVE_REWARD_RES"] = new JsonObject { ["errorCode"] = 10000, ["rewardFeat"] = 30, ["rewardContribution"] = 20, ["rewardIngot"] = 5, ["rewardHonor"] = 10 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenActivity(game, "zhengduozhan");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIPortVie>() != null, 200));
            // The result is set only after the board opens, so the check made while opening still
            // finds no reward waiting and the board is shown normally.
            game.World.responses["PORT_CONTEND_GET_CONTEND_REWARD_RES"] = ContestResult();
            game.Player.Execute("tap GUIPortVie/CustomRoot/BtnBattleInsert");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortVie").Contains("text=\"[#E9E6D8FF]Stop\""), 100));
            // Stopping the battle brings the response with the pushed end notice, which makes the
            // client ask for the result.
            game.Player.Execute("tap GUIPortVie/CustomRoot/BtnBattleInsert");

            // The result window replaces the board, and isPortVieOn turns off.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIPortVieEnd>() != null, 200));
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUIPortVie>());
            Assert.False(Globals.Instance.MPortVieManager.isPortVieOn);
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortVieEnd").Contains("CustomRoot/TextAlliancValue [SpriteText] text=\"480\""), 60));
            string shown = game.Player.Execute("show GUIPortVieEnd");
            Assert.Contains("CustomRoot/TextTitle [SpriteText] text=\"[#FF9141FF]Port battle: Berlin\"", shown);
            Assert.Contains("CustomRoot/TextAxisValue [SpriteText] text=\"310\"", shown);
            Assert.Contains(EndRow1 + "TextName [SpriteText] text=\"Admiral\"", shown);
            // The player's rank is 1, so the score is 200 minus 10, which gives 190.
            Assert.Contains(EndRow1 + "TextJiFen [SpriteText] text=\"190\"", shown);
            Assert.Contains("CustomRoot/BackGround8Package3/TextGroup/TextName [SpriteText] text=\"Mate\"", shown);
            // The fourth line of the top list goes below the three.
            Assert.Contains("CustomRoot/PackedBlack_BG/TextGroup/TextIndex [SpriteText] text=\"9\"", shown);
            Assert.Contains("Alliance took Berlin from Axis. Berlin now belongs to Alliance.", Line(shown, "CustomRoot/TextScroll"));

            // Claiming shows the rewards, disables the claim button and clears sIsPortVieRewardOn.
            game.Player.Execute("tap GUIPortVieEnd/CustomRoot/BtnGet");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortVieEnd").Contains("CustomRoot/BackGround21/Text [SpriteText] text=\"You got feat 30, contribution 20, ingots 5, honor 10.\""), 100));
            Assert.Contains("CustomRoot/BtnGet [UIButton] text=\"[#E9E6D8FF]Claim reward\" state=DISABLED", game.Player.Execute("show GUIPortVieEnd"));
            Assert.False(Globals.Instance.MPortVieManager.sIsPortVieRewardOn);
            // The result board closes by itself a moment later.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIPortVieEnd>() == null, 600));
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    [Fact]
    public void AResultWaitingAtLoginOpensInsteadOfTheBoardAndAFailedInspireSaysSo()
    {
        World world = ContestWorld();
        // The contest is closed and a result is waiting, so opening the activity shows the result
        // window and never sends an enter request.
        world.responses["PORT_CONTEND_ISBEGIN_RES"] = new JsonObject { ["errorCode"] = 10000, ["isOpen"] = false };
        world.responses["PORT_CONTEND_GET_CONTEND_REWARD_RES"] = ContestResult();
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenActivity(game, "zhengduozhan");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIPortVieEnd>() != null, 200));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortVieEnd").Contains("CustomRoot/TextAlliancValue [SpriteText] text=\"480\""), 60));
            Assert.False(game.Got("GS", PacketOpcode.PORT_CONTEND_ENTER_RES));
        }

        // A second harness is started with a new World after the first one has been disposed at
        // the end of its using block.
        world = ContestWorld();
        // The inspire purchase fails with a non-success code. The client shows Inspire failed and
        // keeps the shown value at 20.
        world.responses["PORT_CONTEND_BUY_INSPIRE_RES"] = new JsonObject { ["errorCode"] = 10001 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenActivity(game, "zhengduozhan");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortVie").Contains("CustomRoot/TextWard [SpriteText] text=\"Inspire: 20\""), 200));
            game.Player.Execute("tap GUIPortVie/CustomRoot/BtnMoneyWard");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>() != null, 60));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIToolTips").Contains("Inspire failed."), 100));
            Assert.Contains("CustomRoot/TextWard [SpriteText] text=\"Inspire: 20\"", game.Player.Execute("show GUIPortVie"));
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    [Fact]
    public void AFightLostInTheContestIsReportedAndJoiningWaitsOutTheCooldown()
    {
        World world = ContestWorld();
        // Joining: the server fights the player's duel (a battle played back in the battle state)
        // and reports it lost.
        JsonObject fight = BattleJobTests.ArenaBattle();
        fight["battleType"] = (int)BattleType.PORT_VIE_BATTLE;
        // Both pushes follow the join response in this order: first the lost-fight report with
        // battleResult -1 and its rewards, then the battle to play back.
        world.pushes["PORT_CONTEND_START_BATTLE_RES"] = Pushes(
            ("PORT_CONTEND_BATTLE_NOTIFY_RES", new JsonObject { ["errorCode"] = 10000, ["battleResult"] = new JsonObject {
                ["battleResult"] = -1, ["opponentCampId"] = 2, ["opponentRoleName"] = "Rival",
                ["rewardHonor"] = 1, ["rewardContribution"] = 2, ["rewardFeat"] = 3, ["rewardFraction"] = 4 } }),
            ("C2GS_ENTER_BATTLE_REQ", fight));
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenActivity(game, "zhengduozhan");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortVie").Contains("CustomRoot/TextWard [SpriteText] text=\"Inspire: 20\""), 200));
            game.Player.Execute("tap GUIPortVie/CustomRoot/BtnBattleInsert");
            // Joining switches the game into the battle state, and the board stays open but
            // hidden.
            Assert.True(game.RunUntil(() => Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_BATTLE, 300));
            Assert.False(Globals.Instance.MGUIManager.GetGUIWindow<GUIPortVie>().IsVisible);
            GameStatus_Battle battle = Singleton<GameStatusManager>.Instance.MBattleStatus;
            // The battle plays out until its logic state reaches END, which can take up to 1200
            // steps, and then the leave button appears.
            Assert.True(game.RunUntil(() => battle.GetLogicState() == BattleStatus.EBattleState.END, 1200));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIBattle").Contains("LeaveBtn [UIButton]"), 300));
            game.Player.Execute("tap GUIBattle/LeaveBtn");

            // Back on the board: the fight in the player's own list, and a ten-second wait to join again.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIPortVie>().IsVisible, 600));
            string shown = game.Player.Execute("show GUIPortVie");
            // The player's own report list holds the one lost fight. Its rewards of honor 1,
            // contribution 2, feat 3 and fraction 4 are rendered with fraction shown as score.
            Assert.Contains("BackGround8Package3/ScrollList [UIScrollList] items=1", shown);
            Assert.Contains("textPreb(Clone) [SpriteText] text=\"[#FFFFFFFF]You lost to [#789EEDFF][Rival][#FFFFFFFF].\\nHonor +1, contribution +2, feat +3, score +4\"", shown);
            // Right after the loss the join button is disabled for a ten-second wait. The hint
            // counts down, and isVieFailCD stays true during the wait.
            Assert.EndsWith("state=DISABLED", Line(shown, "CustomRoot/BtnBattleInsert"));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortVie").Contains("CustomRoot/TextBattleInfo [SpriteText] text=\"Join in 9 s\""), 600));
            Assert.True(Globals.Instance.MPortVieManager.isVieFailCD);
            // Once the wait is out, joining is open again.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIPortVie").Contains("CustomRoot/BtnBattleInsert [UIButton] text=\"[#E9E6D8FF]Join battle\" state=NORMAL"), 3000));
            Assert.False(Globals.Instance.MPortVieManager.isVieFailCD);
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }
}
