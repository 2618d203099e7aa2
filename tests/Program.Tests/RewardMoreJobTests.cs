/*
 * Checks more reward features against canned server answers: an activity page button, a server
 * activity's reward list, and the VIP store's recharge and item tabs. It also checks pending
 * recharge orders kept in `PlayerPrefs` across harness restarts, and each platform channel's SDK
 * agent. `QuietWorld` is the base world for every test here: it marks today's login package as
 * received so the login window stays closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static GameHarness;

/// <summary>
/// The activity page's buttons, the
/// server activities, the gift catalogue, the VIP store and recharge, the platform SDK agents.
/// </summary>
public class RewardMoreJobTests
{
    // The port without the login reward window over it.
    static World QuietWorld()
    {
        World world = GameHarness.ExampleWorld();
        // Marks today's login package as received so no login reward window covers the port's
        // buttons.
        world.responses["C2GS_PACKAGE_LOGIN_CHECK_REQ"] = new JsonObject { ["errorCode"] = 10000, ["loginPackageIsRecive"] = true, ["loginPackageReciveDay"] = 1 };
        return world;
    }

    // ---- The activity page ----

    [Fact]
    public void TheActivityPageButtonsOpenTheirFeatures()
    {
        using (GameHarness game = new GameHarness(QuietWorld(), tutorialDone: true))
        {
            game.EnterPort();
            game.Player.Execute("tap GUIMainTank/btnActivity");
            Assert.True(game.RunUntil(() => Line(game.Player.Execute("show GUIActivity"), "panelActivity/jingjichang") != "", 100));
            game.Player.Execute("tap GUIActivity/panelActivity/jingjichang");
            // The arena button is checked only by the arena info request it sends.
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_ARENA_INFO_REQ), 100));
        }
    }

    // ---- Server activities ----

    static World OperationWorld()
    {
        // Fakes a list of two activities and the content of activity 1 with three rows whose
        // status is 0, 1 and 2. It also fakes a receive answer; these keys are named after the
        // `_RES` messages.
        World world = QuietWorld();
        world.responses["ACTIVITY_GET_LIST_RES"] = new JsonObject { ["errorCode"] = 0, ["activities"] = new JsonArray {
            new JsonObject { ["activityId"] = 1, ["title"] = "Opening week" },
            new JsonObject { ["activityId"] = 2, ["title"] = "First charge" } } };
        // `beginTime` and `endTime` are shown joined by a dash, giving "05-01-05-07" in the check
        // below.
        world.responses["ACTIVITY_GET_CONTENT_RES"] = new JsonObject { ["errorCode"] = 0, ["activityId"] = 1, ["beginTime"] = "05-01", ["endTime"] = "05-07", ["details"] = new JsonArray {
            new JsonObject { ["activityItemId"] = 11, ["title"] = "Reach level 10", ["content"] = "Silver 5000", ["itemNumber"] = 1, ["status"] = 0 },
            new JsonObject { ["activityItemId"] = 12, ["title"] = "Reach level 20", ["content"] = "Ingot 50", ["itemNumber"] = 2, ["status"] = 1 },
            new JsonObject { ["activityItemId"] = 13, ["title"] = "Log in", ["content"] = "Oil 100", ["itemNumber"] = 1, ["status"] = 2 } } };
        world.responses["ACTIVITY_REVEIVE_RES"] = new JsonObject { ["errorCode"] = 0 };
        return world;
    }

    [Fact]
    public void TheOpeningActivityListsItsRewardsAndOneIsReceived()
    {
        using (GameHarness game = new GameHarness(OperationWorld(), tutorialDone: true))
        {
            game.EnterPort();
            game.Player.Execute("tap GUIMainTank/btnNewPackage");
            // The opening-activity button is added when the activity list answers.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>() != null
                && Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>().DictBtn.ContainsKey(GUIActivity.BtnType.kaifuhuodong), 100));
            game.Player.Execute("tap GUIActivity/panelGetReward/kaifuhuodong");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.ACTIVITY_GET_CONTENT_RES), 100));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIOperation").Contains("05-01-05-07"), 100));
            // Taps the first row's button, whose status is 0.
            game.Player.Execute("tap GUIOperation/CustomRoot/scrollList/singleItemPrefab(Clone)/btn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.ACTIVITY_REVEIVE_RES), 100));
            // Matches the first row's button text as the line just before the second row's entry
            // in the dump, which shows that the first row changed.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIOperation").Contains("btnText [SpriteText] text=\"已领取\"\n  CustomRoot/scrollList/singleItemPrefab(Clone)#2 [UIListItemContainer] item 1"), 100));
        }
    }

    // ---- The VIP store ----

    static World StoreWorld()
    {
        // The order gets id ORD-7001 and payment status 0, so the order is never completed.
        World world = QuietWorld();
        world.responses["PAY_ADD_ORDER_REQ"] = new JsonObject { ["errorCode"] = 10000, ["orderId"] = "ORD-7001" };
        world.responses["PAY_GET_STATUS_REQ"] = new JsonObject { ["errorCode"] = 10000, ["orderId"] = "ORD-7001", ["payStatus"] = 0 };
        return world;
    }

    [Fact]
    public void TheStoreShowsTheRechargeListAndARechargeOrderStaysUnpaid()
    {
        using (GameHarness game = new GameHarness(StoreWorld(), tutorialDone: true))
        {
            game.EnterPort();
            game.Player.Execute("tap GUIMainTank/TankLeftTop/Btn_shangcheng");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIVipStore>() != null, 100));
            // Opening the store must already have asked for the goods, so this is checked without
            // waiting.
            Assert.True(game.Got("GS", PacketOpcode.PAY_GET_GOODS_REQ));
            string shown = game.Player.Execute("show GUIVipStore");
            Assert.Contains("CommodityList/CommodityItemPreb(Clone) [UIListButton] text=\"60 ingots: 6\"", shown);
            Assert.Contains("CommodityList/CommodityItemPreb(Clone)#3 [UIListButton] text=\"1000 ingots: 98\"", shown);
            // No row carries the #4 suffix, so the list ends at the #3 row.
            Assert.DoesNotContain("CommodityList/CommodityItemPreb(Clone)#4 [", shown);
            // The first row (the last good sent) is the 6 for 60 ingots; its order carries its id and price.
            game.Player.Execute("tap GUIVipStore/CommodityList/CommodityItemPreb(Clone)");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.PAY_ADD_ORDER_REQ), 100));
            // The order id from the answer is stored on the static `PayCommodityData` next to the
            // good's id (1) and price (6).
            Assert.True(game.RunUntil(() => GUIVipStore.PayCommodityData.orderId == "ORD-7001", 100));
            Assert.Equal(1, GUIVipStore.PayCommodityData.ItemID);
            Assert.Equal(6, GUIVipStore.PayCommodityData.currPrice);
            // The platform answers unpaid: the order stays pending, kept for the next entry.
            Assert.True(game.RunUntil(() => PlayerPrefs.GetString("VipStorePendingOrderIds") == "ORD-7001", 100));
            // Idles and checks again, so a status answer of 0 must not clear the pending id.
            game.RunUntil(() => false, 30);
            Assert.Equal("ORD-7001", PlayerPrefs.GetString("VipStorePendingOrderIds"));
            // The item tab switches the same list to game items; buying the first one sends the
            // item mall request and raises a tooltip window.
            game.Player.Execute("tap GUIVipStore/GameItemTabBtn");
            Assert.Contains("CommodityList/CommodityItemPreb(Clone) [UIListButton] text=\"Repair kit: 20\"", game.Player.Execute("show GUIVipStore"));
            game.Player.Execute("tap GUIVipStore/CommodityList/CommodityItemPreb(Clone)");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.ITEMMALL_BUY_REQ), 100));
            Assert.True(game.RunUntil(() => game.Player.Execute("windows").Contains("GUIToolTips"), 100));
        }
    }

    [Fact]
    public void AnOrderLeftPendingIsAskedForAtTheNextEntryAndGoesOnlyWhenTheServerClosesIt()
    {
        // The store's recharge makes the order, left unpaid; each next start is in a data folder
        // holding what this one kept.
        string kept;
        // This first run only makes the order and saves the `PlayerPrefs` file text in `kept`.
        using (GameHarness game = new GameHarness(StoreWorld(), tutorialDone: true))
        {
            game.EnterPort();
            game.Player.Execute("tap GUIMainTank/TankLeftTop/Btn_shangcheng");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIVipStore>() != null, 100));
            game.Player.Execute("tap GUIVipStore/CommodityList/CommodityItemPreb(Clone)");
            Assert.True(game.RunUntil(() => PlayerPrefs.GetString("VipStorePendingOrderIds") == "ORD-7001", 100));
            kept = File.ReadAllText(PlayerPrefs.FilePath);
        }
        // Each status gets a fresh run. `configure` writes `kept` back before start-up, so the run
        // begins with ORD-7001 pending.
        foreach (int payStatus in new[] { 0, 2 })
        {
            World world = StoreWorld();
            world.responses["PAY_GET_STATUS_REQ"]["payStatus"] = payStatus;
            using (GameHarness game = new GameHarness(world, tutorialDone: true, configure: () => File.WriteAllText(PlayerPrefs.FilePath, kept)))
            {
                game.EnterPort();
                // The status request is checked right after entering the port, without waiting, so
                // asking for pending orders is part of entry.
                Assert.True(game.Got("GS", PacketOpcode.PAY_GET_STATUS_REQ));
                // Idles so the status answer can be applied before the pending list is read.
                game.RunUntil(() => false, 30);
                // Unpaid (0) stays pending; paid (2) leaves the list.
                Assert.Equal(payStatus == 0 ? "ORD-7001" : "", PlayerPrefs.GetString("VipStorePendingOrderIds"));
            }
        }
    }

    // ---- The platform SDK agents ----

    [Theory]
    [InlineData(OutputVersionDefs.FLAndroid, "TankSDK : InitSDK")]
    [InlineData(OutputVersionDefs.WDJAndroid, "WDJ")]
    [InlineData(OutputVersionDefs.Android360, "360")]
    public void AChannelsAgentStartsItsSdkAndNoOneSignsInSoTheLoginServerIsNotAsked(OutputVersionDefs channel, string agentLog)
    {
        // Sends the console to a `StringWriter` so the agents' log lines can be searched. The
        // `finally` restores the console even if an assert fails.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            // The channel is set in `configure` before the game starts. No port is entered, so no
            // sign-in takes place.
            using (GameHarness game = new GameHarness(QuietWorld(), configure: () => GameDefines.OutputVerDefs = channel, tutorialDone: true))
            {
                game.RunUntil(() => false, 200);
                // Each agent logs its start-up with the channel's name; `agentLog` is not checked
                // here.
                Assert.Contains("ThirdPartyPlatform : InitSDK " + channel, log.ToString());
                Assert.Empty(game.Server.Received);
                // No server request and an empty user id show that nobody signed in.
                Assert.Equal(string.Empty, ThirdPartyPlatform.UserUniqId);
                // A payment handed to the agent reaches the Java side, which answers nothing.
                ThirdPartyPlatform.PayForCommodity(new CommodityData { orderId = "ORD-68", currPrice = 6 });
                // The payment call must still leave the server with nothing received.
                game.RunUntil(() => false, 20);
                Assert.Empty(game.Server.Received);
            }
        }
        finally { Console.SetOut(console); }
        // Replays the captured log to the real console after it is restored.
        Console.Out.Write(log.ToString());
    }
}
