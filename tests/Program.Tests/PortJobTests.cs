/*
 * Tests the port: the buildings built on entering it and what a touch of each one opens, the
 * investment window from its info answer through to a confirmed investment, the port info button,
 * the oil purchase, a voyage to another port and the bulletin board. Each test edits the example
 * world's scripted answers and pushes, enters the port through EnterThePort, and then drives the
 * UI by tapping buttons, touching buildings and reading window dumps. The checks cover both what
 * the windows show and which requests the server received.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// The port's buildings, port investment, port info, oil and ship repair, the system
/// bulletin board; the voyage to another port.
/// </summary>
public class PortJobTests
{
    static JsonObject InvestInfo(long portMoney)
    {
        // Builds the port investment info answer, in which only portMoney varies; the second
        // allPortInvest entry, with nothing invested, is the one the investment test expects to be
        // left out.
        return new JsonObject
        {
            ["errorCode"] = 10000, ["campId"] = 22400008, ["Flourish_Level"] = 2, ["Flourish_Value"] = 350,
            ["Allies_Reputation"] = 30, ["Axis_Reputation"] = 10, ["Port_Money"] = portMoney,
            ["rolePortInvest"] = new JsonObject { ["Role_Influence"] = 4, ["Role_Invest"] = 400, ["Most_Money"] = 5000, ["Contribution"] = 7 },
            ["allPortInvest"] = new JsonArray
            {
                new JsonObject { ["campId"] = 22400008, ["Flourish"] = 3, ["Influence"] = 4, ["money"] = 400, ["roleName"] = "Admiral" },
                new JsonObject { ["campId"] = 22400010, ["Flourish"] = 0, ["Influence"] = 0, ["money"] = 0, ["roleName"] = "Idle" },
            },
        };
    }

    // The example world's rank-up push opens the main screen before the port answer comes: the
    // port is entered when the game state is the port's.
    static void EnterThePort(GameHarness game)
    {
        game.EnterPort();
        // The test waits for both the game state and a nonzero sea area id, because the main
        // screen can appear before the port answer has been applied.
        Assert.True(game.RunUntil(() => Singleton<GameStatusManager>.Instance.GetStatus() == GameState.GAME_STATE_PORT
            && Globals.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID != 0, 1200));
    }

    [Fact]
    public void EnteringThePortBuildsItsBuildingsAndATapOpensEachOnesFeature()
    {
        World world = GameHarness.ExampleWorld();
        // The touch of the investment building gets this scripted info answer.
        world.responses["C2GS_PORT_INVERT_INFO_REQ"] = InvestInfo(1000);
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            EnterThePort(game);
            Dictionary<int, Building> buildings = Singleton<GameStatusManager>.Instance.MPortStatus.GetHoldBuildingList();
            // The port must hold ten buildings, each of a distinct type, and each one's LogicID
            // must match the BuildingProperty on its game object.
            Assert.Equal(10, buildings.Count);
            Assert.Equal(10, buildings.Values.Select(b => b.Property.Type).Distinct().Count());
            Assert.All(buildings.Values, b => Assert.Equal(b.Property.LogicID, b.U3DGameObject.GetComponent<BuildingProperty>().LogicID));

            Assert.StartsWith("touched", game.TouchBuilding(EBuildingType.TTRN));
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIPortInvest>() != null));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_PORT_INVERT_INFO_REQ));

            // Each answer opens its window, which the next touch closes first.
            var requests = new (EBuildingType, PacketOpcode, string)[]
            {
                (EBuildingType.MATERIALS_CENTRE, PacketOpcode.C2GS_GET_SHOP_INFO, "GUINewShop"),
                (EBuildingType.DIRECTORATE, PacketOpcode.GENERAL_GET_HARBOR_GENERAL_REQ, "GUIHeadQuarter"),
                (EBuildingType.TECHNOLOGY, PacketOpcode.C2GS_TECHNOLOGY_GETTECHNOLOGY_REQ, "GUITechnology"),
                (EBuildingType.SHIPYARD, PacketOpcode.Ship_Blueprint_Engineer_Get_Cd_Time_Req, "GUIShipProduce"),
            };
            foreach (var (type, opcode, window) in requests)
            {
                game.TouchBuilding(type);
                // The building type is the failure message, naming the touch that did not lead to
                // both its request and its window.
                Assert.True(game.RunUntil(() => game.Got("GS", opcode) && game.Player.Execute("windows").Contains(window)), type.ToString());
            }

            // These three buildings answer a touch with a tooltip rather than a window.
            game.TouchBuilding(EBuildingType.MARINE_BOARD);
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIToolTips").Contains("Post commissions on the marine board."), 30));
            game.TouchBuilding(EBuildingType.OIL_REFINERY);
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIToolTips").Contains("Oil output: 0"), 30));
            game.TouchBuilding(EBuildingType.STATUE);
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIToolTips").Contains("The [#68C829FF]Alliance camp's statue blesses its fleets."), 30));
            // The connection has to survive all the answers above.
            Assert.True(Globals.Instance.MGSNetManager.Connected);

            game.TouchBuilding(EBuildingType.PLAYER_PORT);
            // The player port switches the game state to the player dock.
            Assert.True(game.RunUntil(() => Singleton<GameStatusManager>.Instance.GetStatus() == GameState.GAME_STATE_PLAYER_DOCK, 300));
        }
    }

    [Fact]
    public void TheInvestmentTypedIsConfirmedSentAndItsResultShown()
    {
        World world = GameHarness.ExampleWorld();
        world.responses["C2GS_PORT_INVERT_INFO_REQ"] = InvestInfo(1000);
        world.responses["C2GS_PORT_INVERT_REQ"] = new JsonObject { ["errorCode"] = 10000, ["money"] = 1200, ["reputation"] = 12, ["influence"] = 12, ["portFlourish"] = 12 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            EnterThePort(game);
            game.TouchBuilding(EBuildingType.TTRN);
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIPortInvest>() != null));
            string shown = game.Player.Execute("show GUIPortInvest");
            Assert.Contains("Prosperity level: 2", shown);
            Assert.Contains("Alliance reputation: 30  Axis reputation: 10", shown);
            Assert.Contains("Invested: 400  Reputation: 7  Influence: 4", shown);
            // The investor row joins roleName, money, Influence, the camp name and Flourish from
            // the first allPortInvest entry.
            Assert.Contains("[Admiral] Invest 400: influence 4, Alliance, prosperity 3", shown);
            Assert.DoesNotContain("Idle", shown);

            // The typed 1250 is shown as 1200 in control_textShow, and that shown value is the one
            // the confirm dialog quotes.
            game.Player.Execute("type GUIPortInvest/InvestPanelMain/TextField1 1250");
            Assert.Contains("control_textShow [SpriteText] text=\"1200\"", game.Player.Execute("show GUIPortInvest"));
            game.Player.Execute("tap GUIPortInvest/InvestPanelMain/Button1Invest");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>() != null, 30));
            Assert.Contains("Invest 1200 silver in Brussels?", game.Player.Execute("show GUIDialog"));
            game.Player.Execute("tap GUIDialog/Button1OK");
            // The result dialog shows the silver from the answer's money field.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Investment done.Silver: 1200")));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_PORT_INVERT_REQ));
        }
    }

    [Fact]
    public void ThePortButtonShowsTheSeaAreasPortFightInfo()
    {
        World world = GameHarness.ExampleWorld();
        world.responses["C2GS_FIGHT_PORT_INFO_REQ"] = new JsonObject
        {
            ["errorCode"] = 10000, ["campId"] = 22400010, ["countryId"] = 1, ["Hold_Days"] = 3, ["camp_change"] = true,
            ["Current_Flourishi_Value"] = 420, ["Flourish_Level"] = 2, ["Flourish_Value"] = 1000, ["Reputation_Rate"] = 5,
            ["portInvest"] = new JsonArray { new JsonObject { ["roleName"] = "Admiral", ["totalMoney"] = 2500, ["affect"] = 25 } },
            ["portFight"] = new JsonArray { new JsonObject { ["roleName"] = "Raider", ["fightValue"] = 40 } },
        };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            EnterThePort(game);
            game.Player.Execute("tap GUIMainTank/TankRightTop/Btn_port");
            // The prosperity line joins Current_Flourishi_Value and Flourish_Value as 420/1000,
            // and the investment and fight rows show roleName with totalMoney and with fightValue.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIPortInfo>() != null));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_FIGHT_PORT_INFO_REQ));
            string shown = game.Player.Execute("show GUIPortInfo");
            Assert.Contains("Camp: Axis", shown);
            Assert.Contains("Prosperity level: 2", shown);
            Assert.Contains("Prosperity: 420/1000", shown);
            Assert.Contains("[Admiral] Invested: 2500", shown);
            Assert.Contains("[Raider] 40", shown);
        }
    }

    [Fact]
    public void TheOilButtonBuysOilAtTheQuotedPrice()
    {
        World world = GameHarness.ExampleWorld();
        world.responses["BUY_OIL_PRICE"] = new JsonObject { ["errorCode"] = 10000, ["costIngot"] = 20 };
        // DeepClone gives a detached copy of the login role, so changing it leaves the login
        // answer as it was; a node that already has a parent also cannot be added under another
        // JsonObject.
        JsonObject role = (JsonObject)world.responses["C2GS_LOGIN_GAME_SERVER_REQ"]["playerRole"].DeepClone();
        role["playerRoleWealth"]["roleIngot"] = 280;
        role["playerRoleWealth"]["roleOil"] = 200;
        // After the buy request the server pushes this role, so the main screen's oil and ingot
        // texts read 200/200 and 280.
        world.pushes["C2GS_BUY_OIL_INGOT"] = new List<World.Push> { new World.Push { opcode = "G2CS_SEND_PLAYER_ROLE", body = new JsonObject { ["playerRole"] = role } } };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            EnterThePort(game);
            game.Player.Execute("tap GUIMainTank/TankLeftTop/Btn_youliao");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>() != null));
            Assert.Contains("Buy oil for 20 ingots?", game.Player.Execute("show GUIDialog"));
            game.Player.Execute("tap GUIDialog/Button1OK");
            // This wait ends only once the pushed role has been applied.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIMainTank").Contains("TankLeftTop/Btn_youliao/SpriteText [SpriteText] text=\"200/200\"")));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_BUY_OIL_INGOT));
            Assert.Contains("TankLeftTop/Btn_zuanshi/SpriteText [SpriteText] text=\"280\"", game.Player.Execute("show GUIMainTank"));

            // A dialog cancelled leaves the port taking its buildings' touches.
            game.Player.Execute("tap GUIMainTank/TankLeftTop/Btn_youliao");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>() != null));
            game.Player.Execute("tap GUIDialog/Button1Cancel");
            Assert.StartsWith("touched", game.TouchBuilding(EBuildingType.TTRN));
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIPortInvest>() != null));
        }
    }

    [Fact]
    public void SailingToAnotherPortBuildsThatPortsBuildings()
    {
        World world = GameHarness.ExampleWorld();
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            EnterThePort(game);
            Dictionary<int, Building> buildings = Singleton<GameStatusManager>.Instance.MPortStatus.GetHoldBuildingList();
            // The building object is kept so the wait below can tell that the one under this id
            // was replaced.
            Building yard = buildings[900070100];
            game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/ditu/ButtonInvisible");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIWorldMap>() != null));
            // The answer is changed in place on the world the harness already holds, so the next
            // enter-port answer names port 1600000006.
            world.responses["C2GS_ENTER_PORT_REQ"]["seaPort"]["seaId"] = 1600000006;
            game.Player.Execute("tap GUIWorldMap/theMapBG/1600000006/EventBtn");
            game.Player.Execute("tap GUIWorldMap/goBtn");
            // The port entered builds its own buildings, of the same ids.
            Assert.True(game.RunUntil(() => Globals.Instance.MGameDataManager.MCurrentPortData.PortID == 1600000006
                && buildings.Count == 10 && buildings[900070100] != yard, 1200));
            // The world map is closed before the building under id 900070100 is touched, and that
            // touch must lead to the cooldown request and the GUIShipProduce window.
            game.Player.Execute("tap GUIWorldMap/exitBtn");
            Assert.StartsWith("touched", game.Player.Execute("touch 900070100"));
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.Ship_Blueprint_Engineer_Get_Cd_Time_Req) && Globals.Instance.MGUIManager.GetGUIWindow<GUIShipProduce>() != null));
        }
    }

    [Fact]
    public void TheMainScreenAsksForTheBulletinsAndShowsThem()
    {
        World world = GameHarness.ExampleWorld();
        world.responses["C2GS_BulletinBoard_Get_List_Req"] = new JsonObject
        {
            ["errorCode"] = 10000,
            ["bulletins"] = new JsonArray
            {
                new JsonObject { ["title"] = "Maintenance", ["content"] = "The servers stop at noon." },
                new JsonObject { ["title"] = "Event", ["content"] = "Double prosperity this week." },
            },
        };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            EnterThePort(game);
            // The board opens without a tap, because entering the port is enough to send the
            // bulletin request.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUISystemBb>() != null));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_BulletinBoard_Get_List_Req));
            string shown = game.Player.Execute("show GUISystemBb");
            Assert.Contains("text=\"Maintenance\"", shown);
            Assert.Contains("text=\"The servers stop at noon.\"", shown);
            Assert.Contains("text=\"Double prosperity this week.\"", shown);
        }
    }

    [Fact]
    public void BelowAHundredSilverTheInvestmentIsClosed()
    {
        World world = GameHarness.ExampleWorld();
        // The player logs in with 50 silver, which is below the hundred that the investment needs.
        world.responses["C2GS_LOGIN_GAME_SERVER_REQ"]["playerRole"]["playerRoleWealth"]["roleMoney"] = 50;
        world.responses["C2GS_PORT_INVERT_INFO_REQ"] = InvestInfo(1000);
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            EnterThePort(game);
            game.TouchBuilding(EBuildingType.TTRN);
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIPortInvest>() != null));
            string shown = game.Player.Execute("show GUIPortInvest");
            Assert.Contains("Investment closed.", shown);
            Assert.Contains("InvestPanelMain/Button1Invest [UIButton] text=\"Invest\" state=DISABLED", shown);
            game.Player.Execute("tap GUIPortInvest/InvestPanelMain/Button1Invest");
            // Ten idle steps after the tap on the disabled button show that no confirm dialog
            // opens.
            game.RunUntil(() => false, 10);
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>());
        }
    }

    [Fact]
    public void AnEmptyBulletinListOpensNoBoard()
    {
        World world = GameHarness.ExampleWorld();
        // An answer with no bulletins field still has to be received, but no board window may
        // follow it.
        world.responses["C2GS_BulletinBoard_Get_List_Req"] = new JsonObject { ["errorCode"] = 10000 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            EnterThePort(game);
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_BulletinBoard_Get_List_Req)));
            game.RunUntil(() => false, 30);
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUISystemBb>());
        }
    }
}
