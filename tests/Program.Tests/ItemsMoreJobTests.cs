/*
 * Tests the temp bag, blueprint engineers and blueprint window by scripting server answers and
 * pushes in a World and starting a GameHarness on it. The tests drive the UI with tap, touch and
 * show commands, then check the client's item data, its windows and the requests the server
 * received. Slot builds the bag slot objects that the scripted answers carry, and TempBagWorld and
 * EngineerWorld build the worlds. OpenTempBag and OpenShipyard bring the player to the window
 * under test before each test taps through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// The temp bag, army soul, blueprints and card breakthrough,
/// blueprint engineers and the equipment compare view.
/// </summary>
public class ItemsMoreJobTests
{
    static JsonObject Slot(int packType, int serial, int itemId = 0, int amount = 1)
    {
        // A slot with no itemId carries no playerItem, which is how the answers below mark a slot
        // as emptied; with an item, Slot(0, 2, 202, 5) gives Player_Item_ID 9002, item 202 and
        // amount 5.
        JsonObject slot = new JsonObject { ["packType"] = packType, ["serialNumber"] = serial };
        if (itemId != 0)
            slot["playerItem"] = new JsonObject { ["Player_Item_ID"] = 9000 + serial, ["playerItemBase"] = new JsonObject { ["itemId"] = itemId, ["amount"] = amount, ["strengthenLevel"] = 1 } };
        return slot;
    }

    // ---- The temp bag ----

    // A copy's chest drops a naval gun and five repair kits into the temp bag (pushed before the
    // chest's answer); the ship bag has one free slot.
    static World TempBagWorld()
    {
        World world = GameHarness.ExampleWorld();
        world.pushes.Remove("C2GS_PACKAGE_LOGIN_CHECK_REQ");
        // The bag starts with empty slots only, one of packType 13 and one of packType 14, both at
        // serial 1.
        world.responses["C2GS_GET_BAG_INFO"] = new JsonObject { ["errorCode"] = 10000, ["itemPackList"] = new JsonArray { Slot(13, 1), Slot(14, 1) } };
        world.pushes["C2GS_RANDOM_COPY_CHEST_RES"] = new List<World.Push>
        {
            new World.Push { before = true, opcode = "G2CS_SEND_ITEM_PACK", body = new JsonObject { ["itemPackList"] = new JsonArray { Slot(0, 1, 201), Slot(0, 2, 202, 5) } } },
        };
        // The gun leaves temp slot 1 for ship bag slot 1; the kits are sold from temp slot 2.
        world.responses["C2GS_PICK_ITEM_TEMP_BAG"] = new JsonObject { ["errorCode"] = 10000, ["itemPackList"] = new JsonArray { Slot(0, 1), Slot(13, 1, 201) } };
        // The sell answer carries a single itemPack rather than a list, and it empties temp slot
        // 2.
        world.responses["C2GS_SELL_ITEM"] = new JsonObject { ["errorCode"] = 10000, ["itemPack"] = Slot(0, 2) };
        return world;
    }

    const string Temp = "GUITempPack/";

    // In a copy the player touches a chest; its answer finds the temp bag filled and opens it.
    static string OpenTempBag(GameHarness game)
    {
        CopyJobTests.EnterFirstCopy(game);
        Assert.StartsWith("touched", game.Player.Execute("touch Chest41"));
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUITempPack>() != null, 600));
        // Both pushed items have to be in the temp bag by the time the window opens, because the
        // push is sent before the chest answer.
        Assert.Equal(2, ItemDataManager.Instance.GetItemDataList(ItemSlotType.TEMP_BAG).Count);
        // The extra three steps of RunUntil give the window time to draw its rows before the dump
        // is taken.
        game.RunUntil(() => false, 3);
        return game.Player.Execute("show GUITempPack");
    }

    [Fact]
    public void TheTempBagListsTheChestItemsPicksOneIntoTheBagAndSellsTheOther()
    {
        using (GameHarness game = new GameHarness(TempBagWorld(), tutorialDone: true))
        {
            string shown = OpenTempBag(game);
            Console.WriteLine(shown);
            Assert.Contains("PickItemTransform0/ItemPickName0 [SpriteText] text=\"[#FFFFFFFF]Naval gun\"", shown);
            Assert.Contains("PickItemTransform1/ItemPickName0 [SpriteText] text=\"[#FFFFFFFF]Repair kit\"", shown);
            Assert.Contains("PackageTypeBtn0 [UIRadioBtn] text=\"To item bag\"", shown);

            // PickBtn acts on the first row, the naval gun, which the pick answer moves into ship
            // bag slot 1.
            game.Player.Execute("tap " + Temp + "PickBtn");
            Assert.True(game.RunUntil(() => ItemDataManager.Instance.GetItemData(ItemSlotType.SHIP_BAG, 1).MItemData != null, 200));
            game.RunUntil(() => false, 3);
            shown = game.Player.Execute("show GUITempPack");
            Console.WriteLine(shown);
            // With the gun gone the list closes up, so the repair kit is now row 0.
            Assert.Contains("PickItemTransform0/ItemPickName0 [SpriteText] text=\"[#FFFFFFFF]Repair kit\"", shown);

            game.Player.Execute("tap " + Temp + "SellBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_SELL_ITEM), 200));
            // The kits' slot reads empty only once the sell answer has been applied; the
            // connection check after it shows that answer was read without the connection being
            // dropped.
            Assert.True(game.RunUntil(() => ItemDataManager.Instance.GetItemData(ItemSlotType.TEMP_BAG, 2).MItemData == null, 200));
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    [Fact]
    public void ClosingTheTempBagWithItemsLeftAsksFirstAndThenDropsThem()
    {
        using (GameHarness game = new GameHarness(TempBagWorld(), tutorialDone: true))
        {
            OpenTempBag(game);
            game.Player.Execute("tap " + Temp + "FormRoot/UICloseBtn");
            // With items still in the temp bag, the close button asks first, and the window stays
            // open until the dialog is confirmed.
            Assert.Contains("Items left in the temporary bag will be lost. Close it?", game.Player.Execute("show GUIDialog"));
            Assert.NotNull(Globals.Instance.MGUIManager.GetGUIWindow<GUITempPack>());
            game.Player.Execute("tap GUIDialog/Button1OK");
            // Confirming empties the temp bag on the client and closes the window, and no pick
            // request is sent for the dropped items.
            Assert.True(game.RunUntil(() => ItemDataManager.Instance.GetItemDataList(ItemSlotType.TEMP_BAG).Count == 0, 60));
            Assert.True(game.RunUntil(() => !game.Player.Execute("windows").Contains("GUITempPack"), 10));
            Assert.False(game.Got("GS", PacketOpcode.C2GS_PICK_ITEM_TEMP_BAG));
        }
    }

    // ---- Blueprint engineers ----

    // Engineer 1 (free draw or cooling down cdMs), one past win (Hornblower's naval gun); the
    // draw wins a naval gun and starts an hour's cooldown.
    static World EngineerWorld(int cdMs, bool free)
    {
        World world = GameHarness.ExampleWorld();
        // The cooldown answer lists one past win and one engineer whose cdTime and hasFreeDraw
        // come from the parameters.
        world.responses["Ship_Blueprint_Engineer_Get_Cd_Time_Req"] = new JsonObject
        {
            ["errorCode"] = 10000,
            ["playerDrawInfoList"] = new JsonArray { new JsonObject { ["admiralName"] = "Hornblower", ["itemId"] = 201 } },
            ["shipBlueprintEngineerList"] = new JsonArray { new JsonObject { ["shipBlueprintEngineerId"] = 1, ["cdTime"] = cdMs, ["hasFreeDraw"] = free, ["consumeHonour"] = 100, ["consumeIngot"] = 20 } },
        };
        // The draw answer wins item 201 and resets the engineer to a cdTime of 3600000 ms, one
        // hour, with no free draw left.
        world.responses["Ship_Blueprint_Engineer_Draw_Req"] = new JsonObject
        {
            ["errorCode"] = 10000, ["itemId"] = 201,
            ["shipBlueprintEngineer"] = new JsonObject { ["shipBlueprintEngineerId"] = 1, ["cdTime"] = 3600000, ["hasFreeDraw"] = false },
        };
        return world;
    }

    /// <summary>
    /// Path prefix of engineer 1's row in the ship list.
    /// </summary>
    const string Engineer = "GUIShipProduce/ShipList/Container1/";

    // The shipyard building of the port asks for the engineers' cooldowns; the answer opens the
    // window.
    static string OpenShipyard(GameHarness game)
    {
        game.EnterPort();
        game.TouchBuilding(EBuildingType.SHIPYARD);
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIShipProduce>() != null, 200));
        game.RunUntil(() => false, 3);
        // The connection must still be up after the cooldown answer is read.
        Assert.True(Globals.Instance.MGSNetManager.Connected);
        return game.Player.Execute("show GUIShipProduce");
    }

    [Fact]
    public void TheShipyardListsTheEngineersAndTheirWinsAndAFreeDrawShowsTheWonItem()
    {
        // cdMs 0 with a free draw makes the engineer ready at once.
        using (GameHarness game = new GameHarness(EngineerWorld(0, true), tutorialDone: true))
        {
            string shown = OpenShipyard(game);
            Console.WriteLine(shown);
            Assert.Contains("Container1/EngineerTipsTxt [SpriteText] text=\"Engineer ready\"", shown);
            Assert.Contains("Container1/EngineerNameTxt [SpriteText] text=\"Junior engineer\"", shown);
            Assert.Contains("Container1/EngineerDesTxt [SpriteText] text=\"Draw for 120 honor\"", shown);
            Assert.Contains("Hornblower", shown);
            Assert.Contains("Naval gun", shown);

            game.Player.Execute("tap " + Engineer + "ItemBtn");
            // A ready engineer with a free draw sends the draw request straight from the tap, with
            // no confirm dialog in between.
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.Ship_Blueprint_Engineer_Draw_Req), 100));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIShipProduce").Contains("mShow3DTank/lable [SpriteText] text=\"Obtained: "), 200));
            Assert.DoesNotContain("GUIDialog", game.Player.Execute("windows"));
            // The new one-hour cooldown counts down from 60:00, so a few steps later the text
            // reads 00:59:5x, which the prefix ":59:5" matches.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIShipProduce").Contains("EngineerTipsTxt [SpriteText] text=\"Ready in :59:5"), 10));
        }
    }

    // This port has a shipyard (its sea area's blueprint sort): the blueprint window's retrieve
    // button closes the window and takes the player to it.
    [Fact]
    public void TheBlueprintWindowsRetrieveButtonLeadsToThePortsShipyard()
    {
        using (GameHarness game = new GameHarness(EngineerWorld(0, true), tutorialDone: true))
        {
            game.EnterPort();
            game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/jiandui/ButtonInvisible");
            game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_zhizao");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUINewCard>() != null, 60));
            game.Player.Execute("tap GUINewCard/RetreiveBlueprintBtn");
            // The shipyard window opens only after the cooldown request, which the next line
            // confirms was sent.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIShipProduce>() != null, 200));
            Assert.True(game.Got("GS", PacketOpcode.Ship_Blueprint_Engineer_Get_Cd_Time_Req));
        }
    }

    [Fact]
    public void AnEngineerCoolingDownCountsDownAndDrawsOnlyAfterTheConfirm()
    {
        // 3725000 ms is 3725 s, or one hour, two minutes and five seconds, so the tips text first
        // reads 01:02:05 and then 01:02:04 and so on, all matched by the prefix "Ready in
        // 01:02:0".
        using (GameHarness game = new GameHarness(EngineerWorld(3725000, false), tutorialDone: true))
        {
            OpenShipyard(game);
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIShipProduce").Contains("EngineerTipsTxt [SpriteText] text=\"Ready in 01:02:0"), 100));
            game.Player.Execute("tap " + Engineer + "ItemBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("windows").Contains("GUIDialog"), 60));
            Assert.Contains("Draw for 120 honor", game.Player.Execute("show GUIDialog"));
            // Ten idle steps with the dialog open show that no draw request leaves before the
            // confirm.
            game.RunUntil(() => false, 10);
            Assert.False(game.Got("GS", PacketOpcode.Ship_Blueprint_Engineer_Draw_Req));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.Ship_Blueprint_Engineer_Draw_Req), 100));
        }
    }

    // ---- Blueprints ----

    [Fact]
    public void TheBlueprintWindowOpensFromTheMainScreenOnTheShipCardBagAndClosingTrimsTheCardBags()
    {
        using (GameHarness game = new GameHarness(GameHarness.ExampleWorld(), tutorialDone: true))
        {
            game.EnterPort();
            game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/jiandui/ButtonInvisible");
            game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_zhizao");
            // The wait needs the window to be both present and visible, not just created.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUINewCard>() != null && Globals.Instance.MGUIManager.GetGUIWindow<GUINewCard>().IsVisible, 60));
            string shown = game.Player.Execute("show GUINewCard");
            Console.WriteLine(shown);
            Assert.Contains("PackageTypeRadioBtn0 [UIRadioBtn]", shown);
            // Radio button 0, the first package type, starts selected.
            Assert.Contains("PackageTypeRadioBtn0 [UIRadioBtn] text=\"\" value=true", shown);

            game.Player.Execute("tap GUINewCard/FormRoot/UICloseBtn");
            // Closing the window has to send C2GS_CLEAN_UP_BAG_REQ at least three times, counted
            // over everything the server received.
            Assert.True(game.RunUntil(() => game.Server.Received.Count(r => r == "GS " + PacketOpcode.C2GS_CLEAN_UP_BAG_REQ) >= 3, 120));
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }
}
