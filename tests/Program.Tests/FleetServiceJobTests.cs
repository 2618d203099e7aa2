/*
 * Covers hiring, dismissing and recalling commanders in the headquarters, choosing and starting a
 * formation, and the rank window. Each test overrides answers in GameHarness.ExampleWorld.
 * HarborGeneral builds a commander entry for the harbour answer. Formation builds a formation
 * entry and is internal, because FleetMoreJobTests reuses it. Each test opens a window by tapping
 * or by touching a building, waits for the sent request, and checks the dump and client data.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// The headquarters (hire, recall, dismiss), the formation window, the military rank,
/// equipment strengthening, the shop and the black market.
/// </summary>
public class FleetServiceJobTests
{
    /// <summary>
    /// Builds one harbour commander with a fixed needRank of 1 and an avatar name built from the
    /// id. The entry carries no name, so the names shown must come from data keyed by generalId.
    /// </summary>
    static JsonObject HarborGeneral(int id, int listId, int status, int money)
    {
        return new JsonObject { ["generalId"] = id, ["generalListId"] = listId, ["status"] = status, ["needMoney"] = money, ["needRank"] = 1, ["generalAvatar"] = "Avatar" + id };
    }

    static World WithHarbour()
    {
        World world = GameHarness.ExampleWorld();
        // One commander is not recruited, with list id 0 and cost 3000. The other is recruited,
        // with list id 77 and cost 5000.
        world.responses["GENERAL_GET_HARBOR_GENERAL_REQ"] = new JsonObject
        {
            ["errorCode"] = 10000,
            ["maxGeneralNumber"] = 5,
            ["recruitGeneralNumber"] = 1,
            ["aircraftCarriers"] = new JsonArray { HarborGeneral(1200001, 0, (int)GeneralState.NOT_RECRUIT, 3000) },
            ["submarines"] = new JsonArray { HarborGeneral(1200002, 77, (int)GeneralState.RECRUITED, 5000) },
        };
        // Recruiting answers with list id 88. The test later finds that id as the commander's
        // GeneralID.
        world.responses["GENERAL_RECRUIT_REQ"] = new JsonObject { ["errorCode"] = 10000, ["generalId"] = 1200001, ["generalListId"] = 88 };
        // Leaving and recalling both answer for commander 1200002 with its list id 77.
        world.responses["GENERAL_LEAVE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["generalId"] = 1200002, ["generalListId"] = 77 };
        world.responses["GENERAL_RECALL_REQ"] = new JsonObject { ["errorCode"] = 10000, ["generalId"] = 1200002, ["generalListId"] = 77 };
        return world;
    }

    [Fact]
    public void TheHeadquartersHiresDismissesAndRecallsCommanders()
    {
        using (GameHarness game = new GameHarness(WithHarbour(), tutorialDone: true))
        {
            game.EnterPort();
            game.TouchBuilding(EBuildingType.DIRECTORATE);
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIHeadQuarter>() != null));
            string hq = game.Player.Execute("show GUIHeadQuarter");
            Assert.Contains("GeneralList/General1200001/Name [SpriteText] text=\"" + GUIFontColor.NewColor8H + "Nelson\"", hq);
            Assert.Contains("GeneralList/General1200001/MoneyRequire [SpriteText] text=\"" + GUIFontColor.NewColor11H + "Cost: 3000\"", hq);
            Assert.Contains("GeneralList/General1200002/RecuitBtn [UIButton] text=\"" + GUIFontColor.NewColor12H + "Recruited\"", hq);
            // The table's rarity colours Togo's name and its quality (8 half stars) lights four stars.
            Assert.Contains("GeneralList/General1200002/Name [SpriteText] text=\"" + GUIFontColor.NewColor3H + "Togo\"", hq);
            Assert.Contains("General1200002/AvatarBG/StarBG/Star4 [PackedSprite] sprite anim=\"Star\"", hq);
            Assert.Contains("General1200002/AvatarBG/StarBG/Star5 [PackedSprite] sprite anim=\"GrayStar\"", hq);
            // A commander that is not recruited has no dismiss button.
            Assert.DoesNotContain("General1200001/DismissBtn", hq);

            game.Player.Execute("tap GUIHeadQuarter/CustomRoot/GeneralList/General1200001/RecuitBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.GENERAL_RECRUIT_REQ)));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIHeadQuarter").Contains("General1200001/DismissBtn")));
            // The data is looked up by generalId 1200001, but its GeneralID is the list id 88.
            Assert.Equal(88, Globals.Instance.MHQGeneralManager.GetRecruitGeneralData(1200001).GeneralData.GeneralID);
            // The new commander's welcome letter.
            GeneralRecruitUnitSucc letter = UnityEngine.Object.FindObjectOfType<GeneralRecruitUnitSucc>();
            Assert.Equal("GeneralRecruitUnitSucc(Clone)", letter.name);
            Assert.Equal("Nelson", letter.Name.Text);
            string shown = null;
            // The letter's attributes fill in later, so the test polls the letter's dump until an
            // attribute value appears.
            Assert.True(game.RunUntil(() => (shown = game.Player.Execute("show UICamera/GeneralRecruitUnitSucc(Clone)")).Contains("Letter/GeneralAttr1/ValueText [SpriteText] text=\"92\""), 300));
            Assert.Contains("Letter/NationalFlagIcon [PackedSprite] sprite anim=\"Britain\"", shown);
            Assert.Contains("Letter/Gender [SpriteText] text=\"Male\"", shown);
            Assert.Contains("Letter/GeneralBio [SpriteText] text=\"Victor of Trafalgar, bold and quick in battle.\"", shown);

            game.Player.Execute("tap GUIHeadQuarter/CustomRoot/GeneralList/General1200002/DismissBtn");
            // Dismissing asks for confirmation first. Only OK sends the leave request.
            Assert.Contains("Togo will leave ", game.Player.Execute("show GUIDialog"));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.GENERAL_LEAVE_REQ)));
            // After leaving, the commander's button offers Recall.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIHeadQuarter").Contains("General1200002/RecuitBtn [UIButton] text=\"" + GUIFontColor.NewColor1H + "Recall\"")));

            game.Player.Execute("tap GUIHeadQuarter/CustomRoot/GeneralList/General1200002/RecuitBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.GENERAL_RECALL_REQ)));
            Assert.True(game.RunUntil(() => Globals.Instance.MHQGeneralManager.GetRecruitGeneralData(1200002).State == GeneralState.RECRUITED));
            // Nelson's letter is never closed, so more than one letter can exist. Any one of them
            // showing Togo with a visible close button is enough.
            Assert.True(game.RunUntil(() => System.Array.Exists((GeneralRecruitUnitSucc[])UnityEngine.Object.FindObjectsOfType(typeof(GeneralRecruitUnitSucc)), l => l.Name.Text == "Togo" && !l.CloseBtn.IsHidden()), 300));
        }
    }

    /// <summary>
    /// Reads locationShips as pairs of location id and ship id. For example, (1, 9001, 4, -1) gives
    /// location 1 with ship 9001 and location 4 with -1. An odd count throws at i + 1.
    /// </summary>
    internal static JsonObject Formation(int type, int roleFormationId, bool used, params int[] locationShips)
    {
        JsonArray locations = new JsonArray();
        for (int i = 0; i < locationShips.Length; i += 2)
            locations.Add(new JsonObject { ["roleFormationLocationId"] = locationShips[i], ["roleWarShipId"] = locationShips[i + 1] });
        return new JsonObject { ["formationTypeId"] = type, ["roleFormationId"] = roleFormationId, ["roleUsedFormaition"] = used, ["formationLocationList"] = locations };
    }

    [Fact]
    public void TheFormationWindowListsTheFormationsAndStartsUsingOne()
    {
        World world = GameHarness.ExampleWorld();
        // Type 1 is in use with places 1 and 4. Type 3 is unused with places 0, 2 and 4.
        world.responses["C2GS_FORMATION_GETROLEFORMATIONLIST_REQ"] = new JsonObject
        {
            ["errorCode"] = 10000,
            ["roleFormationList"] = new JsonArray { Formation(1, 501, true, 1, 9001, 4, -1), Formation(3, 503, false, 0, 9001, 2, -1, 4, -1) },
        };
        world.responses["C2GS_FORMATION_START_USING_REQ"] = new JsonObject { ["errorCode"] = 10000, ["roleFormation"] = Formation(3, 503, true, 0, 9001, 2, -1, 4, -1) };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            // The formation list is asked for while entering the port.
            Assert.True(game.RunUntil(() => Globals.Instance.MGameDataManager.MActorData.MHoldFormationDataList.Count == 2));
            game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/zhanshu/ButtonInvisible");
            game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/zhanshu/group/Btn_zhenxing");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIFormation>() != null, 60));
            game.RunUntil(() => false, 2);
            string shown = game.Player.Execute("show GUIFormation");
            Assert.Contains("FormationRadioList/Formation1 [UIRadioBtn] text=\"Line\"", shown);
            Assert.Contains("FormationRadioList/Formation3 [UIRadioBtn] text=\"Wedge\"", shown);
            // The formation in use is chosen and its locations (1 and 4) are the open cells.
            Assert.Contains("FormationCells1 [UIButton]", shown);
            Assert.Contains("FormationCells4 [UIButton]", shown);
            Assert.DoesNotContain("FormationCells0 [UIButton]", shown);

            // Choosing Wedge changes the open cells at once, before any server request.
            game.Player.Execute("tap GUIFormation/CustomRoot/FormationRadioList/Formation3");
            shown = game.Player.Execute("show GUIFormation");
            Assert.Contains("FormationCells0 [UIButton]", shown);
            Assert.DoesNotContain("FormationCells1 [UIButton]", shown);

            game.Player.Execute("tap GUIFormation/CustomRoot/Button1FormationControl");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_FORMATION_START_USING_REQ)));
            // After starting, the current selection is the type 3, not the role formation id 503.
            Assert.True(game.RunUntil(() => Globals.Instance.MGameDataManager.MActorData.currSelectFormationID == 3));
        }
    }

    [Fact]
    public void TheRankButtonAsksForTheRankAndTheRankWindowShowsTheFeat()
    {
        World world = GameHarness.ExampleWorld();
        // Without the example world's pushes, whose rank change opens the rank window by itself.
        world.pushes.Clear();
        // The window shows the feat as current/needed, here "150/600".
        world.responses["C2GS_RANK_INFO_REQ"] = new JsonObject { ["errorCode"] = 10000, ["rank"] = 1, ["currentFeat"] = 150, ["rankFeat"] = 600, ["skillId"] = 0 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            game.Player.Execute("tap GUIMainTank/TankLeftTop/Btn_junxian");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIRank>() != null));
            string shown = game.Player.Execute("show GUIRank");
            Assert.Contains("RankFeatText [SpriteText] text=\"150/600\"", shown);
            Assert.Contains("RankFeatBar [UIProgressBar]", shown);
            Assert.DoesNotContain("RankUpEffect", shown);
            Assert.Equal(1, Globals.Instance.MGameDataManager.MActorData.RankData.RankLevel);
        }
    }
}
