/*
 * Drives the technology window through the harness against a scripted server world.
 * TechnologyWorld supplies the list, study and recount answers, and OpenTechnology opens the
 * window from the main screen's group button. Each test then taps a row's start button and checks
 * what the window shows and which requests reached the server. One test follows a study from its
 * start to the recount that ends it; the other checks that a row above the player's level sends no
 * study request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// The temp bag, army soul, blueprints, blueprint engineers and technology.
/// </summary>
public class ItemsJobTests
{
    // The technologies the server lists (type 1 at degree 1, half a point a second; type
    // 2 needs level 50).
    static World TechnologyWorld()
    {
        World world = GameHarness.ExampleWorld();
        // studySpeedPoint 30 over studySpeedSecond 60 is what the window reduces to the "Study
        // speed: 5/10s" text checked later.
        world.responses["C2GS_TECHNOLOGY_GETTECHNOLOGY_REQ"] = new JsonObject
        {
            ["errorCode"] = 10000, ["studySpeedPoint"] = 30, ["studySpeedSecond"] = 60,
            ["produces"] = new JsonArray { new JsonObject { ["technologyTypeId"] = 1, ["technologyDegree"] = 1, ["studyPoints"] = 0 } },
            ["wars"] = new JsonArray { new JsonObject { ["technologyTypeId"] = 2, ["technologyDegree"] = 0, ["studyPoints"] = 0 } },
        };
        // The study of type 1 starts three points short of its 600, so it ends in six seconds.
        world.responses["C2GS_TECHNOLOGY_OPERATE_REQ"] = new JsonObject
        {
            ["errorCode"] = 10000, ["technologyTypeId"] = 1, ["technologyDegree"] = 1, ["operateType"] = 1, ["studyPoints"] = 597,
        };
        // The recount reports type 1 at degree 2 with isResearch false, which is why the start
        // button reads "Study" again at the end of the first test.
        world.responses["C2GS_TECHNOLOGY_RECOUNT_REQ"] = new JsonObject
        {
            ["errorCode"] = 10000, ["studySpeedPoint"] = 30, ["studySpeedSecond"] = 60,
            ["studyInfos"] = new JsonArray { new JsonObject { ["technologyTypeId"] = 1, ["technologyDegree"] = 2, ["isResearch"] = false, ["isMaxDegree"] = true, ["studyPoints"] = 0 } },
        };
        return world;
    }

    static void OpenTechnology(GameHarness game)
    {
        game.EnterPort();
        // The group's hidden button has to be tapped first so that the Btn_keji button inside the
        // group can be tapped.
        game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/zhanshu/ButtonInvisible");
        game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/zhanshu/group/Btn_keji");
        Assert.True(game.RunUntil(() => game.Player.Execute("show GUITechnology").Contains("Container0/techItem/StartBtn"), 400));
    }

    /// <summary>
    /// Tap commands take this prefix whole, while show output lists paths relative to the window.
    /// </summary>
    const string Row1 = "GUITechnology/CustomRoot/ProduceScrollList/Container0/techItem/";

    [Fact]
    public void TheTechnologyWindowStudiesATechnologyAndRecountsWhenItsTimeIsUp()
    {
        using (GameHarness game = new GameHarness(TechnologyWorld(), tutorialDone: true))
        {
            OpenTechnology(game);
            string shown = game.Player.Execute("show GUITechnology");
            Assert.Contains("CustomRoot/TipsText [SpriteText] text=\"Study speed: 5/10s\"", shown);
            Assert.Contains("techItem/StartBtn [UIButton] text=\"Study\"", shown);
            Assert.Contains("techItem/TechBasic/RequiredLevelText [SpriteText] text=\"Needs level 10\"", shown);

            // A tap answers with "tapped " and the full path, so this also proves the button was
            // found.
            Assert.Equal("tapped " + Row1 + "StartBtn", game.Player.Execute("tap " + Row1 + "StartBtn"));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUITechnology").Contains("techItem/StartBtn [UIButton] text=\"Studying\""), 200));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_TECHNOLOGY_OPERATE_REQ));

            // Three points at half a point a second: the countdown ends and the client asks for a
            // recount, which ends the study.
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_TECHNOLOGY_RECOUNT_REQ), 1200));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUITechnology").Contains("techItem/StartBtn [UIButton] text=\"Study\""), 200));
        }
    }

    [Fact]
    public void ATechnologyAboveThePlayersLevelIsNotStudied()
    {
        using (GameHarness game = new GameHarness(TechnologyWorld(), tutorialDone: true))
        {
            OpenTechnology(game);
            game.Player.Execute("tap GUITechnology/battleBtn");
            const string row = "GUITechnology/CustomRoot/BattleScrollList/Container0/techItem/";
            Assert.Contains("Needs level 50\"", game.Player.Execute("show GUITechnology"));
            Assert.Equal("tapped " + row + "StartBtn", game.Player.Execute("tap " + row + "StartBtn"));
            // The predicate is never true, so RunUntil spends its whole limit of 60, which gives a
            // study request time to go out if the tap sent one.
            game.RunUntil(() => false, 60);
            Assert.False(game.Got("GS", PacketOpcode.C2GS_TECHNOLOGY_OPERATE_REQ));
            // Show output names paths relative to the window, so the GUITechnology/ prefix is cut
            // off before the search.
            Assert.Contains(row.Substring("GUITechnology/".Length) + "StartBtn [UIButton] text=\"Study\" state=NORMAL", game.Player.Execute("show GUITechnology"));
        }
    }
}
