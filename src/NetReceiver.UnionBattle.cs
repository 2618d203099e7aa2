/*
 * Partial NetReceiver handlers for union battle packets from the server. Each handler takes the
 * decoded object from the packet's m_object and casts it to the type named in its PacketHandler
 * attribute. It acts only when errorCode is 10000. The five notification handlers then look up the
 * GUISociatyBattle window through the GUI manager and pass it the response if the window exists.
 * The reward handler shows a success or failure tip instead, and the quit handler takes no action.
 */
using UnityEngine;

using sg;

/// <summary>
/// 
/// PACKET RECEIVER
/// 
/// </summary>
public   partial  class NetReceiver : Singleton<NetReceiver>
{

    /// <summary>
    /// 工会战小组战斗结束
    /// </summary>
    [PacketHandler(PacketOpcode.UNION_BATTLE_NOTIFY_END_RES, typeof(GS2C_UnionBattle_Notify_End_Res))]
    public void GS2C_UnionBattle_Notify_End_Res(Packet pak)
    {
        // The cast relies on the attribute's type matching the object the dispatcher stored in
        // m_object; any other object type throws InvalidCastException here.
        GS2C_UnionBattle_Notify_End_Res rev = (GS2C_UnionBattle_Notify_End_Res)pak.m_object;
        // 10000 is the only code treated as success, so a notification with any other code is
        // dropped without feedback.
        if (rev.errorCode == 10000)
        {
            // The window is looked up on every notification rather than cached, so whichever
            // GUISociatyBattle instance the manager returns at that moment receives the data.
            GUISociatyBattle ssb = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            // When no window is returned, the notification is discarded, and the UI is not updated
            // by this packet later.
            if (ssb!=null)
            {
                // The end-of-group-battle response is routed to UnionBattleBaqiangNotify.
                ssb.UnionBattleBaqiangNotify(rev);
            }
        }
    }


    /// <summary>
    /// 工会战淘汰赛战斗通知
    /// </summary>
    [PacketHandler(PacketOpcode.UNION_BATTLE_NOTIFY_KNOCKOUT_FIGHTING_RES, typeof(GS2C_UnionBattle_Notify_Knockout_Fighting_Res))]
    public void GS2C_UnionBattle_Notify_Knockout_Fighting_Res(Packet pak)
    {
        GS2C_UnionBattle_Notify_Knockout_Fighting_Res rev = (GS2C_UnionBattle_Notify_Knockout_Fighting_Res)pak.m_object;
        if (rev.errorCode == 10000)
        {
            GUISociatyBattle ssb = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            if (ssb != null)
            {
                // Knockout fight notifications go to the same window as the group-stage ones,
                // through UnionBattleKnockoutFightingNotify.
                ssb.UnionBattleKnockoutFightingNotify(rev);
            }
        }
    }
    
    /// <summary>
    /// 工会战淘汰赛席位变化
    /// </summary>
    [PacketHandler(PacketOpcode.UNION_BATTLE_NOTIFY_KNOCKOUT_SEATS_CHANGE_RES, typeof(GS2C_UnionBattle_Notify_Knockout_Seats_Change_Res))]
    public void GS2C_UnionBattle_Notify_Knockout_Seats_Change_Res(Packet pak)
    {
        GS2C_UnionBattle_Notify_Knockout_Seats_Change_Res rev = (GS2C_UnionBattle_Notify_Knockout_Seats_Change_Res)pak.m_object;
        if (rev.errorCode == 10000)
        {
            GUISociatyBattle ssb = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            if (ssb != null)
            {
                // Seat changes in the knockout stage are forwarded unchanged to
                // UnionBattleKnockoutSeatNotify.
                ssb.UnionBattleKnockoutSeatNotify(rev);
            }
        }
    }


    /// <summary>
    /// 海域改变
    /// </summary>
    [PacketHandler(PacketOpcode.UNION_BATTLE_NOTIFY_SEAS_CHANGE_RES, typeof(GS2C_UnionBattle_Notify_Seas_Change_Res))]
    public void GS2C_UnionBattle_Notify_Seas_Change_Res(Packet pak)
    {
        GS2C_UnionBattle_Notify_Seas_Change_Res rev = (GS2C_UnionBattle_Notify_Seas_Change_Res)pak.m_object;
        if (rev.errorCode == 10000)
        {
            GUISociatyBattle ssb = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            if (ssb != null)
            {
                // Sea-area changes reach the window through UnionBattleSeaChangeNotify, under the
                // same success and null checks as the other notifications.
                ssb.UnionBattleSeaChangeNotify(rev);
            }
        }
    }

    /// <summary>
    /// 工会战开始通知
    /// </summary>
    [PacketHandler(PacketOpcode.UNION_BATTLE_NOTIFY_START_RES, typeof(GS2C_UnionBattle_Notify_Start_Res))]
    public void GS2C_UnionBattle_Notify_Start_Res(Packet pak)
    {
        GS2C_UnionBattle_Notify_Start_Res rev = (GS2C_UnionBattle_Notify_Start_Res)pak.m_object;
        if (rev.errorCode == 10000)
        {
            GUISociatyBattle ssb = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            if (ssb != null)
            {
                // The battle-start notification is routed to UnionBattleMingesaiNotify.
                ssb.UnionBattleMingesaiNotify(rev);
            }
        }
    }

    /// <summary>
    /// 放弃工会战
    /// </summary>
    [PacketHandler(PacketOpcode.UNION_BATTLE_QUIT_RES, typeof(GS2C_UnionBattle_Quit_Res))]
    public void GS2C_UnionBattle_Quit_Res(Packet pak)
    {
        GS2C_UnionBattle_Quit_Res rev = (GS2C_UnionBattle_Quit_Res)pak.m_object;
        if (rev.errorCode == 10000)
        {

        }
    }


    /// <summary>
    /// 工会战领取奖励
    /// </summary>
    [PacketHandler(PacketOpcode.UNION_BATTLE_RECEIVE_REWARD_RES, typeof(GS2C_UnionBattle_Receive_Reward_Res))]
    public void GS2C_UnionBattle_Receive_Reward_Res(Packet pak)
    {
        GS2C_UnionBattle_Receive_Reward_Res rev = (GS2C_UnionBattle_Receive_Reward_Res)pak.m_object;
        if (rev.errorCode == 10000)
        {
            // On success the tip text is looked up in the data table by word id 30000065.
            string str = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000065);
            // The looked-up text is passed to ShowSimpleCenterTips along with the argument 3.
            Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(str, 3);
        }
        else
        {
            // Every error code other than 10000 shares one message, word id 30000066, so the
            // specific error is not shown to the player.
            string str = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000066);
            Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(str, 3);
        }
    }
}
