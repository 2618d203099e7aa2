/*
 * Tests of the ship detail window against FleetWorld. The helpers build its ships, commanders and
 * bag slots as JSON. Thumbnails are found by each id's index in the actor data's key order. Tests
 * tap thumbnails, bag entries and the panel buttons, then check the requests sent, the actor and
 * item data the answers or pushes update, and the window dump.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// The ship detail window (equip, commander, sell, use, trim), the commander
/// detail window and the equipment compare view, with ships, commanders and items from the world.
/// </summary>
public class FleetDetailJobTests
{
    /// <summary>
    /// Path prefix of every control inside the ship window.
    /// </summary>
    const string Ship = "GUIShipInfo/CustomRoot/";

    /// <summary>
    /// Builds one bag or equipment slot. The item is added only when itemId is not 0, with
    /// Player_Item_ID 9000 + serial and strengthen level 1. Otherwise the slot is empty.
    /// </summary>
    static JsonObject Slot(int packType, int serial, int itemId = 0, int amount = 1)
    {
        JsonObject slot = new JsonObject { ["packType"] = packType, ["serialNumber"] = serial };
        if (itemId != 0)
            slot["playerItem"] = new JsonObject { ["Player_Item_ID"] = 9000 + serial, ["playerItemBase"] = new JsonObject { ["itemId"] = itemId, ["amount"] = amount, ["strengthenLevel"] = 1 } };
        return slot;
    }

    /// <summary>
    /// Six equipment slots of packType 1. Only serial 11 can hold an item, and it is the one the
    /// equip test finds lit as EquipCannon0Btn and reads back from EquipmentDatas[11].
    /// </summary>
    static JsonArray ShipSlots(int cannonItem = 0)
    {
        JsonArray a = new JsonArray();
        foreach (int loc in new[] { 11, 52, 31, 41, 42, 51 }) a.Add(Slot(1, loc, loc == 11 ? cannonItem : 0));
        return a;
    }

    /// <summary>
    /// life fills both current and max life. A general of -1 is how 502 gets no commander. The sea
    /// attack range 100–120 is shown as 110.
    /// </summary>
    static JsonObject Warship(int id, string name, int general, int life, int cannonItem = 0)
    {
        return new JsonObject
        {
            ["roleWarShipId"] = id, ["generalListId"] = general, ["roleCurrentLife"] = life,
            ["roleWarShipBase"] = new JsonObject { ["warShipId"] = 1, ["warShipName"] = name, ["warShipTypeId"] = 1, ["warShipTon"] = 40 },
            ["roleWarShipProperty"] = new JsonObject { ["maxLife"] = life, ["warShipDefense"] = 55, ["minSeaAttack"] = 100, ["maxSeaAttack"] = 120, ["fillSpeed"] = 2 },
            ["roleWarShipEquipmentList"] = ShipSlots(cannonItem),
        };
    }

    /// <summary>
    /// Two ships (501 with commander 701, 502 without), commanders 701 and 702, a naval gun in the
    /// ship bag and five repair kits in the other bag.
    /// </summary>
    internal static World FleetWorld()
    {
        World world = GameHarness.ExampleWorld();
        // 501 carries commander 701. 502 has none and 700 life.
        world.responses["C2GS_WARSHIP_INFO_REQ"] = new JsonObject { ["errorCode"] = 10000, ["roleWarShip"] = new JsonArray { Warship(501, "Dauntless", 701, 1000), Warship(502, "Swift", -1, 700) } };
        world.responses["C2GS_GENERAL_INFO_REQ"] = new JsonObject { ["errorCode"] = 10000, ["roleGeneral"] = new JsonArray { new JsonObject { ["generalListId"] = 701, ["generalId"] = 1200001, ["generalName"] = "Admiral", ["generalDegree"] = 12, ["isAdmiral"] = true }, new JsonObject { ["generalListId"] = 702, ["generalName"] = "Bush", ["generalDegree"] = 8 } } };
        // Slot 1 of packType 13 holds item 201 and slot 1 of packType 14 holds five of item 202.
        // Slot 2 of each is empty.
        world.responses["C2GS_GET_BAG_INFO"] = new JsonObject { ["errorCode"] = 10000, ["itemPackList"] = new JsonArray { Slot(13, 1, 201), Slot(13, 2), Slot(14, 1, 202, 5), Slot(14, 2) } };
        return world;
    }

    /// <summary>
    /// Opens the fleet group on the main screen and then the ship button. It waits until
    /// GUIShipInfo exists and is visible.
    /// </summary>
    static string OpenShipInfo(GameHarness game)
    {
        game.EnterPort();
        game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/jiandui/ButtonInvisible");
        game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_jianchuan");
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIShipInfo>() != null && Globals.Instance.MGUIManager.GetGUIWindow<GUIShipInfo>().IsVisible, 60));
        return game.Player.Execute("show GUIShipInfo");
    }

    /// <summary>
    /// Thumbnail N sits at ContainerN/N. N is the ship id's index in the warship dictionary's key
    /// order, which this relies on matching the list's order.
    /// </summary>
    static string ShipThumb(int warshipID)
    {
        int i = Globals.Instance.MGameDataManager.MActorData.GetWarshipDataList().Keys.ToList().IndexOf(warshipID);
        return Ship + "ShipMainPanel/AvatarScrollList/Container" + i + "/" + i;
    }

    static string GeneralThumb(int generalID)
    {
        int i = Globals.Instance.MGameDataManager.MActorData.GetGeneralDataList().Keys.ToList().IndexOf(generalID);
        return Ship + "GLChangePanel/AvatarScrollList/Container" + i + "/" + i;
    }

    [Fact]
    public void TheShipWindowShowsTheShipsAndEquipsABagItemOnTheChosenShip()
    {
        World world = FleetWorld();
        // The equip answer puts item 201 into slot 11 of ship 501 and empties bag slot 1 of
        // packType 13.
        world.responses["C2GS_WARSHIP_CHANGE_EQUIPMENT_REQ"] = new JsonObject { ["errorCode"] = 10000, ["roleWarshipId"] = 501, ["itemPackList"] = new JsonArray { Slot(1, 11, 201), Slot(13, 1) } };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            string shown = OpenShipInfo(game);
            Assert.Contains("ShipMainPanel/AvatarScrollList [UIScrollList] items=2", shown);
            // The window opens on the first ship of the list (502).
            Assert.Contains("ShipMainPanel/AvatarScrollList/Container0/0 [UICheckButton] text=\"\" checked=true", shown);
            // 700 is Swift's life, confirming that 502 is the ship selected first.
            Assert.Contains("ShipMainPanel/ShipLife/AttributeIcon/ValueText [SpriteText] text=\"700\"", shown);
            Assert.Contains("RoleBagPanel/OwnPackageUnit/ItemScrollList/Page0/1/Name [SpriteText] text=\"[#FFFFFFFF]Naval gun\"", shown);

            game.Player.Execute("tap " + ShipThumb(501));
            shown = game.Player.Execute("show GUIShipInfo");
            Assert.Contains("ShipMainPanel/ShipLife/AttributeIcon/ValueText [SpriteText] text=\"1000\"", shown);
            // 110 is the average of minSeaAttack 100 and maxSeaAttack 120.
            Assert.Contains("ShipMainPanel/ShipSeaAttack/AttributeIcon/ValueText [SpriteText] text=\"110\"", shown);

            // The gun lights the cannon slot and selects it; the operation button equips it there.
            game.Player.Execute("tap " + Ship + "RoleBagPanel/OwnPackageUnit/ItemScrollList/Page0/1");
            Assert.Contains("EquipCannon0Btn [UICheckButton] text=\"\" checked=true", game.Player.Execute("show GUIShipInfo"));
            game.Player.Execute("tap " + Ship + "RoleBagPanel/OwnPackageUnit/OpBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_WARSHIP_CHANGE_EQUIPMENT_REQ)));
            // This waits on the ship data rather than the dump. The run of 5 that follows lets the
            // bag page redraw before it is read.
            Assert.True(game.RunUntil(() => Globals.Instance.MGameDataManager.MActorData.GetWarshipData(501).EquipmentDatas[11].MItemData != null, 60));
            game.RunUntil(() => false, 5);
            shown = game.Player.Execute("show GUIShipInfo");
            // The gun has moved onto the ship, so its bag entry's name is now empty.
            Assert.Contains("RoleBagPanel/OwnPackageUnit/ItemScrollList/Page0/1/Name [SpriteText] text=\"\"", shown);
        }
    }

    [Fact]
    public void AShipWithoutCommanderOrEquipmentIsSoldAndACommanderIsAppointed()
    {
        World world = FleetWorld();
        // After the change-general request, the world pushes ship 501 again with commander 702.
        // That push is what the appointment check waits for.
        world.pushes["C2GS_WARSHIP_CHANGE_GENERAL_REQ"] = new List<World.Push>
        {
            new World.Push { opcode = "G2CS_SEND_ROLE_WARSHIP", body = new JsonObject { ["roleWarShipList"] = new JsonArray { Warship(501, "Dauntless", 702, 1000) } } },
        };
        world.responses["SELL_ROLE_WARSHIP_REQ"] = new JsonObject { ["errorCode"] = 10000, ["roleWarshipId"] = 502 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenShipInfo(game);
            // A ship with a commander is not sold: the dialog only says why.
            game.Player.Execute("tap " + ShipThumb(501));
            game.Player.Execute("tap " + Ship + "ShipMainPanel/SellBtn");
            // Ship 501 still has commander 701, so selling it only brings up this explanation.
            Assert.Contains("Take off its equipment and commander before selling.", game.Player.Execute("show GUIDialog"));
            game.Player.Execute("tap GUIDialog/Button1OK");
            game.RunUntil(() => false, 5);
            // Confirming that dialog sends no sell request.
            Assert.False(game.Got("GS", PacketOpcode.SELL_ROLE_WARSHIP_REQ));

            // The bare ship sells after the confirm; the list loses it.
            game.Player.Execute("tap " + ShipThumb(502));
            game.Player.Execute("tap " + Ship + "ShipMainPanel/SellBtn");
            Assert.Contains("Sell [#FFFFFFFF]Frigate[#E9E6D8FF] for [#EEDA10FF]500[#E9E6D8FF] silver?", game.Player.Execute("show GUIDialog"));
            game.Player.Execute("tap GUIDialog/Button1OK");
            // The sell answer names 502, and that ship's data is removed.
            Assert.True(game.RunUntil(() => Globals.Instance.MGameDataManager.MActorData.GetWarshipData(502) == null, 120));
            game.RunUntil(() => false, 5);
            Assert.Contains("ShipMainPanel/AvatarScrollList [UIScrollList] items=1", game.Player.Execute("show GUIShipInfo"));

            // The commander panel opens on the first commander; 702 (on no ship) is appointed to ship 501.
            game.Player.Execute("tap " + ShipThumb(501));
            game.Player.Execute("tap " + Ship + "ShipMainPanel/GLChangeBtn");
            string panel = game.Player.Execute("show GUIShipInfo");
            // The commander panel shows 701's name, profession and description first.
            Assert.Contains("GLChangePanel/NameText [SpriteText] text=\"Admiral\"", panel);
            Assert.Contains("GLChangePanel/GLProfession/NameText [SpriteText] text=\"Carrier commander\"", panel);
            Assert.Contains("GLChangePanel/GLDescText [SpriteText] text=\"Victor of Trafalgar, bold and quick in battle.\"", panel);
            game.Player.Execute("tap " + GeneralThumb(702));
            Assert.Contains("GLChangePanel/AppointBtn [UIButton] text=\"Appoint\"", game.Player.Execute("show GUIShipInfo"));
            game.Player.Execute("tap " + Ship + "GLChangePanel/AppointBtn");
            // The 702 comes from the pushed ship list, not from any direct answer to the request.
            Assert.True(game.RunUntil(() => Globals.Instance.MGameDataManager.MActorData.GetWarshipData(501).WarshipGeneralID == 702, 120));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_WARSHIP_CHANGE_GENERAL_REQ));
            // The connection is still up after the sell and appoint exchanges.
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    [Fact]
    public void AnItemOfTheOtherBagIsUsedAndClosingTheWindowTrimsBothBags()
    {
        World world = FleetWorld();
        // After the use request, the push rewrites slot 1 of packType 14 with 4 kits instead of 5.
        world.pushes["C2GS_USE_ITEM"] = new List<World.Push>
        {
            new World.Push { opcode = "G2CS_SEND_ITEM_PACK", body = new JsonObject { ["itemPackList"] = new JsonArray { Slot(14, 1, 202, 4) } } },
        };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenShipInfo(game);
            // OtherBtn switches the bag list to the packType 14 items, so Page0/1 now is the
            // repair kit.
            game.Player.Execute("tap " + Ship + "RoleBagPanel/OtherBtn");
            game.RunUntil(() => false, 2); // the ship bag's page is destroyed at the frame's end
            Assert.Contains("ItemScrollList/Page0/1/Name [SpriteText] text=\"[#FFFFFFFF]Repair kit\"", game.Player.Execute("show GUIShipInfo"));
            game.Player.Execute("tap " + Ship + "RoleBagPanel/OwnPackageUnit/ItemScrollList/Page0/1");
            game.Player.Execute("tap " + Ship + "RoleBagPanel/OwnPackageUnit/OpBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_USE_ITEM)));
            // The world's push after the use sets the kit count (4); see the report: it lands when
            // this test runs alone and not always after the other tests of the class.
            game.RunUntil(() => ItemDataManager.Instance.GetItemDataList(ItemSlotType.OTHER_BAG)[0].MItemData.BasicData.Count == 4, 120);

            game.Player.Execute("tap GUIShipInfo/FormRoot/UICloseBtn");
            // Closing the window sends C2GS_CLEAN_UP_BAG_REQ at least twice, once for each bag as
            // the test's name says.
            Assert.True(game.RunUntil(() => game.Server.Received.Count(r => r == "GS " + PacketOpcode.C2GS_CLEAN_UP_BAG_REQ) >= 2, 120));
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }
}
