/*
 * Drives the program through the commander, army-soul and ship-card screens by tapping widget
 * paths and reading `show` dumps, against worlds built from the example world. Each world has
 * scripted answers and follow-up pushes keyed by request name. Slot builds every bag or equipment
 * entry. GearWorld, SoulWorld and CardWorld set the general-info and bag answers, and each test
 * adds the answer and pushes for the request it expects. OpenCommander, OpenSouls and
 * OpenBlueprints enter the port and open their window, so they come first in a test; ReopenSouls
 * only works once OpenSouls has run. The tests then check, in various mixes, whether Got saw the
 * request, how the widgets were redrawn, and what the game's data managers now hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// Commander equipment and potions; army souls put on a commander, swallowed, one-key swallow;
/// blueprint compose and card breakthrough; all from the main screen.
/// </summary>
public class GearJobTests
{
    /// <summary>
    /// Prefix of every widget path inside the commander window; Bag and Weapon below extend it.
    /// </summary>
    const string General = "GUIGeneralInfo/CustomRoot/";

    /// <summary>
    /// One entry of an item pack list in the server's JSON shape. An itemId of 0 leaves out
    /// playerItem entirely, which is how these tests describe an empty slot, or a slot that a later
    /// push empties.
    /// </summary>
    static JsonObject Slot(int packType, int serial, int itemId = 0, int amount = 1)
    {
        JsonObject slot = new JsonObject { ["packType"] = packType, ["serialNumber"] = serial };
        // The item id is unique per pack type and serial while the serial stays below 100; for
        // example Slot(12, 2, 222) gets 9000 + 12 * 100 + 2 = 10202. The strengthen level is fixed
        // at 1.
        if (itemId != 0)
            slot["playerItem"] = new JsonObject { ["Player_Item_ID"] = 9000 + packType * 100 + serial, ["playerItemBase"] = new JsonObject { ["itemId"] = itemId, ["amount"] = amount, ["strengthenLevel"] = 1 } };
        return slot;
    }

    // Commander 701 with six empty equipment slots; the general bag holds a sabre and a command
    // potion.
    static World GearWorld()
    {
        World world = GameHarness.ExampleWorld();
        JsonArray equipment = new JsonArray();
        // Pack type 2 holds the commander's equipment; serials 1 to 6 all start empty, and the
        // change answers later put the sabre into serial 1.
        for (int loc = 1; loc <= 6; loc++) equipment.Add(Slot(2, loc));
        // Replaces the example world's general-info answer as a whole, so commander 701 is the
        // only commander listed.
        world.responses["C2GS_GENERAL_INFO_REQ"] = new JsonObject { ["errorCode"] = 10000, ["roleGeneral"] = new JsonArray { new JsonObject { ["generalListId"] = 701, ["roleGeneralEquipmentList"] = equipment } } };
        // Pack type 12 is the general bag: serial 1 the sabre, serial 2 the potion (item 222),
        // serial 3 empty. The tests tap serials 1 and 2 as rows Page0/1 and Page0/2.
        world.responses["C2GS_GET_BAG_INFO"] = new JsonObject { ["errorCode"] = 10000, ["itemPackList"] = new JsonArray { Sabre(12, 1), Slot(12, 2, 222), Slot(12, 3) } };
        return world;
    }

    /// <summary>
    /// Enters the port, opens the commander group on the main screen (its invisible button first,
    /// then the named entry), and waits up to 60 frames for the commander window to become visible.
    /// Returns the first dump of that window.
    /// </summary>
    internal static string OpenCommander(GameHarness game, string button)
    {
        game.EnterPort();
        game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/junguan/ButtonInvisible");
        game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/junguan/group/" + button);
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIGeneralInfo>() != null && Globals.Instance.MGUIManager.GetGUIWindow<GUIGeneralInfo>().IsVisible, 60));
        // A condition that never holds turns RunUntil into a fixed wait: exactly three frames run
        // before the dump, and the false result is ignored.
        game.RunUntil(() => false, 3);
        return game.Player.Execute("show GUIGeneralInfo");
    }

    // The sabre carries +5 command.
    static JsonObject Sabre(int packType, int serial)
    {
        // Built like any other slot with item 221, plus the property block whose generalCommand of
        // 5 is the gain the screen later shows in ChangeValueText.
        JsonObject slot = Slot(packType, serial, 221);
        slot["playerItem"]["playerItemProperty"] = new JsonObject { ["generalCommand"] = 5 };
        return slot;
    }

    const string Bag = General + "RoleBagPanel/OwnPackageUnit/";
    const string Weapon = General + "GLMainPanel/GLInfoUnit/WeaponIconBtn";

    [Fact]
    public void ASabreFromTheGeneralBagIsPutOnTheCommanderAndTakenOffAgain()
    {
        // The first change answer moves the sabre into commander slot 2/1 and empties general bag
        // serial 1.
        World world = GearWorld();
        world.responses["C2GS_CHANGE_GENERAL_EQUIP_REQ"] = new JsonObject { ["errorCode"] = 10000, ["generalListId"] = 701, ["itemPackList"] = new JsonArray { Sabre(2, 1), Slot(12, 1) } };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            string shown = OpenCommander(game, "Btn_zhuangbei");
            // Before any change, the weapon slot shows its disabled picture and bag row 1 shows
            // the sabre's name after its colour prefix.
            Assert.Contains("WeaponIconBtn/Icon [PackedSprite] sprite anim=\"Dress1_Weapon_Disable\"", shown);
            Assert.Contains("OwnPackageUnit/ItemScrollList/Page0/1/Name [SpriteText] text=\"[#FFFFFFFF]Officer's sabre\"", shown);

            // The sabre is tapped: the commander's weapon slot is chosen and the gain is shown.
            game.Player.Execute("tap " + Bag + "ItemScrollList/Page0/1");
            shown = game.Player.Execute("show GUIGeneralInfo");
            // Several checks end in \n to pin the end of the dump line; a widget whose state is
            // followed by the hidden suffix would not match.
            Assert.Contains("WeaponIconBtn [UICheckButton] text=\"\" checked=true", shown);
            Assert.Contains("WeaponIconBtn/HighLight [PackedSprite] sprite\n", shown);
            Assert.Contains("GLCommand/ChangeValueText [SpriteText] text=\"5\"", shown);
            Assert.Contains("OwnPackageUnit/OpBtn [UIButton] text=\"\" state=NORMAL\n", shown);
            game.Player.Execute("tap " + Bag + "OpBtn");
            // Waits up to 120 frames for the answer to be applied, which shows when the weapon
            // icon switches to the sabre's own animation.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIGeneralInfo").Contains("WeaponIconBtn/Icon [PackedSprite] sprite anim=\"GLWeapon221\""), 120));
            Assert.True(game.Got("GS", PacketOpcode.C2GS_CHANGE_GENERAL_EQUIP_REQ));
            Assert.Contains("OwnPackageUnit/ItemScrollList/Page0/1/Name [SpriteText] text=\"\"", game.Player.Execute("show GUIGeneralInfo"));
            // Equipment index 1 matches serial 1 of pack type 2, where the answer put the sabre.
            Assert.NotNull(Globals.Instance.MGameDataManager.MActorData.GetGeneralData(701).EquipmentDatas[1].MItemData);

            // The worn sabre is tapped: take-off shows and sends it back to the bag.
            world.responses["C2GS_CHANGE_GENERAL_EQUIP_REQ"] = new JsonObject { ["errorCode"] = 10000, ["generalListId"] = 701, ["itemPackList"] = new JsonArray { Slot(2, 1), Sabre(12, 1) } };
            // This second request expects the swapped answer set just above: the sabre goes back
            // to bag serial 1 and commander slot 1 becomes empty.
            game.Player.Execute("tap " + Weapon);
            Assert.Contains("RoleBagPanel/TakeOffBtn [UIButton] text=\"\" state=NORMAL\n", game.Player.Execute("show GUIGeneralInfo"));
            game.Player.Execute("tap " + General + "RoleBagPanel/TakeOffBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIGeneralInfo").Contains("WeaponIconBtn/Icon [PackedSprite] sprite anim=\"Dress1_Weapon_Disable\""), 120));
            Assert.Contains("OwnPackageUnit/ItemScrollList/Page0/1/Name [SpriteText] text=\"[#FFFFFFFF]Officer's sabre\"", game.Player.Execute("show GUIGeneralInfo"));
            // Exactly two change requests are expected, one to put the sabre on and one to take it
            // off, so a repeated send would fail this count.
            Assert.Equal(2, game.Server.Received.Count(r => r == "GS " + PacketOpcode.C2GS_CHANGE_GENERAL_EQUIP_REQ));
            // The game-server connection must still be up after both exchanges.
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    // An empty slot offers no take-off; a refused change leaves the commander and the bag as they were.
    [Fact]
    public void AnEmptySlotOffersNoTakeOffAndARefusedChangeKeepsTheSabreInTheBag()
    {
        World world = GearWorld();
        // An answer with errorCode 20006 and no item lists is the refusal this test drives.
        world.responses["C2GS_CHANGE_GENERAL_EQUIP_REQ"] = new JsonObject { ["errorCode"] = 20006 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenCommander(game, "Btn_zhuangbei");
            // With the weapon slot empty, choosing it checks the slot, but the take-off button
            // stays hidden.
            game.Player.Execute("tap " + Weapon);
            string shown = game.Player.Execute("show GUIGeneralInfo");
            Assert.Contains("WeaponIconBtn [UICheckButton] text=\"\" checked=true", shown);
            Assert.Contains("RoleBagPanel/TakeOffBtn [UIButton] text=\"\" state=NORMAL hidden", shown);

            game.Player.Execute("tap " + Bag + "ItemScrollList/Page0/1");
            game.Player.Execute("tap " + Bag + "OpBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_CHANGE_GENERAL_EQUIP_REQ)));
            game.RunUntil(() => false, 20);
            shown = game.Player.Execute("show GUIGeneralInfo");
            Assert.Contains("WeaponIconBtn/Icon [PackedSprite] sprite anim=\"Dress1_Weapon_Disable\"", shown);
            Assert.Contains("OwnPackageUnit/ItemScrollList/Page0/1/Name [SpriteText] text=\"[#FFFFFFFF]Officer's sabre\"", shown);
            // The refusal leaves commander equipment index 1 without an item.
            Assert.Null(Globals.Instance.MGameDataManager.MActorData.GetGeneralData(701).EquipmentDatas[1].MItemData);
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    // A potion in the general bag is used on the chosen commander; the bag push takes it away.
    [Fact]
    public void APotionFromTheGeneralBagIsUsedOnTheChosenCommander()
    {
        World world = GearWorld();
        // The use answer itself carries nothing; the push that follows, listing general bag serial
        // 2 as empty, is what removes the potion.
        world.responses["C2GS_USE_ITEM"] = new JsonObject { ["errorCode"] = 10000 };
        world.pushes["C2GS_USE_ITEM"] = new List<World.Push> { new World.Push { opcode = "G2CS_SEND_ITEM_PACK", body = new JsonObject { ["itemPackList"] = new JsonArray { Slot(12, 2) } } } };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenCommander(game, "Btn_peiyang");
            game.Player.Execute("tap " + General + "GLMainPanel/BagBtn");
            game.Player.Execute("tap " + Bag + "ItemScrollList/Page0/2");
            string shown = game.Player.Execute("show GUIGeneralInfo");
            Assert.Contains("OwnPackageUnit/ItemScrollList/Page0/2 [UICheckButton] text=\"\" checked=true", shown);
            // Unlike the sabre, choosing the potion lights no equipment slot.
            Assert.Contains("WeaponIconBtn/HighLight [PackedSprite] sprite hidden", shown);
            game.Player.Execute("tap " + Bag + "OpBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_USE_ITEM)));
            // Polls the item data manager for up to 120 frames until the push has emptied serial 2
            // of the general bag.
            Assert.True(game.RunUntil(() => ItemDataManager.Instance.GetItemData(ItemSlotType.GENERAL_BAG, 2).MItemData == null, 120));
            // The bag is drawn again when its tab is chosen again.
            game.Player.Execute("tap " + General + "RoleBagPanel/OtherBtn");
            game.Player.Execute("tap " + General + "RoleBagPanel/GLEquipBtn");
            // One frame lets the redrawn tab take effect before the dump.
            game.Player.RunFrames(1);
            Assert.Contains("OwnPackageUnit/ItemScrollList/Page0/2/Name [SpriteText] text=\"\"", game.Player.Execute("show GUIGeneralInfo"));
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    // Buying a potion with ingots: the question names the price and, after "You have", the ingots.
    [Fact]
    public void TheIngotPotionQuestionShowsTheIngotsThePlayerHas()
    {
        using (GameHarness game = new GameHarness(GearWorld(), tutorialDone: true))
        {
            OpenCommander(game, "Btn_yaoji");
            game.Player.Execute("tap " + General + "GLPotionPanel/Potions1/Btn");
            game.Player.Execute("tap " + General + "GLPotionPanel/UsePotionBtn");
            // The dialog is found by the potion's name. The price and the ingot count are then
            // each matched after the NewColor5H colour prefix the question puts before them.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Large potion"), 60));
            string dialog = game.Player.Execute("show GUIDialog");
            Assert.Contains("for " + GUIFontColor.NewColor5H + "20", dialog);
            Assert.Contains("You have " + GUIFontColor.NewColor5H + "300", dialog);
        }
    }

    // ---------------------------------------------------------------- army souls

    static JsonObject Soul(int packType, int serial, int level)
    {
        // A level of 0 means an empty slot (item 0, no playerItem). Any other level makes item 1
        // with an army-soul block holding that degree, zero experience and 100 experience to the
        // next level.
        JsonObject slot = Slot(packType, serial, level == 0 ? 0 : 1);
        if (level != 0)
            slot["playerItem"]["playerItemArmySoul"] = new JsonObject { ["armySoulDegree"] = level, ["armySoulExp"] = 0, ["armySoulExpTotal"] = 0, ["nextLevelExp"] = 100 };
        return slot;
    }

    // Commander 701 with two open soul slots (a level-1 soul in slot 0 when armed); two level-1
    // souls in the soul bag.
    static JsonObject SoulCommander(int level0)
    {
        // Pack type 3 holds the commander's soul slots: serial 0 gets a soul at level0, or stays
        // empty when level0 is 0, and serial 1 is empty in every case.
        return new JsonObject { ["generalListId"] = 701, ["roleGeneralArmySoulList"] = new JsonArray { Soul(3, 0, level0), Soul(3, 1, 0) } };
    }

    /// <summary>
    /// The vip value is written into the login answer's VIP degree. The soul bag (pack type 18)
    /// gets level-1 souls in serials 1 and 2 and an empty serial 3.
    /// </summary>
    static World SoulWorld(int vip = 0, int level0 = 0)
    {
        World world = GameHarness.ExampleWorld();
        world.responses["C2GS_LOGIN_GAME_SERVER_REQ"]["playerRole"]["playerRoleVip"]["vipDegree"] = vip;
        world.responses["C2GS_GENERAL_INFO_REQ"] = new JsonObject { ["errorCode"] = 10000, ["roleGeneral"] = new JsonArray { SoulCommander(level0) } };
        world.responses["C2GS_GET_BAG_INFO"] = new JsonObject { ["errorCode"] = 10000, ["itemPackList"] = new JsonArray { Soul(18, 1, 1), Soul(18, 2, 1), Soul(18, 3, 0) } };
        return world;
    }

    /// <summary>
    /// With enterPort false, the port that is already open is reused, as ReopenSouls does after
    /// closing the window.
    /// </summary>
    static string OpenSouls(GameHarness game, bool enterPort = true)
    {
        if (enterPort) game.EnterPort();
        game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/junguan/ButtonInvisible");
        game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/junguan/group/Btn_junhun");
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIJunHun>() != null && Globals.Instance.MGUIManager.GetGUIWindow<GUIJunHun>().IsVisible, 60));
        game.RunUntil(() => false, 3);
        return game.Player.Execute("show GUIJunHun");
    }

    // The soul changes come as pushes after the answer: the window shows them when opened again.
    static string ReopenSouls(GameHarness game)
    {
        game.RunUntil(() => false, 20);
        game.Player.Execute("tap GUIJunHun/FormRoot/UICloseBtn");
        // The close has to finish before OpenSouls runs. Otherwise its wait for a visible window
        // could pass at once on the window that is still showing the old contents.
        Assert.True(game.RunUntil(() => !Globals.Instance.MGUIManager.GetGUIWindow<GUIJunHun>().IsVisible, 30));
        return OpenSouls(game, false);
    }

    /// <summary>
    /// Builds the pushes that follow a soul answer: first the commander's soul list with slot 0 at
    /// level0 (0 empties it), then the given soul-bag slots.
    /// </summary>
    static List<World.Push> SoulPushes(int level0, params JsonObject[] bag)
    {
        return new List<World.Push>
        {
            new World.Push { opcode = "G2CS_SEND_ROLE_GENERAL", body = new JsonObject { ["roleGeneralList"] = new JsonArray { SoulCommander(level0) } } },
            new World.Push { opcode = "G2CS_SEND_ITEM_PACK", body = new JsonObject { ["itemPackList"] = new JsonArray(bag) } },
        };
    }

    [Fact]
    public void ASoulFromTheBagIsPutOnTheCommandersOpenSlot()
    {
        World world = SoulWorld();
        world.responses["Pack_General_Change_ArmySoul_Req"] = new JsonObject { ["errorCode"] = 10000 };
        // After the equip, the pushes show commander slot 0 holding a level-1 soul and bag serial
        // 1 emptied.
        world.pushes["Pack_General_Change_ArmySoul_Req"] = SoulPushes(1, Soul(18, 1, 0));
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            string shown = OpenSouls(game);
            // Commander slot 0 starts empty, so its icon is hidden.
            Assert.Contains("EquipmentList0/Icon [PackedSprite] sprite hidden", shown);
            // A bag soul lights the open slots; the empty slot 0 then offers to equip it.
            game.Player.Execute("tap GUIJunHun/OwnPackageUnit/ItemScrollList/Page0/1");
            Assert.Contains("EquipmentList0/HighLight [PackedSprite] sprite\n", game.Player.Execute("show GUIJunHun"));
            game.Player.Execute("tap GUIJunHun/EquipmentList0");
            shown = game.Player.Execute("show GUIJunHun");
            // Onto an empty slot no swallow button is listed; only equip is offered.
            Assert.DoesNotContain("  HeChengBtn [UIButton]", shown);
            Assert.Contains("ZhuangBeiBtnTxt [SpriteText] text=\"Equip\"", shown);
            game.Player.Execute("tap GUIJunHun/ZhuangBeiBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.Pack_General_Change_ArmySoul_Req), 60));
            shown = ReopenSouls(game);
            // Only after reopening does slot 0 show a count of 1 and bag row 1 lose its name,
            // since the changes came in the pushes.
            Assert.Contains("EquipmentList0/Count [SpriteText] text=\"1\"", shown);
            Assert.Contains("ItemScrollList/Page0/1/Name [SpriteText] text=\"\"", shown);
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    // A bag soul fed to the soul the commander wears: the swallow names the commander, and the
    // pushes after the answer empty the bag slot and raise the worn soul.
    [Fact]
    public void ABagSoulIsSwallowedByTheSoulTheCommanderWears()
    {
        // A level0 of 1 arms commander slot 0 from the start. The swallow's pushes raise that soul
        // to level 2 and empty bag serial 1.
        World world = SoulWorld(level0: 1);
        world.responses["CS2G_JUNHUN_SWALLOW_REQ"] = new JsonObject { ["errorCode"] = 10000 };
        world.pushes["CS2G_JUNHUN_SWALLOW_REQ"] = SoulPushes(2, Soul(18, 1, 0));
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            Assert.Contains("EquipmentList0/Count [SpriteText] text=\"1\"", OpenSouls(game));
            game.Player.Execute("tap GUIJunHun/OwnPackageUnit/ItemScrollList/Page0/1");
            game.Player.Execute("tap GUIJunHun/EquipmentList0");
            string shown = game.Player.Execute("show GUIJunHun");
            // Onto a worn soul both swap (equip) and swallow are offered.
            Assert.Contains("  ZhuangBeiBtn [UIButton] text=\"\" state=NORMAL\n", shown);
            Assert.Contains("  HeChengBtn [UIButton] text=\"\" state=NORMAL\n", shown);
            game.Player.Execute("tap GUIJunHun/HeChengBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("windows").Contains("GUIDialog"), 30));
            // The question names both souls. Soul gives every filled slot item 1, so the same name
            // appears twice.
            Assert.Contains("Merge [#FFFFFFFF]Supply crate[#] into [#FFFFFFFF]Supply crate[#]?", game.Player.Execute("show GUIDialog"));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.CS2G_JUNHUN_SWALLOW_REQ), 60));
            shown = ReopenSouls(game);
            Assert.Contains("ItemScrollList/Page0/1/Name [SpriteText] text=\"\"", shown);
            Assert.Contains("EquipmentList0/Count [SpriteText] text=\"1\"", shown);
            // The slot still counts 1 while the worn soul's level moves from 1 to 2; the level is
            // read from the commander's data, not from the screen.
            Assert.Equal(2, Globals.Instance.MGameDataManager.MActorData.GetGeneralData(701).JunHunDatas[0].MItemData.JunHunData.Level);
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    // VIP 4 and up: one-key swallow asks first and then merges the whole bag.
    [Fact]
    public void OneKeySwallowAsksFirstAndMergesTheBag()
    {
        World world = SoulWorld(vip: 4);
        world.responses["CS2G_JUNHUN_ONEKEY_SWALLOW_REQ"] = new JsonObject { ["errorCode"] = 10000 };
        // VIP 4 enables the button. After the merge, the pushes leave commander slot 0 empty, bag
        // serial 1 at level 2 and serial 2 empty.
        world.pushes["CS2G_JUNHUN_ONEKEY_SWALLOW_REQ"] = SoulPushes(0, Soul(18, 1, 2), Soul(18, 2, 0));
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            string shown = OpenSouls(game);
            Assert.Contains("OneKeyOKBtn [UIButton] text=\"\" state=NORMAL", shown);
            game.Player.Execute("tap GUIJunHun/OneKeyOKBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("windows").Contains("GUIDialog"), 30));
            Assert.Contains("Merge all souls?", game.Player.Execute("show GUIDialog"));
            // Nothing is sent while the question is open; only Button1OK sends the one-key
            // request.
            Assert.False(game.Got("GS", PacketOpcode.CS2G_JUNHUN_ONEKEY_SWALLOW_REQ));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.CS2G_JUNHUN_ONEKEY_SWALLOW_REQ), 60));
            shown = ReopenSouls(game);
            Assert.Contains("ItemScrollList/Page0/1/Name [SpriteText] text=\"[#FFFFFFFF]Supply crate\"", shown);
            Assert.Contains("ItemScrollList/Page0/2/Name [SpriteText] text=\"\"", shown);
            // Reads the soul bag directly: serial 1 now holds the level-2 soul from the push.
            Assert.Equal(2, ItemDataManager.Instance.GetItemData(ItemSlotType.JUNHUN_BAG, 1).MItemData.JunHunData.Level);
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    // Below VIP 4 one-key swallow is shut: the button is disabled and a tap asks nothing.
    [Fact]
    public void BelowVip4OneKeySwallowIsDisabled()
    {
        using (GameHarness game = new GameHarness(SoulWorld(vip: 3), tutorialDone: true))
        {
            string shown = OpenSouls(game);
            Assert.Contains("OneKeyOKBtn [UIButton] text=\"\" state=DISABLED", shown);
            game.Player.Execute("tap GUIJunHun/OneKeyOKBtn");
            // Twenty frames give any dialog or request time to appear before the checks that none
            // did.
            game.RunUntil(() => false, 20);
            Assert.DoesNotContain("GUIDialog", game.Player.Execute("windows"));
            Assert.False(game.Got("GS", PacketOpcode.CS2G_JUNHUN_ONEKEY_SWALLOW_REQ));
        }
    }

    // ---------------------------------------------------------------- blueprint compose and card breakthrough

    // Two frigate blueprints in the ship card bag (each needs itself and two ship parts), and
    // the parts in the item bag.
    static World CardWorld(int parts)
    {
        World world = GameHarness.ExampleWorld();
        // Pack type 15 is the ship card bag, with blueprint 224 in serials 1 and 2; pack type 14
        // holds the ship parts (item 225) in the given amount. CardWorld(2) meets the two-part
        // need and CardWorld(1) falls one short.
        world.responses["C2GS_GET_BAG_INFO"] = new JsonObject { ["errorCode"] = 10000, ["itemPackList"] = new JsonArray { Slot(15, 1, 224), Slot(15, 2, 224), Slot(14, 1, 225, parts) } };
        return world;
    }

    const string Card = "GUINewCard/";

    /// <summary>
    /// Opens the fleet group on the main screen, waits up to 60 frames for the card window, and
    /// chooses the first blueprint (bag serial 1) before dumping.
    /// </summary>
    static string OpenBlueprints(GameHarness game)
    {
        game.EnterPort();
        game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/jiandui/ButtonInvisible");
        game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_zhizao");
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUINewCard>() != null && Globals.Instance.MGUIManager.GetGUIWindow<GUINewCard>().IsVisible, 60));
        game.RunUntil(() => false, 3);
        game.Player.Execute("tap " + Card + "OwnPackage/ItemScrollList/Page0/1");
        return game.Player.Execute("show GUINewCard");
    }

    [Fact]
    public void ABlueprintWithItsPartsIsComposedIntoAShip()
    {
        World world = CardWorld(2);
        world.responses["C2GS_USE_ITEM"] = new JsonObject { ["errorCode"] = 10000 };
        // The use answer is followed by two pushes. The first empties serials 15/1 and 14/1, so
        // the chosen blueprint and its parts are spent; the second brings warship 503.
        world.pushes["C2GS_USE_ITEM"] = new List<World.Push>
        {
            new World.Push { opcode = "G2CS_SEND_ITEM_PACK", body = new JsonObject { ["itemPackList"] = new JsonArray { Slot(15, 1), Slot(14, 1) } } },
            new World.Push { opcode = "G2CS_SEND_ROLE_WARSHIP", body = new JsonObject { ["reasonCode"] = 4873, ["roleWarShipList"] = new JsonArray { new JsonObject { ["roleWarShipId"] = 503, ["generalListId"] = -1, ["roleWarShipBase"] = new JsonObject { ["warShipId"] = 1, ["warShipName"] = "Frigate" } } } } },
        };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            // The chosen blueprint lists what it needs and what the player has.
            string shown = OpenBlueprints(game);
            Assert.Contains("ComposeMaterials1/Name [SpriteText] text=\"Ship parts\"", shown);
            // When the parts on hand meet the need, the count 2/2 is shown in the NewColor9H
            // colour; one part short shows in NewColor8H instead, as the last test checks.
            Assert.Contains("ComposeMaterialsNum1 [SpriteText] text=\"" + GUIFontColor.NewColor9H + "2/2\"", shown);
            Assert.Contains("MaterialsPromptText [SpriteText] text=\"Materials ready.\"", shown);
            game.Player.Execute("tap " + Card + "OwnPackage/OpBtn");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUINewCardCm>() != null, 60));
            game.RunUntil(() => false, 3);
            shown = game.Player.Execute("show GUINewCardCm");
            // The confirm window repeats the material's name, with its count after an X in the
            // NewColor9H colour.
            Assert.Contains("MaterialItemName1 [SpriteText] text=\"[#FFFFFFFF]Ship parts" + GUIFontColor.NewColor9H + "X 2[#]", shown);

            // Confirmed: the blueprint is used; the new ship comes in the pushes and is shown.
            game.Player.Execute("tap GUINewCardCm/ConfirmBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_USE_ITEM), 60));
            // The finished ship is announced by the 3D view's label, which begins with word-table
            // text 21600079 followed by a white colour prefix. Up to 120 frames are allowed for
            // the pushes to arrive.
            string built = Globals.Instance.MDataTableManager.GetWordText(21600079) + "[#FFFFFFFF]";
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUINewCard").Contains("mShow3DTank/lable [SpriteText] text=\"" + built), 120));
            Assert.NotNull(Globals.Instance.MGameDataManager.MActorData.GetWarshipData(503));
            // A successful compose closes the confirm window.
            Assert.DoesNotContain("GUINewCardCm", game.Player.Execute("windows"));
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    static string OpenBreakthrough(GameHarness game)
    {
        OpenBlueprints(game);
        game.Player.Execute("tap " + Card + "ShipCardComposeButton");
        // Five frames give the plain tap time to have opened the breakthrough window, had it done
        // so.
        game.RunUntil(() => false, 5);
        // The compose button answers only a touch that slid before it was let go.
        Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUINewCardC>());
        game.Player.Execute("slide " + Card + "ShipCardComposeButton");
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUINewCardC>() != null, 60));
        game.RunUntil(() => false, 3);
        return game.Player.Execute("show GUINewCardC");
    }

    // The chosen blueprint breaks through with the other one as material, at the rate the card
    // table gives for their rarities.
    [Fact]
    public void ABlueprintBreaksThroughWithAnotherAsMaterial()
    {
        World world = CardWorld(2);
        world.responses["C2GS_DOCTRINE_REINFORCE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["isSuccessful"] = true };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            string shown = OpenBreakthrough(game);
            Assert.Contains("MaterialItemName0 [SpriteText] text=\"Frigate blueprint\"", shown);
            // The success rate stays hidden until a material card is added.
            Assert.Contains("ComposeRateText [SpriteText] text=\"\" hidden", shown);
            // Material slot 0 already holds the blueprint chosen in the card window; bag row 2 is
            // the other blueprint, which is added as the material.
            game.Player.Execute("tap GUINewCardC/OwnPackageUnit/ItemScrollList/Page0/2");
            Assert.Contains("AddOrUpdateBtn [UIButton] text=\"\" state=NORMAL\n", game.Player.Execute("show GUINewCardC"));
            game.Player.Execute("tap GUINewCardC/AddOrUpdateBtn");
            shown = game.Player.Execute("show GUINewCardC");
            Assert.Contains("MaterialItemName1 [SpriteText] text=\"Frigate blueprint\"", shown);
            // The expected quality text is built from PackageUnit's own colour and name for
            // quality 2, so the check follows the game's tables rather than a fixed string.
            Assert.Contains("MaterialItemQuanlity2 [SpriteText] text=\"" + PackageUnit.GetItemDataNameColor(2) + PackageUnit.GetItemDataQuanlityName(2) + "\"", shown);
            Assert.Contains("ComposeRateText [SpriteText] text=\"" + GUIFontColor.NewColor4H + "Very high\"", shown);

            game.Player.Execute("tap GUINewCardC/ComposeBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_DOCTRINE_REINFORCE_REQ), 60));
            // Success shows as the tooltip carrying word-table text 21600012, and by then the
            // breakthrough window has closed.
            string tip = Globals.Instance.MDataTableManager.GetWordText(21600012);
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIToolTips").Contains(tip), 100));
            Assert.DoesNotContain("GUINewCardC", game.Player.Execute("windows"));
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }

    // One ship part short: the confirm only tips; a breakthrough without a material card too.
    [Fact]
    public void WithoutTheMaterialsNeitherComposeNorBreakthroughIsSent()
    {
        using (GameHarness game = new GameHarness(CardWorld(1), tutorialDone: true))
        {
            // One part against the two needed shows 1/2 in the NewColor8H colour.
            Assert.Contains("ComposeMaterialsNum1 [SpriteText] text=\"" + GUIFontColor.NewColor8H + "1/2\"", OpenBlueprints(game));
            game.Player.Execute("tap " + Card + "OwnPackage/OpBtn");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUINewCardCm>() != null, 60));
            game.Player.Execute("tap GUINewCardCm/ConfirmBtn");
            // Confirming with too few parts only shows the tip, and the confirm window stays open.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIToolTips").Contains("Not enough materials."), 60));
            Assert.Contains("GUINewCardCm", game.Player.Execute("windows"));
            game.Player.Execute("tap GUINewCardCm/CancelBtn");

            // Cancelling closed only the confirm window, so a slide on the compose button of the
            // card window opens the breakthrough window with no material added.
            game.Player.Execute("slide " + Card + "ShipCardComposeButton");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUINewCardC>() != null, 60));
            game.Player.Execute("tap GUINewCardC/ComposeBtn");
            // After 20 frames, the compose without a material card has sent nothing and its window
            // is still listed; neither the use request nor the breakthrough request reached the
            // server.
            game.RunUntil(() => false, 20);
            Assert.Contains("GUINewCardC", game.Player.Execute("windows"));
            Assert.False(game.Got("GS", PacketOpcode.C2GS_USE_ITEM));
            Assert.False(game.Got("GS", PacketOpcode.C2GS_DOCTRINE_REINFORCE_REQ));
        }
    }
}
