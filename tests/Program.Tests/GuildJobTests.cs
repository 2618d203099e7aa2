/*
 * Drives the guild screens and the server statistics page through GameHarness, using canned server
 * answers. Each test builds a World whose responses map a request name to a JSON answer, then
 * starts a harness with the tutorial done and opens the social menu. It then drives the UI with
 * text commands ("tap", "type", "show") and checks widget text from "show" output, plus which
 * requests the fake server received via Got and Server.Received. The static helpers build guild
 * and member JSON and answer sets for a leader, a plain member and a player with no guild. Some
 * tests swap entries in responses mid-run, so only requests sent after the swap get the new
 * answer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// The guild, the guild battle, the world boss, the convoy, the server ranking.
/// </summary>
public class GuildJobTests
{

    /// <summary>
    /// Builds one guild object with a fixed level 2, 300 of 1200 EXP and room for 30 members; only
    /// the id, name, leader, member count and bulletin vary. For example, members 3 later shows as
    /// "Members: 3/30", and 300/1200 gives the progress value 0.25.
    /// </summary>
    static JsonObject Guild(int id, string name, int leaderId, string leader, int members, string bulletin)
    {
        return new JsonObject
        {
            ["factionId"] = id, ["factionCurrentNumber"] = members,
            ["factionBase"] = new JsonObject { ["factionName"] = name, ["factionRoleId"] = leaderId, ["factionRoleName"] = leader },
            ["factionDegree"] = new JsonObject { ["factionDegree"] = 2, ["factionExp"] = 300, ["nextLevelExp"] = 1200, ["factionMaxNumber"] = 30 },
            ["factionBulletin"] = new JsonObject { ["factionBulletin"] = bulletin },
        };
    }

    /// <summary>
    /// Starts from the example world with its pushes emptied, and makes the member info answer
    /// place role 1001 "Admiral" in guild 5 "Sea Wolves" as its leader.
    /// </summary>
    static World GuildWorld()
    {
        World world = GameHarness.ExampleWorld();
        world.pushes.Clear();
        world.responses["FACTION_MEMBER_INFO_REQ"] = new JsonObject { ["errorCode"] = 10000, ["factionMember"] = new JsonObject {
            ["roleId"] = 1001, ["roleName"] = "Admiral", ["roleDegree"] = 12, ["factionContribution"] = 55, ["lastLoginTime"] = 0,
            ["faction"] = Guild(5, "Sea Wolves", 1001, "Admiral", 3, "Meet at dawn") } };
        return world;
    }

    /// <summary>
    /// Enters port and idles 60 steps, because a condition that is always false makes RunUntil
    /// simply run out its count. It then taps the hidden social button and asserts that the named
    /// group button answers "tapped ..." with its own path, which proves the tap reached it.
    /// </summary>
    static void OpenShejiao(GameHarness game, string button)
    {
        game.EnterPort();
        game.RunUntil(() => false, 60);
        game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/shejiao/ButtonInvisible");
        Assert.Equal("tapped GUIMainTank/TankRightBottom/BG/shejiao/group/" + button, game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/shejiao/group/" + button));
    }

    /// <summary>
    /// Builds one member row; every member gets the same fixed lastLoginTime, so only id, name,
    /// level and contribution tell rows apart.
    /// </summary>
    static JsonObject Member(int id, string name, int level, int contribution)
    {
        return new JsonObject { ["roleId"] = id, ["roleName"] = name, ["roleDegree"] = level, ["factionContribution"] = contribution, ["lastLoginTime"] = 1700000000000L };
    }

    /// <summary>
    /// Extends GuildWorld with the answers the guild info window asks for. There are two members
    /// with the leader first, one applicant, a donation grade 1 costing 1000 silver, a grade 2
    /// cannon cast result and one contribution log entry from "Mate".
    /// </summary>
    static World LeaderWorld()
    {
        World world = GuildWorld();
        world.responses["FACTION_GET_ALL_MEMBER_REQ"] = new JsonObject { ["errorCode"] = 10000, ["factionMember"] = new JsonArray { Member(1001, "Admiral", 12, 55), Member(21, "Mate", 9, 20) } };
        world.responses["FACTION_GET_ALL_APPLY_REQ"] = new JsonObject { ["errorCode"] = 10000, ["factionMember"] = new JsonArray { Member(33, "Stranger", 5, 0) } };
        world.responses["FACTION_DONATE_DAILY_INFO_REQ"] = new JsonObject { ["errorCode"] = 10000, ["donateDegree"] = 1, ["donateMoney"] = 1000, ["donateIngot"] = 0,
            ["receiveMoney"] = 0, ["receiveFeat"] = 5, ["receiveFactionContribution"] = 10, ["receiveFactionExp"] = 20 };
        world.responses["FACTION_CASTING_GUNS_RESULT_REQ"] = new JsonObject { ["errorCode"] = 10000, ["resultDegree"] = 2, ["receiveMoney"] = 500, ["receiveFactionContribution"] = 8, ["receiveFactionExp"] = 30 };
        world.responses["FACTION_VIEW_CONTRIBUTION_LOGS_REQ"] = new JsonObject { ["errorCode"] = 10000, ["factionContribution"] = new JsonArray {
            new JsonObject { ["roleId"] = 21, ["admiralName"] = "Mate", ["createTime"] = 1700000000000L, ["receiveFeat"] = 5, ["receiveFactionContribution"] = 10, ["receiveFactionExp"] = 20 } } };
        return world;
    }

    /// <summary>
    /// Paths of the first member row, the second member row and the first applicant row; a "#2"
    /// after a clone name marks the second row built from the same prefab.
    /// </summary>
    const string MemberRow = "_mListGroupMember/_mMemberItemContainer(Clone)/_mMemberItem(Clone)";
    const string SecondMemberRow = "_mListGroupMember/_mMemberItemContainer(Clone)#2/_mMemberItem(Clone)";
    const string ApplyRow = "_mListApplyingMember/_mApplyingItemContainer(Clone)/_mApplyingItem(Clone)";

    /// <summary>
    /// The leader path: the info screen fills in, a donation is made, the member list is checked
    /// and an applicant is approved.
    /// </summary>
    [Fact]
    public void TheLeaderSeesHisGuildDonatesAndApprovesAnApplicant()
    {
        World world = LeaderWorld();
        // The donation answer carries grade 2, which the panel shows after the donation.
        world.responses["FACTION_DONATE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["donateDegree"] = 2 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenShejiao(game, "Btn_gonghui");
            // Waits up to 300 steps for "Needs Silverx1000", which comes from donateMoney 1000 in
            // the daily donation answer.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIArmyGroupInfo").Contains("_mDonateTab/GroupNeedTitleTxt [SpriteText] text=\"Needs Silverx1000\""), 300));
            string info = game.Player.Execute("show GUIArmyGroupInfo");
            Assert.Contains("_mActivityTxtGroupName [SpriteText] text=\"Sea Wolves\"", info);
            Assert.Contains("_mTxtMemberGroupMemberCount [SpriteText] text=\"Members: 3/30\"", info);
            Assert.Contains("_mManagerTxtMemberGroupExperience [SpriteText] text=\"Group EXP 300/1200\"", info);
            Assert.Contains("_mActivityLevelProgress [UIProgressBar] value=0.25", info);
            Assert.Contains("_mDonateTab/GroupMaterialTitleTxt [SpriteText] text=\"Donation grade 1\"", info);
            // The gain line is built from receiveFactionExp 20, receiveFeat 5,
            // receiveFactionContribution 10 and receiveMoney 0, with a line break before the
            // silver.
            Assert.Contains("_mDonateTab/GroupAddTitleTxt [SpriteText] text=\"Gain: Group EXPx20, Featx5,Group contributionx10,\\nSilverx0\"", info);
            // The bulletin pops up on the first visit of the day; the last cast's reward shows too.
            Assert.Contains("_mGroupNotice [SpriteText] text=\"Meet at dawn\"", game.Player.Execute("show GUIArmyGroupNotice"));
            // The cast reward text takes resultDegree 2, receiveFactionExp 30,
            // receiveFactionContribution 8 and receiveMoney 500 from the cast result answer.
            Assert.Contains("_mRewardText [SpriteText] text=\"Cannon Grade 2 cannon cast! Group EXPx30, Group contributionx8, Silverx500\"", game.Player.Execute("show GUIArmyGroupCastCannonReward"));
            game.Player.Execute("tap GUIArmyGroupNotice/_mBtnOk");
            game.Player.Execute("tap GUIArmyGroupCastCannonReward/_mBtnOk");

            // The first donation grade goes without a question; the panel moves to the next grade.
            game.Player.Execute("tap GUIArmyGroupInfo/_mBtnActivity");
            game.Player.Execute("tap GUIArmyGroupInfo/_mBtnDonate");
            // Grade 2 comes from the FACTION_DONATE_REQ answer set at the start of the test, not
            // from the daily info answer.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIArmyGroupInfo").Contains("_mDonateTab/GroupMaterialTitleTxt [SpriteText] text=\"Donation grade 2\"")));
            Assert.True(game.Got("GS", PacketOpcode.FACTION_DONATE_REQ));
            // The log list fills from the one contribution log entry, so exactly one item is
            // expected.
            Assert.True(game.RunUntil(() => Items(game.Player.Execute("show GUIArmyGroupInfo"), "_mListGroupLog ") == "items=1"));
            Assert.Contains("LogItemTxt [SpriteText] text=\"", game.Player.Execute("show GUIArmyGroupInfo"));
            // The log line names the donor and lists Feat, contribution and EXP from that entry;
            // the time text before the name is not checked.
            Assert.Contains(" Mate donated: Featx5,Group contributionx10 Group EXPx20\"", game.Player.Execute("show GUIArmyGroupInfo"));

            // The members, the leader first.
            game.Player.Execute("tap GUIArmyGroupInfo/_mBtnMember");
            // Two rows come from the member answer; Admiral is row one and carries the owner
            // sprite, and Mate with level 9 is row two.
            Assert.True(game.RunUntil(() => Items(game.Player.Execute("show GUIArmyGroupInfo"), "_mListGroupMember ") == "items=2"));
            info = game.Player.Execute("show GUIArmyGroupInfo");
            Assert.Contains(SecondMemberRow + "/MemberListNameTxt [SpriteText] text=\"Mate\"", info);
            Assert.Contains(SecondMemberRow + "/MemberListLevelTxt [SpriteText] text=\"Lv.9\"", info);
            Assert.Contains(MemberRow + "/_mGroupOwnerPackedSprite(Clone)", info);
            // The leader's quit button takes no touch.
            game.Player.Execute("tap GUIArmyGroupInfo/_mBtnQuitGroup");
            // Idles 10 steps so a dialog would have time to open before its absence is asserted.
            game.RunUntil(() => false, 10);
            Assert.DoesNotContain("Leave Sea Wolves?", game.Player.Execute("show GUIDialog"));
            // Expelling asks first, naming the member of the row.
            game.Player.Execute("tap GUIArmyGroupInfo/" + MemberRow + "/ExpelBtn");
            // The first row is the leader's own row, so the question names "Admiral"; Cancel
            // closes it without a request being checked.
            Assert.Contains("Expel Admiral?", game.Player.Execute("show GUIDialog"));
            game.Player.Execute("tap GUIDialog/Button1Cancel");

            // The leader's manager tab lists the applicant, his name padded; agreeing asks the server.
            game.Player.Execute("tap GUIArmyGroupInfo/_mBtnManager");
            // The applicant's name is padded with spaces before "Lv.5", so the match needs the
            // exact spacing.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIArmyGroupInfo").Contains(ApplyRow + "/ApplyingListNameTxt [SpriteText] text=\"Stranger         Lv.5\"")));
            // Counts the apply list requests so far; agreeing must trigger exactly one more, which
            // the next wait checks.
            int applies = game.Server.Received.Count(r => r == "GS FACTION_GET_ALL_APPLY_REQ");
            game.Player.Execute("tap GUIArmyGroupInfo/" + ApplyRow + "/AgreeBtn");
            Assert.True(game.RunUntil(() => game.Server.Received.Count(r => r == "GS FACTION_GET_ALL_APPLY_REQ") == applies + 1));
            Assert.True(game.Got("GS", PacketOpcode.FACTION_IS_APPROVE_REQ));
        }
    }

    // Rows of one name are told apart by their number: the third member is asked about as the
    // new leader, the second is expelled.
    [Fact]
    public void TheLeaderAsksToHandTheGuildToTheThirdMemberAndExpelsTheSecond()
    {
        World world = LeaderWorld();
        // Appends a third member, Bosun with id 22, to the member array of LeaderWorld's answer
        // before the harness starts.
        world.responses["FACTION_GET_ALL_MEMBER_REQ"]["factionMember"].AsArray().Add(Member(22, "Bosun", 7, 5));
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenShejiao(game, "Btn_gonghui");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIArmyGroupInfo").Contains("Needs Silverx1000"), 300));
            game.Player.Execute("tap GUIArmyGroupInfo/_mBtnMember");
            Assert.True(game.RunUntil(() => Items(game.Player.Execute("show GUIArmyGroupInfo"), "_mListGroupMember ") == "items=3"));
            // "#3" picks the third row, Bosun's, by its clone number.
            game.Player.Execute("tap GUIArmyGroupInfo/_mListGroupMember/_mMemberItemContainer(Clone)#3/_mMemberItem(Clone)/TransferOwnerBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Make Bosun the leader?"), 30));
            // The id stored for the transfer is Bosun's roleId 22, taken from the tapped row.
            Assert.Equal(22, Globals.Instance.MGameDataManager.GetTransferId());
            game.Player.Execute("tap GUIDialog/Button1Cancel");
            // After Cancel, idles 10 steps so the dialog is gone before the next tap.
            game.RunUntil(() => false, 10);

            game.Player.Execute("tap GUIArmyGroupInfo/" + SecondMemberRow + "/ExpelBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Expel Mate?"), 30));
            // The expel id is 21, Mate's roleId from the second row; this shows the stored id
            // follows the tapped row.
            Assert.Equal(21, Globals.Instance.MGameDataManager.GetExpelId());
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.FACTION_EXPEL_MEMBER_REQ)));
            // Only the expel was confirmed, so no transfer request may have gone out.
            Assert.False(game.Got("GS", PacketOpcode.FACTION_TRANSFER_PRESIDENT_REQ));
        }
    }

    /// <summary>
    /// A member who is not the leader cannot use the manager tab, and quitting asks first before
    /// the no-guild list opens.
    /// </summary>
    [Fact]
    public void AMemberCannotOpenTheManagerTabAndQuitsAfterTheQuestion()
    {
        World world = LeaderWorld();
        // Makes role 21 the guild leader, so the player, 1001, is a plain member.
        world.responses["FACTION_MEMBER_INFO_REQ"]["factionMember"]["faction"]["factionBase"]["factionRoleId"] = 21;
        world.responses["FACTION_MEMBER_INFO_REQ"]["factionMember"]["faction"]["factionBase"]["factionRoleName"] = "Mate";
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenShejiao(game, "Btn_gonghui");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIArmyGroupInfo").Contains("Needs Silverx1000"), 300));
            game.Player.Execute("tap GUIArmyGroupInfo/_mBtnManager");
            game.RunUntil(() => false, 20);
            // The total stays at one apply list request, so tapping the manager tab sent none.
            Assert.Equal(1, game.Server.Received.Count(r => r == "GS FACTION_GET_ALL_APPLY_REQ"));

            game.Player.Execute("tap GUIArmyGroupInfo/_mBtnMember");
            game.Player.Execute("tap GUIArmyGroupInfo/_mBtnQuitGroup");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Leave Sea Wolves?"), 60));
            // The question is showing, but no quit request may be sent before it is confirmed.
            Assert.False(game.Got("GS", PacketOpcode.FACTION_QUIT_REQ));
            // After leaving, the guild is asked again: the answer now says no guild, and the list opens.
            world.responses["FACTION_MEMBER_INFO_REQ"] = new JsonObject { ["errorCode"] = 69002 };
            game.Player.Execute("tap GUIDialog/Button1OK");
            // After OK, the refreshed member info answer makes the guild list window open; the
            // info window must be closed by then.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroup>() != null));
            Assert.True(game.Got("GS", PacketOpcode.FACTION_QUIT_REQ));
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupInfo>());
        }
    }

    /// <summary>
    /// A player with no guild: member info answers with the same code the quit test uses for no
    /// guild, and the guild list holds two guilds, Sea Wolves with 3 members and Reef Hawks with 8.
    /// </summary>
    static World NoGuildWorld()
    {
        World world = GameHarness.ExampleWorld();
        world.pushes.Clear();
        world.responses["FACTION_MEMBER_INFO_REQ"] = new JsonObject { ["errorCode"] = 69002 };
        world.responses["FACTION_GET_ALL_FACTION_REQ"] = new JsonObject {
            ["faction"] = new JsonArray { Guild(5, "Sea Wolves", 21, "Mate", 3, "Meet at dawn"), Guild(6, "Reef Hawks", 33, "Stranger", 8, "") },
            ["factionId"] = new JsonArray() };
        return world;
    }

    /// <summary>
    /// Path of the first row of the guild list.
    /// </summary>
    const string GroupRow = "_mListGroupItemData/_mGroupListItemUIContainer(Clone)/_mGroupListItem(Clone)";

    [Fact]
    public void WithoutAGuildTheListShowsItsNoticeAndAJoinIsMarkedApplying()
    {
        using (GameHarness game = new GameHarness(NoGuildWorld(), tutorialDone: true))
        {
            OpenShejiao(game, "Btn_gonghui");
            // Waits up to 300 steps until the list holds both guilds from NoGuildWorld.
            Assert.True(game.RunUntil(() => Items(game.Player.Execute("show GUIArmyGroup"), "_mListGroupItemData ") == "items=2", 300));
            string list = game.Player.Execute("show GUIArmyGroup");
            // The header relies on exact spaces and a tab to line up the columns.
            Assert.Contains("_mTxtGroupListTitle [SpriteText] text=\"Group     Level  Members\t  Leader\"", list);
            Assert.Contains(GroupRow + "/NameText [SpriteText] text=\"Sea Wolves\"", list);
            Assert.Contains(GroupRow + "/CountText [SpriteText] text=\"3/30\"", list);
            Assert.Contains(GroupRow + "/OwnerText [SpriteText] text=\"Mate\"", list);

            game.Player.Execute("tap GUIArmyGroup/" + GroupRow + "/CheckGroupBtn");
            // Checking a guild opens its notice window, titled with the guild name.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIArmyGroupNotice").Contains("_mGroupNoticeTitle [SpriteText] text=\"Sea Wolves notice\"")));

            game.Player.Execute("tap GUIArmyGroup/" + GroupRow + "/JoinGroupBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.FACTION_APPLY_ADD_REQ)));
            game.RunUntil(() => false, 20);
            // Idles 20 steps after the apply request, then reads the window's add item field to
            // check that it is marked as applying.
            Assert.True(Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroup>()._mAddItem._mIsApplying);

            // A search that finds nothing says so.
            game.World.responses["FACTION_GET_ALL_FACTION_REQ"] = new JsonObject { ["faction"] = new JsonArray(), ["factionId"] = new JsonArray() };
            game.Player.Execute("type GUIArmyGroup/_mTxtSearchGroupName Nobody");
            game.Player.Execute("tap GUIArmyGroup/_mBtnSearchGroup");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("No group found.")));
            // The empty answer also empties the list, so Items finds zero items.
            Assert.Equal("items=0", Items(game.Player.Execute("show GUIArmyGroup"), "_mListGroupItemData "));
        }
    }

    /// <summary>
    /// Two harnesses: the example admiral is refused on the client, then a level 30 admiral reaches
    /// the server.
    /// </summary>
    [Fact]
    public void CreatingAGuildNeedsLevelThirtyAndTheServerRefusesAShortName()
    {
        World world = NoGuildWorld();
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenShejiao(game, "Btn_gonghui");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroup>() != null, 300));
            // The example admiral is level 12.
            game.Player.Execute("tap GUIArmyGroup/_mBtnCreateGroup");
            game.Player.Execute("type GUICreateGroup/_mTxtGroupName Tide");
            game.Player.Execute("tap GUICreateGroup/_mBtnOk");
            // The level check fails before any request is sent, so no create request may be
            // recorded.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Needs level 30.")));
            Assert.False(game.Got("GS", PacketOpcode.FACTION_CREATE_REQ));
        }

        world = NoGuildWorld();
        // Raises the admiral to level 30 and gives 1000000 silver in the login answer, so creating
        // passes the client checks and reaches the server.
        JsonObject role = world.responses["C2GS_LOGIN_GAME_SERVER_REQ"]["playerRole"].AsObject();
        role["playerRoleDegree"]["generalDegree"] = 30;
        role["playerRoleWealth"]["roleMoney"] = 1000000;
        // The server refuses with FACTION_NAME_IS_TOO_SHOT, and the client shows this as "The name
        // is too short." with no name typed.
        world.responses["FACTION_CREATE_REQ"] = new JsonObject { ["errorCode"] = (int)ErrorCodes.FACTION_NAME_IS_TOO_SHOT };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenShejiao(game, "Btn_gonghui");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroup>() != null, 300));
            game.Player.Execute("tap GUIArmyGroup/_mBtnCreateGroup");
            game.Player.Execute("tap GUICreateGroup/_mBtnOk");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("The name is too short.")));
            Assert.True(game.Got("GS", PacketOpcode.FACTION_CREATE_REQ));

            // A name the server accepts makes the guild and opens it.
            game.Player.Execute("tap GUIDialog/Button1OK");
            world.responses["FACTION_CREATE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["faction"] = Guild(9, "Tide", 1001, "Admiral", 1, "") };
            // A copy of GuildWorld's member info answer, cast back to JsonObject from DeepClone;
            // its guild is then replaced with a one-member "Tide" guild led by 1001.
            world.responses["FACTION_MEMBER_INFO_REQ"] = (JsonObject)GuildWorld().responses["FACTION_MEMBER_INFO_REQ"].DeepClone();
            world.responses["FACTION_MEMBER_INFO_REQ"]["factionMember"]["faction"] = Guild(9, "Tide", 1001, "Admiral", 1, "");
            World leader = LeaderWorld();
            // Borrows the donation and cast answers from LeaderWorld, so the info window that
            // opens after creation gets the same data as in the first test.
            world.responses["FACTION_DONATE_DAILY_INFO_REQ"] = leader.responses["FACTION_DONATE_DAILY_INFO_REQ"];
            world.responses["FACTION_CASTING_GUNS_RESULT_REQ"] = leader.responses["FACTION_CASTING_GUNS_RESULT_REQ"];
            game.Player.Execute("tap GUIArmyGroup/_mBtnCreateGroup");
            game.Player.Execute("type GUICreateGroup/_mTxtGroupName Tide");
            game.Player.Execute("tap GUICreateGroup/_mBtnOk");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIArmyGroupInfo").Contains("_mActivityTxtGroupName [SpriteText] text=\"Tide\"")));
            // Creating a guild replaces the guild list window with the info window.
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroup>());
        }
    }

    /// <summary>
    /// The statistics page shows the server fleet, and the rank list is only requested from the
    /// rank page.
    /// </summary>
    [Fact]
    public void TheStatisticsShowTheServersFleetAndTheRankPageAsksForItsList()
    {
        World world = GameHarness.ExampleWorld();
        world.pushes.Clear();
        // There are 40 ships in all, 4 of type cv and 10 of type bb; with 7 PvE victories, 900
        // total contribution and 3000 daily money.
        world.responses["C2GS_Information_Req"] = new JsonObject { ["errorCode"] = 10000, ["totalWarshipNum"] = 40, ["cvNum"] = 4, ["bbNum"] = 10, ["pveVictoryNum"] = 7, ["totalContribution"] = 900, ["dailyMoneyNum"] = 3000 };
        // Rank type 1 with one row, Mate, whose first value is 30.
        world.responses["C2GS_Rank_List_Req"] = new JsonObject { ["errorCode"] = 10000, ["rankType"] = 1, ["rankDetail"] = new JsonArray {
            new JsonObject { ["rankID"] = 1, ["roleID"] = 21, ["admiralName"] = "Mate", ["rankValue1"] = 30, ["rankValue2"] = 900 } } };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            // Opens the statistics page through the social menu's other button and waits up to 300
            // steps for GUISvrRank.
            OpenShejiao(game, "Btn_rizhi");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUISvrRank>() != null, 300));
            string rank = game.Player.Execute("show GUISvrRank");
            Assert.Contains("TotalContribution [SpriteText] text=\"900\"", rank);
            // Each ship type is a share of all ships.
            Assert.Contains("SumInfoProgressBar0/ValueText [SpriteText] text=\"40\"", rank);
            // 0.25 equals bbNum 10 divided by totalWarshipNum 40.
            Assert.Contains("SumInfoProgressBar2/ProgressBar [UIProgressBar] value=0.25", rank);
            Assert.Contains("SumInfoAttribute6/ValueText [SpriteText] text=\"3000\"", rank);
            // Opening the statistics page must not request the rank list yet.
            Assert.False(game.Got("GS", PacketOpcode.C2GS_Rank_List_Req));

            // The rank page asks for the first list (type 1 on the server, the first button here).
            game.Player.Execute("tap GUISvrRank/RankCheckButton");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUISvrRank").Contains("RankScrollList0/RankListItemPrefab(Clone)/Name [SpriteText] text=\"Mate\"")));
            rank = game.Player.Execute("show GUISvrRank");
            // Attr0 shows rankValue1, which is 30.
            Assert.Contains("RankScrollList0/RankListItemPrefab(Clone)/Attr0 [SpriteText] text=\"30\"", rank);
            // Once the list arrives, the loading label is empty and hidden.
            Assert.Contains("RankInfoLoadingLabel [SpriteText] text=\"\" hidden", rank);
        }
    }

    /// <summary>
    /// Finds the line of "show" output for the named scroll list and returns its "items=N" token.
    /// The list argument must end with a space, because it is followed directly by
    /// "[UIScrollList]". For example, "    _mListGroupMember [UIScrollList] items=2 ..." gives
    /// "items=2". If no line matches it returns null, which never equals an expected token, so a
    /// RunUntil wait keeps going.
    /// </summary>
    static string Items(string shown, string list)
    {
        foreach (string line in shown.Split('\n'))
            if (line.TrimStart().StartsWith(list + "[UIScrollList]")) return line.Substring(line.IndexOf("items=")).Split(' ')[0];
        return null;
    }
}

