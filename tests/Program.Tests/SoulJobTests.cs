/*
 * Drives the army-soul window against a scripted server world. SoulWorld adds to the example world
 * a general answer with one general and a bag answer with three slots. OpenSouls walks from the
 * port through two main-screen taps until the soul window is visible, then returns its dump. The
 * tests tap bag cells and dialog or window buttons, then check the dumped window text and whether
 * the game-server requests went out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class SoulJobTests
{
    /// <summary>
    /// Builds one bag slot of pack type 18 for a serial. An itemId of 0 adds no playerItem, which
    /// leaves the slot empty. The item record id is 9500 plus the serial, so serial 2 gives 9502
    /// and each slot gets its own id.
    /// </summary>
    static JsonObject Soul(int serial, int itemId, int level)
    {
        JsonObject slot = new JsonObject { ["packType"] = 18, ["serialNumber"] = serial };
        if (itemId != 0)
            slot["playerItem"] = new JsonObject
            {
                ["Player_Item_ID"] = 9500 + serial,
                ["playerItemBase"] = new JsonObject { ["itemId"] = itemId, ["amount"] = 1, ["strengthenLevel"] = 1 },
                ["playerItemArmySoul"] = new JsonObject { ["armySoulDegree"] = level, ["armySoulExp"] = 0, ["armySoulExpTotal"] = 0, ["nextLevelExp"] = 100 },
            };
        return slot;
    }

    static World SoulWorld()
    {
        World world = GameHarness.ExampleWorld();
        // One general with 35 soul points, which the first test reads back as "Soul points: 35".
        world.responses["C2GS_GENERAL_INFO_REQ"] = new JsonObject { ["errorCode"] = 10000, ["roleGeneral"] = new JsonArray { new JsonObject { ["generalListId"] = 701, ["generalId"] = 1200002, ["armySoulPoint"] = 35 } } };
        // Slots 1 and 2 hold a level-1 soul of item 1 and slot 3 is empty; Soul1 and Soul2 tap the
        // two filled cells.
        world.responses["C2GS_GET_BAG_INFO"] = new JsonObject { ["errorCode"] = 10000, ["itemPackList"] = new JsonArray { Soul(1, 1, 1), Soul(2, 1, 1), Soul(3, 0, 0) } };
        return world;
    }

    /// <summary>
    /// One soul entry of a treasure-map answer; the open-map answer passes grub false and the dig
    /// answer passes true.
    /// </summary>
    static JsonObject MapSoul(int soulId, bool grub) { return new JsonObject { ["soulId"] = soulId, ["soulLevel"] = 1, ["isGrub"] = grub }; }

    const string Soul1 = "tap GUIJunHun/OwnPackageUnit/ItemScrollList/Page0/1";
    const string Soul2 = "tap GUIJunHun/OwnPackageUnit/ItemScrollList/Page0/2";

    static string OpenSouls(GameHarness game)
    {
        game.EnterPort();
        game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/junguan/ButtonInvisible");
        game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/junguan/group/Btn_junhun");
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIJunHun>() != null && Globals.Instance.MGUIManager.GetGUIWindow<GUIJunHun>().IsVisible, 60));
        // A predicate that never holds just runs three more steps, so the window has finished
        // filling before it is dumped.
        game.RunUntil(() => false, 3);
        return game.Player.Execute("show GUIJunHun");
    }

    // Two level-1 souls in the soul bag: picking both offers the merge; its confirm sends the
    // swallow request.
    [Fact]
    public void TheSoulWindowListsTheGeneralAndTheSoulBagAndTwoPickedSoulsMergeAfterTheConfirm()
    {
        using (GameHarness game = new GameHarness(SoulWorld(), tutorialDone: true))
        {
            string shown = OpenSouls(game);
            Assert.Contains("ItemScrollList/Page0/1/Name [SpriteText] text=\"[#FFFFFFFF]Supply crate\"", shown);
            Assert.Contains("GeneralList/Container0/AvatarBGBtn [UICheckButton] text=\"\" checked=true", shown);
            Assert.Contains("ArmySoulPointText [SpriteText] text=\"Soul points: 35\"", shown);
            Assert.Contains("GeneralList/Container0/Star3 [PackedSprite] sprite anim=\"Star\"", shown);
            Assert.Contains("GeneralList/Container0/Star4 [PackedSprite] sprite anim=\"GrayStar\"", shown);
            // With nothing picked, the merge button is not in the dump; it appears only after two
            // souls are checked.
            Assert.DoesNotContain("  HeChengBtn [UIButton]", shown);
            game.Player.Execute(Soul1);
            game.Player.Execute(Soul2);
            shown = game.Player.Execute("show GUIJunHun");
            Assert.Contains("Page0/2 [UICheckButton] text=\"\" checked=true", shown);
            Assert.Contains("  HeChengBtn [UIButton] text=\"\" state=NORMAL", shown);
            game.Player.Execute("tap GUIJunHun/HeChengBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("windows").Contains("GUIDialog"), 30));
            Assert.Contains("Merge [#FFFFFFFF]Supply crate[#] into [#FFFFFFFF]Supply crate[#]?", game.Player.Execute("show GUIDialog"));
            // Tapping the merge button only raises the dialog, so no swallow request has gone out
            // yet.
            Assert.False(game.Got("GS", PacketOpcode.CS2G_JUNHUN_SWALLOW_REQ));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.CS2G_JUNHUN_SWALLOW_REQ), 60));
        }
    }

    // The dig button asks for the dig state; with no map the client opens one, and its answer
    // opens the dig window; a free dig on grid 0 turns it into the soul the server names.
    [Fact]
    public void DiggingOpensANewTreasureMapAndAFreeDigRevealsTheSoul()
    {
        World world = SoulWorld();
        // The dig-state answer grants 2 free maps and 3 digs; opening one map leaves the "Free
        // maps: 1" checked below.
        world.responses["CS2G_JUNHUN_GET_OPERATE_DATA_REQ"] = new JsonObject { ["errorCode"] = 10000, ["freeMapNumber"] = 2, ["freeGrubNumber"] = 3 };
        world.responses["CS2G_OPEN_TREASURE_MAP_REQ"] = new JsonObject { ["errorCode"] = 10000, ["createNumber"] = 1, ["souls"] = new JsonArray { MapSoul(1, false) } };
        // The dig answer for grid 0 names soul 1 as dug, and the test waits for the window to show
        // "Digs: 2".
        world.responses["CS2G_JUNHUN_GRUB_REQ"] = new JsonObject { ["errorCode"] = 10000, ["serialNumber"] = 0, ["grubNumber"] = 1, ["freeRemainderNumber"] = 2, ["soul"] = MapSoul(1, true) };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenSouls(game);
            game.Player.Execute("tap GUIJunHun/JunHunWaBtn");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIJunHunFlash>() != null, 120));
            Assert.True(game.Got("GS", PacketOpcode.CS2G_OPEN_TREASURE_MAP_REQ));
            game.RunUntil(() => false, 3);
            string shown = game.Player.Execute("show GUIJunHunFlash");
            Console.WriteLine(shown);
            Assert.Contains("currentTreasureMapFreeCountText [SpriteText] text=\"Free maps: 1\"", shown);
            Assert.Contains("currentDigCountText [SpriteText] text=\"Digs: 3\"", shown);
            Assert.Contains("currentCanbeFoundJunHunText [SpriteText] text=\"Souls found: 1\"", shown);
            // Before the dig, grid 0 shows an empty name.
            Assert.Contains("treasureAreaBG/Icon0/Name [SpriteText] text=\"\"", shown);
            game.Player.Execute("tap GUIJunHunFlash/treasureAreaBG/Icon0");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIJunHunFlash").Contains("Digs: 2"), 120));
            shown = game.Player.Execute("show GUIJunHunFlash");
            Console.WriteLine(shown);
            Assert.Contains("treasureAreaBG/Icon0/Name [SpriteText] text=\"[#FFFFFFFF]Supply crate\"", shown);
            // The game-server connection is still up after the open-map and dig exchanges.
            Assert.True(Globals.Instance.MGSNetManager.Connected);
        }
    }
}
