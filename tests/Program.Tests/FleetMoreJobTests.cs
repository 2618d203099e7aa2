/*
 * Drives the game through a harness against a scripted server to cover commander training and
 * potions, equipment strengthening and its cooldown, the shop, the black market and putting a ship
 * on a formation place. Each test starts from FleetDetailJobTests.FleetWorld and overrides entries
 * in its responses table, keyed by request name. Some tests also add pushes that are sent with an
 * answer. Slot and Warship build the item and ship JSON that these answers carry. A test taps UI
 * paths, waits with RunUntil for a sent packet or for shown text, and then checks both the
 * window's "show" dump and the client's data. Each test ends by asserting that the game-server
 * connection is still up.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// The commander window (training), a ship put on a
/// formation place, equipment strengthening with its cooldown, the shop and the black market.
/// </summary>
public class FleetMoreJobTests
{
    /// <summary>
    /// Path prefixes under each window's CustomRoot, joined with a child path to form tap targets.
    /// </summary>
    const string General = "GUIGeneralInfo/CustomRoot/";
    const string Reinforce = "GUIReinforce/CustomRoot/";

    /// <summary>
    /// Builds one pack slot. Player_Item_ID is 9000 plus the serial, so slots with different
    /// serials get different ids. For example, Slot(5, 1, 202, 1) yields id 9001 holding item 202,
    /// amount 1, level 1.
    /// </summary>
    static JsonObject Slot(int packType, int serial, int itemId = 0, int amount = 1, int level = 1)
    {
        JsonObject slot = new JsonObject { ["packType"] = packType, ["serialNumber"] = serial };
        // With itemId 0 the slot gets no playerItem key at all, which leaves the place empty.
        if (itemId != 0)
            slot["playerItem"] = new JsonObject { ["Player_Item_ID"] = 9000 + serial, ["playerItemBase"] = new JsonObject { ["itemId"] = itemId, ["amount"] = amount, ["strengthenLevel"] = level } };
        return slot;
    }

    /// <summary>
    /// Builds a ship with 1000 max life and 800 current life, plus six equipment slots. Only slot
    /// 11 can hold an item, and only when cannonItem is not 0. With cannonItem 0 every slot is
    /// empty.
    /// </summary>
    static JsonObject Warship(int id, string name, int general, int cannonItem, int cannonLevel = 1)
    {
        JsonArray slots = new JsonArray();
        // The strengthening test later reads EquipmentDatas[11], which is the slot made here with
        // serial 11.
        foreach (int loc in new[] { 11, 52, 31, 41, 42, 51 })
        {
            // Slot 11 gets the gun at cannonLevel. For example, Warship(501, "Dauntless", 701,
            // 203, 2) puts item 203 at level 2 there.
            JsonObject slot = loc == 11 && cannonItem != 0 ? Slot(1, loc, cannonItem, 1, cannonLevel) : Slot(1, loc);
            slots.Add(slot);
        }
        return new JsonObject
        {
            ["roleWarShipId"] = id, ["generalListId"] = general, ["roleCurrentLife"] = 800,
            ["roleWarShipBase"] = new JsonObject { ["warShipId"] = 1, ["warShipName"] = name, ["warShipTypeId"] = 1, ["warShipTon"] = 40 },
            ["roleWarShipProperty"] = new JsonObject { ["maxLife"] = 1000, ["warShipDefense"] = 55, ["minSeaAttack"] = 100, ["maxSeaAttack"] = 120, ["fillSpeed"] = 2 },
            ["roleWarShipEquipmentList"] = slots,
        };
    }

    // ---------------------------------------------------------------- the commander window

    static string GeneralThumb(int generalID)
    {
        // Finds the commander's position in the key order of the general list and uses it twice,
        // as ContainerN/N. If 701 is the second key, the path ends in "Container1/1". If the id is
        // absent, IndexOf gives -1 and the path holds "-1".
        int i = Globals.Instance.MGameDataManager.MActorData.GetGeneralDataList().Keys.ToList().IndexOf(generalID);
        return General + "GLMainPanel/AvatarScrollList/Container" + i + "/" + i;
    }

    [Fact]
    public void TheCommanderWindowOpensAndTrainingIsAskedForAndSaved()
    {
        World world = FleetDetailJobTests.FleetWorld();
        // The modify answer carries the change (+3, -1, 0), which the panel shows as a coloured
        // "+3" and "-1". The save answer's totals (53, 39, 40) are what the commander holds after
        // saving.
        world.responses["C2GS_FOSTER_MOD_REQ"] = new JsonObject { ["errorCode"] = 10000, ["generalId"] = 701, ["modCommand"] = 3, ["modIntelligence"] = -1, ["modChivalrous"] = 0, ["totalCommand"] = 3, ["totalIntelligence"] = 0, ["totalChivalrous"] = 0 };
        world.responses["C2GS_FOSTER_SAVE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["generalId"] = 701, ["modCommand"] = 3, ["modIntelligence"] = -1, ["modChivalrous"] = 0, ["totalCommand"] = 53, ["totalIntelligence"] = 39, ["totalChivalrous"] = 40 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            // Opens the commander window through its "Btn_peiyang" button and returns the window
            // dump that the asserts below read.
            string shown = GearJobTests.OpenCommander(game, "Btn_peiyang");
            Assert.Contains("GLMainPanel/AvatarScrollList [UIScrollList] items=2", shown);
            Assert.Contains("GLMainPanel/MoneyText [SpriteText] text=\"52,000\"", shown);
            Assert.Contains("GLTrainPanel/SaveBtn [UIButton]", shown);
            // The commanders carry the server's names and levels; the GM push raised the admiral's.
            Assert.Contains("GLInfoUnit/NameText [SpriteText] text=\"Admiral\"", shown);
            Assert.Contains("GLInfoUnit/LevelText [SpriteText] text=\"13 Lv\"", shown);

            // Commander 701 is chosen; a training way asks the server for the change.
            game.Player.Execute("tap " + GeneralThumb(701));
            game.Player.Execute("tap " + General + "GLTrainPanel/TrainBtns1");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_FOSTER_MOD_REQ)));
            // A positive change is shown green with a plus sign.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIGeneralInfo").Contains("GLTrainPanel/CommandModText [SpriteText] text=\"" + GUIFontColor.PureGreen + "+3\"")));
            // A negative change is shown red with its minus sign.
            Assert.Contains("GLTrainPanel/IntelligenceModText [SpriteText] text=\"" + GUIFontColor.PureRed + "-1\"", game.Player.Execute("show GUIGeneralInfo"));

            // Saving keeps the change: the commander's properties become the totals.
            game.Player.Execute("tap " + General + "GLTrainPanel/SaveBtn");
            // Command only becomes 53 once the save answer's totalCommand has been applied.
            Assert.True(game.RunUntil(() => Globals.Instance.MGameDataManager.MActorData.GetGeneralData(701).PropertyData.Command == 53));
            // The condition never holds, so this only lets a fixed short run pass so the window
            // can redraw before it is read. The result is ignored.
            game.RunUntil(() => false, 2);
            shown = game.Player.Execute("show GUIGeneralInfo");
            Assert.Contains("GLTrainPanel/CommandText [SpriteText] text=\"53\"", shown);
            // After saving, the pending change text is empty again.
            Assert.Contains("GLTrainPanel/CommandModText [SpriteText] text=\"\"", shown);
            Assert.Contains("GLInfoUnit/GLCommand/ValueText [SpriteText] text=\"53\"", shown);
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    [Fact]
    public void ARefusedTrainingShowsTheErrorAndSaveSendsNothing()
    {
        World world = FleetDetailJobTests.FleetWorld();
        // The modify request is answered with an errorCode other than the one the accepted cases
        // use.
        world.responses["C2GS_FOSTER_MOD_REQ"] = new JsonObject { ["errorCode"] = 20006 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            // This test opens the window through the commander group's equipment button, then
            // switches to training with TrainBtn.
            game.EnterPort();
            game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/junguan/ButtonInvisible");
            game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/junguan/group/Btn_zhuangbei");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIGeneralInfo>() != null, 60));
            game.Player.Execute("tap " + General + "GLMainPanel/TrainBtn");
            game.Player.Execute("tap " + General + "GLTrainPanel/TrainBtns0");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_FOSTER_MOD_REQ)));
            // Gives the refused answer time to be handled before Save is tapped.
            game.RunUntil(() => false, 10);
            game.Player.Execute("tap " + General + "GLTrainPanel/SaveBtn");
            game.RunUntil(() => false, 10);
            // After a refused change, tapping Save must not produce a save request.
            Assert.False(game.Got("GS", PacketOpcode.C2GS_FOSTER_SAVE_REQ));
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    [Fact]
    public void APotionNotInTheBagIsBoughtAtItsShownPriceAfterTheDialog()
    {
        using (GameHarness game = new GameHarness(FleetDetailJobTests.FleetWorld(), tutorialDone: true))
        {
            string shown = GearJobTests.OpenCommander(game, "Btn_yaoji");
            // Each potion's price is shown in its row and is later the amount quoted in the
            // dialog.
            Assert.Contains("GLPotionPanel/Potions0/Price [SpriteText] text=\"10\"", shown);
            Assert.Contains("GLPotionPanel/Potions1/Price [SpriteText] text=\"20\"", shown);

            // None in the bag: using it asks first, at its price; OK buys it.
            game.Player.Execute("tap " + General + "GLPotionPanel/Potions1/Btn");
            game.Player.Execute("tap " + General + "GLPotionPanel/UsePotionBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Large potion"), 60));
            // The dialog quotes the price 20 inside colour markup.
            Assert.Contains("[#EEDA10FF]20", game.Player.Execute("show GUIDialog"));
            // While the dialog waits for an answer, the use request has not been sent.
            game.RunUntil(() => false, 5);
            Assert.False(game.Got("GS", PacketOpcode.GENERAL_USE_PHARMACY_REQ));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.GENERAL_USE_PHARMACY_REQ)));
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    // ---------------------------------------------------------------- equipment strengthening

    static World ReinforceWorld(int vip = 0)
    {
        World world = FleetDetailJobTests.FleetWorld();
        world.responses["C2GS_WARSHIP_INFO_REQ"] = new JsonObject { ["errorCode"] = 10000, ["roleWarShip"] = new JsonArray { Warship(501, "Dauntless", 701, 203), Warship(502, "Swift", -1, 0) } };
        // This edits the login answer inside the world returned by FleetWorld, before the harness
        // starts with it.
        world.responses["C2GS_LOGIN_GAME_SERVER_REQ"]["playerRole"]["playerRoleVip"]["vipDegree"] = vip;
        return world;
    }

    /// <summary>
    /// Opens strengthening through the fleet group and waits until the window exists and is
    /// visible. It then returns the dump.
    /// </summary>
    static string OpenReinforce(GameHarness game)
    {
        game.EnterPort();
        game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/jiandui/ButtonInvisible");
        game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_qianghua");
        // Waiting for existence alone is not enough, because the asserts need the window to be
        // visible.
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIReinforce>() != null && Globals.Instance.MGUIManager.GetGUIWindow<GUIReinforce>().IsVisible, 60));
        return game.Player.Execute("show GUIReinforce");
    }

    [Fact]
    public void AShipGunIsReinforcedAndTheCooldownCountsDown()
    {
        World world = ReinforceWorld();
        // The answer sets a cooling end time of 125000. The push sends ship 501 again with the gun
        // at level 2, which is where the new level reaches the client.
        world.responses["C2GS_EQUIPMENT_REINFORCE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["coolingEndTime"] = 125000, ["isBang"] = false, ["roleWarShipId"] = 501 };
        world.pushes["C2GS_EQUIPMENT_REINFORCE_REQ"] = new List<World.Push>
        {
            new World.Push { opcode = "G2CS_SEND_ROLE_WARSHIP", before = true, body = new JsonObject { ["roleWarShipList"] = new JsonArray { Warship(501, "Dauntless", 701, 203, 2) } } },
        };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            string shown = OpenReinforce(game);
            // Only ship 501 carries a gun that can be strengthened; it and its gun are chosen.
            Assert.Contains("ScrollListShip [UIScrollList] items=1", shown);
            // The name text is split over two checks because the colour prefix in front of the
            // name is not matched.
            Assert.Contains("BackGround22/name [SpriteText] text=\"", shown);
            Assert.Contains("Heavy gun\"", shown);
            Assert.Contains("BackGround22/level [SpriteText] text=\"+1\"", shown);
            Assert.Contains("PackedSprite14A1/SpriteText [SpriteText] text=\"Damage  +110  (+12)\"", shown);
            Assert.Contains("PackedSprite14A4/SpriteText [SpriteText] text=\"Cost: 500\"", shown);
            Assert.Contains("Button1 [UIButton] text=\"Reinforce\"", shown);

            game.Player.Execute("tap " + Reinforce + "Button1");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_EQUIPMENT_REINFORCE_REQ)));
            // The cooldown only starts after the answer has been handled.
            Assert.True(game.RunUntil(() => Globals.Instance.MReinForceManager.isTimeGoing, 120));
            // The gun's new level came with the ship push.
            Assert.True(game.RunUntil(() => Globals.Instance.MGameDataManager.MActorData.GetWarshipData(501).EquipmentDatas[11].MItemData.StrengthenData.StrengthenLevel == 2, 120));
            Assert.Contains("BackGround22/level [SpriteText] text=\"+2\"", game.Player.Execute("show GUIReinforce"));
            // The prefix matches 125000 read as milliseconds (02:05). It still matches after the
            // 2000 drop checked below (02:03).
            Assert.Contains("TextCDTime [SpriteText] text=\"Cooldown 02:0", game.Player.Execute("show GUIReinforce"));
            long before = Globals.Instance.MReinForceManager.coolingEndTime;
            // Waits for at least 2000 to be counted off. The assert after it fails if that did not
            // happen within the limit.
            game.RunUntil(() => Globals.Instance.MReinForceManager.coolingEndTime <= before - 2000, 600);
            Assert.True(Globals.Instance.MReinForceManager.coolingEndTime <= before - 2000);
            Assert.Contains("Cooldown 02:0", game.Player.Execute("show GUIReinforce"));
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    [Fact]
    public void WithoutTheMoneyNothingIsSentAndBatchAsksThePriceFirst()
    {
        World world = ReinforceWorld(vip: 2);
        // Money of 300 is below the 500 cost shown for a single reinforce.
        world.responses["C2GS_LOGIN_GAME_SERVER_REQ"]["playerRole"]["playerRoleWealth"]["roleMoney"] = 300;
        // The batch price of 2600 is what the dialog must show.
        world.responses["EQUIPMENT_BATCH_REINFORCE_INFO_REQ"] = new JsonObject { ["errorCode"] = 10000, ["costMoney"] = 2600 };
        world.responses["EQUIPMENT_BATCH_REINFORCE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["roleWarShipId"] = 501 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenReinforce(game);
            // With too little money, tapping Reinforce sends no request.
            game.Player.Execute("tap " + Reinforce + "Button1");
            game.RunUntil(() => false, 10);
            Assert.False(game.Got("GS", PacketOpcode.C2GS_EQUIPMENT_REINFORCE_REQ));

            // Batch (VIP 2): the price is asked, shown in the dialog, and the batch sent on OK.
            game.Player.Execute("tap " + Reinforce + "ButtonBatch");
            // The batch button first asks for the price, and only the answer opens the dialog.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>() != null, 120));
            Assert.True(game.Got("GS", PacketOpcode.EQUIPMENT_BATCH_REINFORCE_INFO_REQ));
            Assert.Contains("2600", game.Player.Execute("show GUIDialog"));
            game.Player.Execute("tap GUIDialog/Button1OK");
            // Only OK sends the batch request itself.
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.EQUIPMENT_BATCH_REINFORCE_REQ)));
            game.RunUntil(() => false, 10);
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    // ---------------------------------------------------------------- the shop and the black market

    static World ShopWorld()
    {
        // The shop offers items 201 and 202 in pack type 5. Buying returns item 201 at serial 2 of
        // pack type 13.
        World world = FleetDetailJobTests.FleetWorld();
        world.responses["C2GS_GET_SHOP_INFO"] = new JsonObject { ["errorCode"] = 10000, ["itemPackList"] = new JsonArray { Slot(5, 0, 201), Slot(5, 1, 202, 1) } };
        world.responses["C2GS_BUY_ITEM"] = new JsonObject { ["errorCode"] = 10000, ["ItemPackList"] = new JsonArray { Slot(13, 2, 201) } };
        // DeepClone copies the role, so setting 49000 leaves the login answer's money alone.
        // Without the copy, the shop would open showing 49,000 instead of 52,000.
        JsonObject role = (JsonObject)world.responses["C2GS_LOGIN_GAME_SERVER_REQ"]["playerRole"].DeepClone();
        role["playerRoleWealth"]["roleMoney"] = 49000;
        // The role push after buying is what lowers the shown money.
        world.pushes["C2GS_BUY_ITEM"] = new List<World.Push> { new World.Push { opcode = "G2CS_SEND_PLAYER_ROLE", body = new JsonObject { ["playerRole"] = role } } };
        return world;
    }

    [Fact]
    public void TheShopListsItsGoodsAndABoughtGunLandsInTheBagAndTheMoneyFalls()
    {
        using (GameHarness game = new GameHarness(ShopWorld(), tutorialDone: true))
        {
            game.EnterPort();
            // Touching the materials centre opens the shop.
            game.TouchBuilding(EBuildingType.MATERIALS_CENTRE);
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUINewShop>() != null, 120));
            game.RunUntil(() => false, 2);
            string shown = game.Player.Execute("show GUINewShop");
            Assert.Contains("m_shopPackageUnit/ItemScrollList/Page0/0/Name [SpriteText] text=\"[#FFFFFFFF]Naval gun\"", shown);
            Assert.Contains("m_shopPackageUnit/ItemScrollList/Page0/1/Name [SpriteText] text=\"[#FFFFFFFF]Repair kit\"", shown);
            Assert.Contains("m_ownPackageUnit/ItemScrollList/Page0/1/Name [SpriteText] text=\"[#FFFFFFFF]Naval gun\"", shown);
            Assert.Contains("m_ownMoneyText [SpriteText] text=\"52,000\"", shown);

            // Pressing the first shop entry selects the naval gun, then the buy button sends the
            // purchase.
            game.Player.Execute("tap GUINewShop/CustomRoot/m_shopPackageUnit/ItemScrollList/Page0/0");
            game.Player.Execute("tap GUINewShop/CustomRoot/m_buyButton");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_BUY_ITEM)));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUINewShop").Contains("m_ownMoneyText [SpriteText] text=\"49,000\""), 120));
            // Slot 2 of the ship bag is the serial given in the buy answer.
            Assert.True(game.RunUntil(() => ItemDataManager.Instance.GetItemData(ItemSlotType.SHIP_BAG, 2).MItemData != null));
            // The own list is drawn again when its tab is chosen again.
            game.Player.Execute("tap GUINewShop/CustomRoot/m_ownPackageRadioBtn1");
            game.Player.Execute("tap GUINewShop/CustomRoot/m_ownPackageRadioBtn0");
            game.RunUntil(() => false, 2);
            Assert.Contains("m_ownPackageUnit/ItemScrollList/Page0/2/Name [SpriteText] text=\"[#FFFFFFFF]Naval gun\"", game.Player.Execute("show GUINewShop"));
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    [Fact]
    public void TheBlackMarketShowsTheShopGoodsAndBuysThePressedOne()
    {
        using (GameHarness game = new GameHarness(ShopWorld(), tutorialDone: true))
        {
            game.EnterPort();
            game.TouchBuilding(EBuildingType.MATERIALS_CENTRE);
            // Waits until both shop goods are loaded, since the black market lists the same goods.
            Assert.True(game.RunUntil(() => ItemDataManager.Instance.GetItemDataList(ItemSlotType.SHOP).Count == 2, 120));
            // No code opens the black market: it is created as its callers would, then filled.
            Globals.Instance.MGUIManager.CreateWindow<GUIBlackMarket>(gui => gui.UpdateData());
            // The scroll list counts one item, Page0, which holds both goods as 0 and 1.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIBlackMarket").Contains("items=1"), 60));
            string shown = game.Player.Execute("show GUIBlackMarket");
            Assert.Contains("ScrollListPanel [UIScrollList] items=1", shown);
            Assert.Contains("ScrollListPanel/Page0/0/Count [SpriteText] text=\"1\"", shown);
            Assert.Contains("ScrollListPanel/Page0/1 [UIButton]", shown);

            // The buy button buys nothing before an item is pressed.
            game.Player.Execute("tap GUIBlackMarket/BuyBtn");
            game.RunUntil(() => false, 5);
            Assert.False(game.Got("GS", PacketOpcode.C2GS_BUY_ITEM));
            game.Player.Execute("tap GUIBlackMarket/ScrollListPanel/Page0/0");
            game.Player.Execute("tap GUIBlackMarket/BuyBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_BUY_ITEM)));
            // The bought gun lands in bag slot 2, just as it does in the shop test.
            Assert.True(game.RunUntil(() => ItemDataManager.Instance.GetItemData(ItemSlotType.SHIP_BAG, 2).MItemData != null, 120));
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    // ---------------------------------------------------------------- ship places

    [Fact]
    public void ATappedFormationPlaceTakesTheNextShipAndTheAnswerShowsIt()
    {
        World world = FleetDetailJobTests.FleetWorld();
        // Formation 601 (type 1) has ship 501 on place 1 and -1 on place 4. The change answer puts
        // ship 502 on place 4.
        world.responses["C2GS_FORMATION_GETROLEFORMATIONLIST_REQ"] = new JsonObject
        {
            ["errorCode"] = 10000,
            ["roleFormationList"] = new JsonArray { FleetServiceJobTests.Formation(1, 601, true, 1, 501, 4, -1) },
        };
        world.responses["C2GS_FORMATION_CHANGE_WARSHIP_REQ"] = new JsonObject { ["errorCode"] = 10000, ["roleFormation"] = FleetServiceJobTests.Formation(1, 601, true, 1, 501, 4, 502) };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            // The formation list arrives while entering the port, before the window is opened.
            Assert.True(game.RunUntil(() => Globals.Instance.MGameDataManager.MActorData.MHoldFormationDataList.Count == 1));
            game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/zhanshu/ButtonInvisible");
            game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/zhanshu/group/Btn_zhenxing");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIFormation>() != null, 60));
            game.RunUntil(() => false, 2);
            string shown = game.Player.Execute("show GUIFormation");
            // Ship 501 stands on place 1 (its icon and life show); place 4 is empty.
            Assert.Contains("FormationCells1/ShipSprite [PackedSprite]", shown);
            Assert.Contains("FormationCells1/Blood [UIProgressBar] value=1", shown);
            Assert.DoesNotContain("FormationCells4/ShipSprite", shown);

            // Place 4 is empty: the next ship not yet placed (502) goes there.
            game.Player.Execute("tap GUIFormation/CustomRoot/FormationCell/FormationCells4");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_FORMATION_CHANGE_WARSHIP_REQ)));
            // Place 4 only shows a life bar once the change answer has been applied.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIFormation").Contains("FormationCells4/Blood [UIProgressBar] value=1"), 120));
            // The formation list is indexed with 1 although it holds one entry, so it is keyed by
            // the formation type and not by position.
            Assert.Equal(502, Globals.Instance.MGameDataManager.MActorData.MHoldFormationDataList[1]._dictFormationLocationShip[4]);
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }
}
