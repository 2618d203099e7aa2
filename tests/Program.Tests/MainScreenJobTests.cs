/*
 * Checks the main screen in two tests. One taps each function button in turn and waits for the
 * window it opens or the request it sends. The other scripts three pushes onto the bulletin
 * request and waits for the chat bubble, the hint button and the system ticker to show them.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// The main screen's buttons open their windows or send their requests; its chat
/// bubble and hint button show the pushes.
/// </summary>
public class MainScreenJobTests
{
    [Fact]
    public void TheFunctionButtonsOpenTheirWindowsOrAskTheServer()
    {
        using (GameHarness game = new GameHarness(GameHarness.ExampleWorld(), tutorialDone: true))
        {
            game.EnterPort();
            GUIManager gui = Globals.Instance.MGUIManager;
            // Each entry pairs a button path under GUIMainTank with the condition that shows it
            // worked: either a window exists or the server got a given request.
            List<KeyValuePair<string, Func<bool>>> buttons = new List<KeyValuePair<string, Func<bool>>>
            {
                Pair("TankLeftTop/Btn_duihuang", () => gui.GetGUIWindow<GUIIngotEx>() != null),
                Pair("TankLeftTop/Btn_youliao", () => game.Got("GS", PacketOpcode.BUY_OIL_PRICE)),
                Pair("TankLeftTop/Btn_junxian", () => game.Got("GS", PacketOpcode.C2GS_RANK_INFO_REQ)),
                Pair("TankRightTop/Btn_port", () => game.Got("GS", PacketOpcode.C2GS_FIGHT_PORT_INFO_REQ)),
                Pair("TankRightBottom/BG/jiandui/group/Btn_jianchuan", () => gui.GetGUIWindow<GUIShipInfo>() != null && gui.GetGUIWindow<GUIShipInfo>().IsVisible),
                Pair("TankRightBottom/BG/junguan/group/Btn_peiyang", () => gui.GetGUIWindow<GUIGeneralInfo>() != null),
                Pair("TankRightBottom/BG/zhanshu/group/Btn_keji", () => game.Got("GS", PacketOpcode.C2GS_TECHNOLOGY_GETTECHNOLOGY_REQ)),
                Pair("TankRightBottom/BG/zhanshu/group/Btn_zhenxing", () => gui.GetGUIWindow<GUIFormation>() != null),
                Pair("TankRightBottom/BG/shejiao/group/Btn_gonghui", () => game.Got("GS", PacketOpcode.FACTION_MEMBER_INFO_REQ)),
                Pair("TankRightBottom/BG/xitong/ButtonInvisible", () => gui.GetGUIWindow<GUIConfig>() != null),
            };
            foreach (KeyValuePair<string, Func<bool>> button in buttons)
            {
                // A button of a group is reached by opening its group first.
                int group = button.Key.IndexOf("/group/");
                // IndexOf returns -1 when there is no "/group/", so only grouped buttons get the
                // extra tap; for "TankRightBottom/BG/zhanshu/group/Btn_keji" the group tapped is
                // "TankRightBottom/BG/zhanshu/ButtonInvisible".
                if (group > 0) game.Player.Execute("tap GUIMainTank/" + button.Key.Substring(0, group) + "/ButtonInvisible");
                Assert.Equal("tapped GUIMainTank/" + button.Key, game.Player.Execute("tap GUIMainTank/" + button.Key));
                // The path is passed as the failure message, so a failure names the button whose
                // window or request never came.
                Assert.True(game.RunUntil(button.Value, 1500), button.Key);
            }
        }
    }

    /// <summary>
    /// A short helper so that each list entry is a single call.
    /// </summary>
    static KeyValuePair<string, Func<bool>> Pair(string path, Func<bool> opened)
    {
        return new KeyValuePair<string, Func<bool>>(path, opened);
    }

    [Fact]
    public void TheChatBubbleAndTheHintButtonShowThePushes()
    {
        World world = GameHarness.ExampleWorld();
        // Every scripted push is cleared, so only the three below reach the client, and all three
        // arrive when the main screen asks for the bulletin list.
        world.pushes.Clear();
        world.pushes["C2GS_BulletinBoard_Get_List_Req"] = new List<World.Push>
        {
            new World.Push { opcode = "GS2C_NOTIFY_SEND_RES", body = new JsonObject { ["roleId"] = 7, ["roleName"] = "Skipper", ["message"] = "Fair winds" } },
            new World.Push { opcode = "GS2C_Notify_System_Send_Res", body = new JsonObject { ["message"] = "The port fair opens at noon." } },
            new World.Push { opcode = "GS2C_Arena_Attacked_Log_Res", body = new JsonObject { ["errorCode"] = 10000, ["arenaAttackedLog"] = new JsonArray { new JsonObject { ["admiralName"] = "Raider", ["rankChange"] = 3, ["rankNumNow"] = 40 } } } },
        };
        using (GameHarness game = new GameHarness(world, tutorialDone: true))
        {
            game.EnterPort();
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIMainTank").Contains("Fair winds"), 120));
            // The arena log's admiralName becomes the hint button's text.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIMainTank").Contains("hintMsgBtn [UIButton] text=\"Raider\""), 120));
            // The system notice runs in the ticker.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIMainTank").Contains("SystemNotifyText/NotifyText [SpriteText] text=\"The port fair opens at noon.\""), 120));
        }
    }
}
