/*
 * Drives the game client through a harness that answers each request from the canned JSON in
 * `world.responses`, keyed by request name. Each test then reads the results three ways: text
 * dumps of windows from `show`, requests seen by the server through `Got`, and fields of the data
 * managers. Each test follows the same order: build a World, start a `GameHarness` with the
 * tutorial done, enter the port, tap UI paths, and poll with `RunUntil` against a bound. The
 * shared builders `IngotWorld` and `RewardWorld`, and the opener `OpenRewards`, let several tests
 * start from the same server answers and the same open page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static GameHarness;

/// <summary>
/// The activity hub, server activities, the daily login reward, the ingot
/// exchange, the VIP store and recharge, the platform SDK agents.
/// </summary>
public class RewardJobTests
{
    /// <summary>
    /// Turns a flat list of pairs into the `packageItems` array, so the argument count must be
    /// even. For example, `Days(10, 5000, 13, 100)` gives `{itemTypeId 10, itemCount 5000}` and
    /// `{itemTypeId 13, itemCount 100}`.
    /// </summary>
    static JsonArray Days(params int[] typeAndCount)
    {
        JsonArray items = new JsonArray();
        // Steps by two, so `i` is always a type and `i + 1` its count.
        for (int i = 0; i < typeAndCount.Length; i += 2)
            items.Add(new JsonObject { ["itemTypeId"] = typeAndCount[i], ["itemCount"] = typeAndCount[i + 1] });
        return items;
    }

    [Fact]
    public void EnteringThePortShowsTheLoginRewardAndTodaysPackageIsReceived()
    {
        World world = GameHarness.ExampleWorld();
        // Today's package is not yet received and the day is 2, so the client goes on to ask for
        // the package list. The keys keep the spellings of the response they fake, which differ
        // from the list answer's.
        world.responses["C2GS_PACKAGE_LOGIN_CHECK_REQ"] = new JsonObject { ["errorCode"] = 10000, ["loginPackageIsRecive"] = false, ["loginPackageReciveDay"] = 2 };
        // Five items; the first, type 10 with count 5000, is the one checked below as "Silver
        // 5000" on the first day's row.
        world.responses["C2GS_LOGIN_PACKAGE_LIST_REQ"] = new JsonObject { ["errorCode"] = 10000, ["loginPackageIsReceive"] = false, ["loginPackageReceiveDay"] = 2, ["packageItems"] = Days(10, 5000, 13, 100, 16, 20, 10, 8000, 16, 50) };
        world.responses["C2GS_RECEIVE_LOGIN_PACKAGE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["loginPackageIsReceive"] = true, ["loginPackageReceiveDay"] = 2 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            // `RunUntil` polls the condition and returns whether it held before the bound of 300
            // ran out.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIKudo>() != null, 300));
            string kudo = game.Player.Execute("show GUIKudo");
            Assert.Contains("You have logged in 2 days.", kudo);
            Assert.Contains("text=\"Silver 5000\"", Line(kudo, "CustomRoot/mDengLuManager/mDayList0/Icon/Txt"));
            // With receive day 2, only the second row's button (index 1) is enabled; the rows
            // before and after it stay disabled.
            Assert.Contains("state=DISABLED", Line(kudo, "CustomRoot/mDengLuManager/mDayList0/Button1"));
            Assert.Contains("state=NORMAL", Line(kudo, "CustomRoot/mDengLuManager/mDayList1/Button1"));
            Assert.Contains("state=DISABLED", Line(kudo, "CustomRoot/mDengLuManager/mDayList2/Button1"));
            // The window can be left only by receiving: its close button is hidden.
            Assert.DoesNotContain("FormRoot/UICloseBtn", kudo);

            // Receiving is the only way out, so this tap must send the request, close the window
            // and set the received flag from the answer.
            game.Player.Execute("tap GUIKudo/CustomRoot/mDengLuManager/mDayList1/Button1");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_RECEIVE_LOGIN_PACKAGE_REQ), 100));
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIKudo>() == null, 100));
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIDataManager.mNewPalyerPakeageData.loginPackageIsReceive, 100));
        }
    }

    [Fact]
    public void TodaysPackageAlreadyReceivedAsksNoListAndOpensNoWindow()
    {
        World world = GameHarness.ExampleWorld();
        // Already received on day 3, so no list is asked for and no window should open.
        world.responses["C2GS_PACKAGE_LOGIN_CHECK_REQ"] = new JsonObject { ["errorCode"] = 10000, ["loginPackageIsRecive"] = true, ["loginPackageReciveDay"] = 3 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_PACKAGE_LOGIN_CHECK_REQ), 300));
            // Runs out the full bound on purpose, because the predicate is never true: this gives
            // a late list request time to show up before the negative checks. The false result is
            // ignored.
            game.RunUntil(() => false, 60);
            Assert.False(game.Got("GS", PacketOpcode.C2GS_LOGIN_PACKAGE_LIST_REQ));
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUIKudo>());
        }
    }

    /// <summary>
    /// Sets the player's VIP degree, which decides whether the tenfold exchange is offered. It also
    /// fakes the exchange answers: 2 of 20 already used at 10 ingots for 2000 silver, then 3 of 20
    /// after one exchange.
    /// </summary>
    static World IngotWorld(int vip)
    {
        World world = GameHarness.ExampleWorld();
        // Edits the example world's existing login answer in place through the JSON indexers, so
        // those nested nodes must already be there.
        world.responses["C2GS_LOGIN_GAME_SERVER_REQ"]["playerRole"]["playerRoleVip"]["vipDegree"] = vip;
        // Today's login package was received: no login reward window over the port.
        world.responses["C2GS_PACKAGE_LOGIN_CHECK_REQ"] = new JsonObject { ["errorCode"] = 10000, ["loginPackageIsRecive"] = true, ["loginPackageReciveDay"] = 1 };
        world.responses["C2GS_INGOT_EXCHANGE_GET_EXCHANGE_INFO_REQ"] = new JsonObject { ["errorCode"] = 10000, ["exchangedNumber"] = 2, ["exchangeMaxNumber"] = 20, ["consumeIngot"] = 10, ["getMoney"] = 2000 };
        world.responses["C2GS_INGOT_EXCHANGE_EXCHANGE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["exchangedNumber"] = 3, ["consumeIngot"] = 10, ["getMoney"] = 2000, ["extraGetMoney"] = 0 };
        world.responses["C2GS_INGOT_EXCHANGE_IS_EXCHANGE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["isExchange"] = true, ["exchangedNumber"] = 3, ["exchangeMaxNumber"] = 20 };
        return world;
    }

    [Fact]
    public void TheIngotExchangeAsksTheRateExchangesOnConfirmAndCountsDown()
    {
        // VIP 0 sits below the threshold that hides the tenfold button.
        using (GameHarness game = new GameHarness(IngotWorld(0), tutorialDone: true))
        {
            game.EnterPort();
            game.Player.Execute("tap GUIMainTank/TankLeftTop/Btn_duihuang");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIIngotEx>() != null, 60));
            string ex = game.Player.Execute("show GUIIngotEx");
            // Below VIP 4 the tenfold exchange is hidden and its VIP note shown.
            Assert.DoesNotContain("CustomRoot/ExChangesBtn", ex);
            Assert.Contains("CustomRoot/mVipLimitLable", ex);

            game.Player.Execute("tap GUIIngotEx/CustomRoot/mExChangeBtn");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Spend 10 ingots for 2000 silver?"), 100));
            // The single exchange asks for confirmation first, so nothing may be sent while the
            // dialog is open.
            Assert.False(game.Got("GS", PacketOpcode.C2GS_INGOT_EXCHANGE_EXCHANGE_REQ));
            game.Player.Execute("tap GUIDialog/Button1OK");
            // Confirming leads to the is-exchange request, whose answer supplies the new count.
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_INGOT_EXCHANGE_IS_EXCHANGE_REQ), 100));
            // The slider runs its course and the count of exchanges left follows the server's.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIIngotEx").Contains("Exchanges left: 17"), 300));
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIToolTips").Contains("Spent 10 ingots, got 2000 silver."), 300));
        }
    }

    [Fact]
    public void FromVip4TheTenfoldExchangeIsOfferedAndACancelSendsNothing()
    {
        // VIP 4 is the lowest degree at which the tenfold button appears and the VIP note is gone.
        using (GameHarness game = new GameHarness(IngotWorld(4), tutorialDone: true))
        {
            game.EnterPort();
            game.Player.Execute("tap GUIMainTank/TankLeftTop/Btn_duihuang");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIIngotEx>() != null, 60));
            string ex = game.Player.Execute("show GUIIngotEx");
            Assert.Contains("CustomRoot/ExChangesBtn", ex);
            Assert.DoesNotContain("CustomRoot/mVipLimitLable", ex);

            game.Player.Execute("tap GUIIngotEx/CustomRoot/ExChangesBtn");
            // The tenfold dialog shows the exchange wording while the pending count is held as 10
            // in `curExchangeTimes`.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIDialog").Contains("Spent 10 ingots, got 2000 silver."), 100));
            Assert.Equal(10, Globals.Instance.MGUIDataManager.mIngotExData.curExchangeTimes);
            game.Player.Execute("tap GUIDialog/Button1Cancel");
            // Idles so a stray exchange request would have time to appear; cancelling must reset
            // the count to 0 and send nothing.
            game.RunUntil(() => false, 30);
            Assert.Equal(0, Globals.Instance.MGUIDataManager.mIngotExData.curExchangeTimes);
            Assert.False(game.Got("GS", PacketOpcode.C2GS_INGOT_EXCHANGE_EXCHANGE_REQ));
        }
    }

    /// <summary>
    /// Fakes every reward the page can offer: daily silver (500) and oil (40), a received ingot
    /// package, a rank package, an arena reward and one gift (id 5300000). It also fakes the answer
    /// each one gives when received.
    /// </summary>
    static World RewardWorld()
    {
        World world = GameHarness.ExampleWorld();
        world.responses["C2GS_GRANT_GET_MONEY_REQ"] = new JsonObject { ["errorCode"] = 10000, ["money"] = 500 };
        world.responses["C2GS_GRANT_GET_OIL_REQ"] = new JsonObject { ["errorCode"] = 10000, ["oil"] = 40 };
        // This check answer also carries the ingot and rank package fields that feed the
        // receivable list.
        world.responses["C2GS_PACKAGE_LOGIN_CHECK_REQ"] = new JsonObject { ["errorCode"] = 10000, ["loginPackageIsRecive"] = true, ["loginPackageReciveDay"] = 1, ["ingotPackageIsRecive"] = true, ["ingotPackageReceiveNum"] = 1, ["ingotPackageRemainTime"] = 0, ["rankPackageCanRecive"] = true };
        world.responses["C2GS_ARENA_REWARD_RECEIVE_CHECK_REQ"] = new JsonObject { ["errorCode"] = 10000, ["isCanReceive"] = true };
        world.responses["GIFT_IS_HAS_REQ"] = new JsonObject { ["giftCatalog"] = new JsonArray { new JsonObject { ["giftId"] = 5300000, ["giftName"] = "Camp gift" } } };
        world.responses["C2GS_GRANT_RECEIVE_MONEY_REQ"] = new JsonObject { ["errorCode"] = 10000, ["money"] = 500 };
        world.responses["C2GS_GRANT_RECEIVE_OIL_REQ"] = new JsonObject { ["errorCode"] = 10000, ["oil"] = 40 };
        world.responses["C2GS_ARENA_RANKING_REWARD_REQ"] = new JsonObject { ["errorCode"] = 10000, ["rewardMoney"] = 300, ["rewardFeat"] = 12 };
        world.responses["GIFT_RECEIVE_REQ"] = new JsonObject { ["errorCode"] = 10000, ["giftId"] = 5300000, ["giftExplain"] = "Camp gift received" };
        return world;
    }

    /// <summary>
    /// Enters the port and waits until the arena check is sent and four receivable packages are
    /// recorded. It then opens the reward page and waits until two of its buttons are dumped; an
    /// empty `Line` result is taken to mean the path is absent.
    /// </summary>
    static void OpenRewards(GameHarness game)
    {
        game.EnterPort();
        Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_ARENA_REWARD_RECEIVE_CHECK_REQ) && Globals.Instance.MGUIDataManager.mNewPalyerPakeageData.canReceiveRewardPackages.Count == 4, 300));
        game.Player.Execute("tap GUIMainTank/btnNewPackage");
        Assert.True(game.RunUntil(() => Line(game.Player.Execute("show GUIActivity"), "panelGetReward/kaifuhuodong") != "" && Line(game.Player.Execute("show GUIActivity"), "panelGetReward/suijizhenying") != "", 100));
    }

    [Fact]
    public void TheRewardPageOffersTheGrantsAndPackagesAndEachIsReceivedOnce()
    {
        using (GameHarness game = new GameHarness(RewardWorld(), tutorialDone: true))
        {
            OpenRewards(game);
            string page = game.Player.Execute("show GUIActivity");
            // Before anything is taken, all eight reward buttons must be enabled.
            foreach (string b in new[] { "meiriyouliao", "meirijinqian", "jingjijiangli", "zaixianlibao", "junxianlibao", "suijizhenying", "duihuanma", "youjian" })
                Assert.Contains("state=NORMAL", Line(page, "panelGetReward/" + b));

            GUIManager gui = Globals.Instance.MGUIManager;
            // Each triple holds a button, the tooltip its answer shows, and the request its tap
            // must send.
            var taps = new[]
            {
                Tuple.Create("meirijinqian", "Got 500 silver.", PacketOpcode.C2GS_GRANT_RECEIVE_MONEY_REQ),
                Tuple.Create("meiriyouliao", "Got 40 oil.", PacketOpcode.C2GS_GRANT_RECEIVE_OIL_REQ),
                Tuple.Create("suijizhenying", "Camp gift received", PacketOpcode.GIFT_RECEIVE_REQ),
            };
            // For each reward: tap, see the request, see the tooltip, then see the button disabled
            // so it cannot be received twice.
            foreach (var t in taps)
            {
                game.Player.Execute("tap GUIActivity/panelGetReward/" + t.Item1);
                Assert.True(game.RunUntil(() => game.Got("GS", t.Item3), 100), t.Item1);
                Assert.True(game.RunUntil(() => game.Player.Execute("show GUIToolTips").Contains(t.Item2), 100), t.Item2);
                Assert.True(game.RunUntil(() => Line(game.Player.Execute("show GUIActivity"), "panelGetReward/" + t.Item1).Contains("state=DISABLED"), 100), t.Item1);
            }
            NewPalyerPakeageData data = Globals.Instance.MGUIDataManager.mNewPalyerPakeageData;
            // Receiving the daily silver and oil also removes both from the receivable list.
            Assert.DoesNotContain(data.canReceiveRewardPackages, p => p is DailyMoneyReward || p is DailyOilReward);

            // The arena and rank rewards have no tooltip check; success is measured by their
            // entries leaving the receivable list.
            game.Player.Execute("tap GUIActivity/panelGetReward/jingjijiangli");
            Assert.True(game.RunUntil(() => !data.canReceiveRewardPackages.Any(p => p is ArenaReward), 100));
            game.Player.Execute("tap GUIActivity/panelGetReward/junxianlibao");
            Assert.True(game.RunUntil(() => !data.canReceiveRewardPackages.Any(p => p is RankReward), 100));
            // Receiving the rank package leaves a visible dialog open.
            Assert.True(game.RunUntil(() => gui.GetGUIWindow<GUIDialog>() != null && gui.GetGUIWindow<GUIDialog>().IsVisible, 100));
            // This package's tap sends the ingot package request and then disables its button.
            game.Player.Execute("tap GUIActivity/panelGetReward/zaixianlibao");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_RECEIVE_INGOT_PACKAGE_REQ), 100));
            Assert.True(game.RunUntil(() => Line(game.Player.Execute("show GUIActivity"), "panelGetReward/zaixianlibao").Contains("state=DISABLED"), 100));
        }
    }
    [Fact]
    public void AGiftCodeIsSentFromTheExchangePanelAndAnEmptyOneIsNot()
    {
        World world = RewardWorld();
        world.responses["C2GS_Code_Exchange"] = new JsonObject { ["errorCode"] = 10000 };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            OpenRewards(game);
            game.Player.Execute("tap GUIActivity/panelGetReward/duihuanma");
            // The code panel lives inside the activity window, so it is found among that window's
            // children.
            DuiHuanMa panel = Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>().GetComponentInChildren<DuiHuanMa>();
            // The tap moves the panel to local position (0, 0, -10); leaving that position later
            // is how the test sees the panel close.
            Assert.Equal(new Vector3(0, 0, -10), panel.transform.localPosition);
            // With the input still empty, OK must send nothing, even after idling 20.
            game.Player.Execute("tap GUIActivity/panelGetReward/DuiHuanMa/OkBtn");
            game.RunUntil(() => false, 20);
            Assert.False(game.Got("GS", PacketOpcode.C2GS_Code_Exchange));

            game.Player.Execute("type GUIActivity/panelGetReward/DuiHuanMa/CodeInput GIFT-2024");
            game.Player.Execute("tap GUIActivity/panelGetReward/DuiHuanMa/OkBtn");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_Code_Exchange), 100));
            // A sent code moves the panel away from its open position.
            Assert.True(game.RunUntil(() => panel.transform.localPosition != new Vector3(0, 0, -10), 100));

            game.Player.Execute("tap GUIActivity/panelGetReward/youjian");
            // The mail button is checked only by the mail list request it sends.
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.MAIL_GET_LIST_REQ), 100));
        }
    }
}
