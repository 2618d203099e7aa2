/*
 * Event publisher registered under the name "NetRewardPackage" for gift-package and diamond reward
 * query and claim results and for hint prompts. Each method raises one event through the base
 * class's Notify. The error code is the only argument, so subscribers must fetch any reward
 * details elsewhere.
 */
using UnityEngine;
using sg;
/// <summary>
/// 领取礼包
/// 领取钻石
/// </summary>
public class NetRewardPackagePublisher : EventManager.Publisher
{
    /// <summary>
    /// Returned by Name and used as this publisher's key. The field is mutable static.
    /// </summary>
    public static string NAME = "NetRewardPackage";

    public static string EventRewardCheck = "RewardCheck";
    public static string EventRewardReceive = "RewardReceive";
    /// <summary>
    /// The "Diamon" spelling is part of the event string, so subscribers must match it exactly.
    /// </summary>
    public static string EventDiamonRewardCheck = "DiamonRewardCheck";
    public static string EventDiamonRewardReceive = "DiamonRewardReceive";
    public static string EventHintMsg = "HintMsg";

    public override string Name
    {
        get
        {
            return NAME;
        }
    }

    /// <summary>
    /// 礼包领取查询
    /// </summary>
    public void NotifyRewardCheck(int errorcode)
    {
        Notify(NetRewardPackagePublisher.EventRewardCheck,errorcode);
    }

    /// <summary>
    /// 礼包领取
    /// </summary>
    public void NotifyRewardReceive(int  errorcode)
    {
        Notify(NetRewardPackagePublisher.EventRewardReceive,errorcode);
    }

    /// <summary>
    /// 钻石领取查询
    /// </summary>
    public void NotifyDiamonRewardCheck(int errorcode)
    {
        Notify(NetRewardPackagePublisher.EventDiamonRewardCheck,errorcode);   
    }

    /// <summary>
    /// 钻石领取
    /// </summary>
    public void NotifyDiamonRewardReceive(int errorcode)
    {
        Notify(NetRewardPackagePublisher.EventDiamonRewardReceive,errorcode);
    }

    /// <summary>
    /// 弹框提醒事件
    /// </summary>
    public void NotifyHintMsg(int errorcode)
    {
        // The hint event also carries just the error code.
        Notify(NetRewardPackagePublisher.EventHintMsg,errorcode);
    }
}
