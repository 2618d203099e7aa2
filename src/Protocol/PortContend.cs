/*
 * Declares protobuf-net contracts for a port contend event: member-less requests to enter, exit,
 * start and stop battles or claim rewards, requests to buy command or inspire, and their
 * responses. BI_PortContend_Mes is a shared battle snapshot, embedded by both the enter response
 * and the contend notify response. It holds per-camp role lists, fractions, a battle feed and win
 * rankings. BI_PortContend_Battle_Result_Mes and BI_PortContend_Reward_Mes are embedded in the
 * battle notify and reward responses. An int enum with values 1 to 4 is declared alongside them.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class BI_PortContend_Battle_Result_Mes
    {
        [ProtoMember(1)] public int battleResult { get; set; }
        [ProtoMember(2)] public int opponentCampId { get; set; }
        [ProtoMember(3)] public string opponentRoleName { get; set; }
        [ProtoMember(4)] public int rewardContribution { get; set; }
        [ProtoMember(5)] public int rewardFeat { get; set; }
        [ProtoMember(6)] public int rewardFraction { get; set; }
        [ProtoMember(7)] public int rewardHonor { get; set; }
        [ProtoMember(8)] public int winNumber { get; set; }
    }

    [ProtoContract]
    public class BI_PortContend_Mes
    {
        /// <summary>
        /// alliesCampRoles and axisCampRoles use the same RoleInfo contract, at tags 1 and 5. Each
        /// list decodes to empty rather than null when no roles are sent.
        /// </summary>
        [ProtoMember(1)] public List<BI_PortContend_Mes.RoleInfo> alliesCampRoles { get; set; } = new List<BI_PortContend_Mes.RoleInfo>();
        [ProtoMember(2)] public int alliesFraction { get; set; }
        [ProtoMember(3)] public int artilleryAttackAdditional { get; set; }
        [ProtoMember(4)] public int artilleryLevel { get; set; }
        [ProtoMember(5)] public List<BI_PortContend_Mes.RoleInfo> axisCampRoles { get; set; } = new List<BI_PortContend_Mes.RoleInfo>();
        [ProtoMember(6)] public int axisFraction { get; set; }
        [ProtoMember(7)] public List<BI_PortContend_Mes.BattlePublish> battlePublishes { get; set; } = new List<BI_PortContend_Mes.BattlePublish>();
        [ProtoMember(8)] public int portCampId { get; set; }
        [ProtoMember(9)] public int seaId { get; set; }
        [ProtoMember(10)] public List<BI_PortContend_Mes.WinTop> winTops { get; set; } = new List<BI_PortContend_Mes.WinTop>();
        /// <summary>
        /// Tag 11 is the highest in use, so new fields must take 12 or higher. Older decoders then
        /// skip them instead of misreading them.
        /// </summary>
        [ProtoMember(11)] public int remainSecond { get; set; }
        [ProtoContract]
        public class BattlePublish
        {
            [ProtoMember(1)] public string failRoleName { get; set; }
            /// <summary>
            /// false is omitted on the wire, so a reader sees false both when false was sent and
            /// when nothing was sent.
            /// </summary>
            [ProtoMember(2)] public bool isFlat { get; set; }
            [ProtoMember(3)] public int rewardFraction { get; set; }
            [ProtoMember(4)] public int winCampId { get; set; }
            [ProtoMember(5)] public int winNumber { get; set; }
            [ProtoMember(6)] public string winRoleName { get; set; }
        }

        [ProtoContract]
        public class RoleInfo
        {
            /// <summary>
            /// RoleInfo wraps a single string, so each role in the camp lists is its own
            /// length-delimited sub-message.
            /// </summary>
            [ProtoMember(1)] public string roleName { get; set; }
        }

        [ProtoContract]
        public class WinTop
        {
            [ProtoMember(1)] public int campId { get; set; }
            [ProtoMember(2)] public string roleName { get; set; }
            [ProtoMember(3)] public int winNumber { get; set; }
        }
    }

    [ProtoContract]
    public class BI_PortContend_Reward_Mes
    {
        /// <summary>
        /// isSelf and topSerial are plain per-entry values. The rewardTop list keeps whatever order
        /// the sender wrote, independent of topSerial.
        /// </summary>
        [ProtoMember(1)] public bool isSelf { get; set; }
        [ProtoMember(2)] public int rewardContribution { get; set; }
        [ProtoMember(3)] public int rewardFeat { get; set; }
        [ProtoMember(4)] public int rewardHonor { get; set; }
        [ProtoMember(5)] public string roleName { get; set; }
        [ProtoMember(6)] public int topSerial { get; set; }
        [ProtoMember(7)] public int totalFraction { get; set; }
    }

    /// <summary>
    /// Encodes to zero bytes, as do the other member-less requests below.
    /// </summary>
    [ProtoContract]
    public class C2GS_PortContend_Buy_Command_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortContend_Buy_Inspire_Req
    {
        /// <summary>
        /// buyType is a plain int with no enum in this contract. A value of 0 is not written and
        /// reads back as 0.
        /// </summary>
        [ProtoMember(1)] public int buyType { get; set; }
    }

    [ProtoContract]
    public class C2GS_PortContend_Enter_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortContend_Exit_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortContend_Get_Contend_Reward_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortContend_IsBegin_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortContend_Receive_Reward_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortContend_Start_Battle_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortContend_Stop_Battle_Req
    {
    }

    [ProtoContract]
    public class GS2C_PortContend_Battle_Notify_Res
    {
        /// <summary>
        /// When the nested result is not sent the property stays null, so readers must check it
        /// before use, even when errorCode is 0.
        /// </summary>
        [ProtoMember(1)] public BI_PortContend_Battle_Result_Mes battleResult { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortContend_Buy_Command_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int totalCommand { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortContend_Buy_Inspire_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int totalInspire { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortContend_Contend_Notify_Res
    {
        [ProtoMember(1)] public BI_PortContend_Mes battleInfo { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortContend_Contend_Reward_Notify_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortContend_Enter_Res
    {
        /// <summary>
        /// The same BI_PortContend_Mes snapshot as in the contend notify response, sent with
        /// command and inspire as separate ints.
        /// </summary>
        [ProtoMember(1)] public BI_PortContend_Mes battleInfo { get; set; }
        [ProtoMember(2)] public int command { get; set; }
        [ProtoMember(3)] public int errorCode { get; set; }
        [ProtoMember(4)] public int inspire { get; set; }
    }

    /// <summary>
    /// Has no fields, so unlike most responses here it carries no errorCode.
    /// </summary>
    [ProtoContract]
    public class GS2C_PortContend_Exit_Res
    {
    }

    [ProtoContract]
    public class GS2C_PortContend_Get_Contend_Reward_Res
    {
        [ProtoMember(1)] public int alliesTotalFraction { get; set; }
        [ProtoMember(2)] public int axisTotalFraction { get; set; }
        /// <summary>
        /// A plain int rather than Portcontend_ChangeCampStatus_Type, so any value decodes without
        /// a check. A value of 0, which is also what an absent field reads as, matches no member of
        /// that enum.
        /// </summary>
        [ProtoMember(3)] public int changeCampStatus { get; set; }
        [ProtoMember(4)] public int errorCode { get; set; }
        [ProtoMember(5)] public int failCampId { get; set; }
        [ProtoMember(6)] public List<BI_PortContend_Reward_Mes> rewardTop { get; set; } = new List<BI_PortContend_Reward_Mes>();
        [ProtoMember(7)] public int seaId { get; set; }
        [ProtoMember(8)] public int winCampId { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortContend_IsBegin_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public bool isOpen { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortContend_Open_Notify_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortContend_Receive_Reward_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int rewardContribution { get; set; }
        [ProtoMember(3)] public int rewardFeat { get; set; }
        [ProtoMember(4)] public int rewardHonor { get; set; }
        [ProtoMember(5)] public int rewardIngot { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortContend_Start_Battle_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortContend_Stop_Battle_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    /// <summary>
    /// Starts at 1, so no member equals default(int). Casting an unset 0 gives an unnamed value,
    /// not any of these four.
    /// </summary>
    public enum Portcontend_ChangeCampStatus_Type
    {
        Portcontend_Change_Camp_Type_Occupied = 1,
        Portcontend_Change_Camp_Type_Convert = 2,
        Portcontend_Change_Camp_Type_Defend = 3,
        Portcontend_Change_Camp_Type_Failure = 4,
    }
}
