/*
 * Declares the protobuf-net message contracts for the protect feature: paired Req and Res classes,
 * their nested record types, and the shared ProtectedFleetData that both Protect_List_Res and
 * Protect_OwnStatus_Res carry. Each class holds only auto-properties tagged with ProtoMember
 * numbers, so the wire format is fixed by those numbers and the property types, not by the
 * property names. Several requests have no members and encode to an empty payload, so the message
 * type is their whole content.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Protect_Check_Req
    {
        [ProtoMember(1)] public int roleId { get; set; }
    }

    [ProtoContract]
    public class Protect_Check_Res
    {
        /// <summary>
        /// ProtoMember numbers are the wire tags: renumbering a member here breaks decoding against
        /// peers that still use the old numbers, while renaming the property does not.
        /// </summary>
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int rewardGongJi { get; set; }
        /// <summary>
        /// Protect_End_Res reports iron and wood as separate amounts, but this response carries a
        /// single combined rate field for both.
        /// </summary>
        [ProtoMember(3)] public int rewardIronWoodRate { get; set; }
        [ProtoMember(4)] public int rewardMoney { get; set; }
    }

    /// <summary>
    /// Has no members, so an instance encodes to zero bytes.
    /// </summary>
    [ProtoContract]
    public class Protect_End_Req
    {
    }

    [ProtoContract]
    public class Protect_End_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int rewardGongJi { get; set; }
        [ProtoMember(3)] public int rewardIron { get; set; }
        [ProtoMember(4)] public int rewardMoney { get; set; }
        [ProtoMember(5)] public int rewardWood { get; set; }
        [ProtoMember(6)] public int robbedNum { get; set; }
    }

    [ProtoContract]
    public class Protect_List_Req
    {
    }

    [ProtoContract]
    public class Protect_List_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Initialized to an empty list, so a decoded response with no fleet entries yields an
        /// empty list rather than null.
        /// </summary>
        [ProtoMember(2)] public List<ProtectedFleetData> protectedFleets { get; set; } = new List<ProtectedFleetData>();
        [ProtoMember(3)] public int robNumber { get; set; }
    }

    [ProtoContract]
    public class Protect_OwnStatus_Req
    {
    }

    [ProtoContract]
    public class Protect_OwnStatus_Res
    {
        [ProtoMember(1)] public int beenRobNum { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null when the field is absent from the message; read it
        /// with a null check.
        /// </summary>
        [ProtoMember(3)] public ProtectedFleetData ownProtectedFleet { get; set; }
        [ProtoMember(4)] public int protectDayNum { get; set; }
        [ProtoMember(5)] public bool startProtected { get; set; }
    }

    [ProtoContract]
    public class Protect_Promote_Money_Req
    {
    }

    [ProtoContract]
    public class Protect_Promote_Money_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int nextProtectIdxMoney { get; set; }
    }

    [ProtoContract]
    public class Protect_Promote_Req
    {
        [ProtoMember(1)] public int protectIdx { get; set; }
    }

    [ProtoContract]
    public class Protect_Promote_Res
    {
        [ProtoMember(1)] public int nextProtectIdx { get; set; }
    }

    [ProtoContract]
    public class Protect_Report_Req
    {
    }

    [ProtoContract]
    public class Protect_Report_Res
    {
        [ProtoMember(1)] public int beenRobbedNum { get; set; }
        [ProtoMember(2)] public int beenRobbedNumADay { get; set; }
        [ProtoMember(3)] public int errorCode { get; set; }
        /// <summary>
        /// Qualified with the outer class name because ProtectedReportData is nested inside this
        /// response type.
        /// </summary>
        [ProtoMember(4)] public List<Protect_Report_Res.ProtectedReportData> reportList { get; set; } = new List<Protect_Report_Res.ProtectedReportData>();
        [ProtoContract]
        public class ProtectedReportData
        {
            [ProtoMember(1)] public int GongJi { get; set; }
            [ProtoMember(2)] public int iron { get; set; }
            [ProtoMember(3)] public int money { get; set; }
            [ProtoMember(4)] public string otherPlayerName { get; set; }
            [ProtoMember(5)] public int protectedIdx { get; set; }
            /// <summary>
            /// Encoded as the enum's integer value.
            /// </summary>
            [ProtoMember(6)] public Protect_Report_Res.ProtectReportType reportType { get; set; }
            [ProtoMember(7)] public long time { get; set; }
            [ProtoMember(8)] public int wook { get; set; }
        }

        /// <summary>
        /// Values take implicit numbers 0 to 4 in declaration order, with PRT_HUHANG as 0;
        /// inserting or reordering members shifts those numbers and changes what already-encoded
        /// reports decode to.
        /// </summary>
        [ProtoContract]
        public enum ProtectReportType
        {
            PRT_HUHANG,
            PRT_ROB_SUCCESS,
            PRT_ROB_FAIL,
            PRT_ROBED_SUCCESS,
            PRT_ROBED_FAIL,
        }
    }

    [ProtoContract]
    public class Protect_Reward_Req
    {
    }

    [ProtoContract]
    public class Protect_Reward_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Has the same name as Protect_List_Res.protectedFleets, but its entries are
        /// ProtectRewardData, not ProtectedFleetData.
        /// </summary>
        [ProtoMember(2)] public List<Protect_Reward_Res.ProtectRewardData> protectedFleets { get; set; } = new List<Protect_Reward_Res.ProtectRewardData>();
        [ProtoContract]
        public class ProtectRewardData
        {
            [ProtoMember(1)] public int GongJiReward { get; set; }
            [ProtoMember(2)] public int ironReward { get; set; }
            [ProtoMember(3)] public float keepTime { get; set; }
            [ProtoMember(4)] public int moneyBase { get; set; }
            [ProtoMember(5)] public int woodReward { get; set; }
        }
    }

    [ProtoContract]
    public class Protect_Rob_Req
    {
        [ProtoMember(1)] public int robRoleId { get; set; }
    }

    [ProtoContract]
    public class Protect_Rob_Res
    {
        [ProtoMember(1)] public int robberGongJi { get; set; }
        [ProtoMember(2)] public int robberIron { get; set; }
        [ProtoMember(3)] public int robberMoney { get; set; }
        [ProtoMember(4)] public int robberResult { get; set; }
        [ProtoMember(5)] public int robberWood { get; set; }
    }

    [ProtoContract]
    public class Protect_Start_Req
    {
        [ProtoMember(1)] public int protectIdx { get; set; }
    }

    [ProtoContract]
    public class Protect_Start_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    /// <summary>
    /// Shared fleet entry: a list of these fills Protect_List_Res.protectedFleets and a single one
    /// fills Protect_OwnStatus_Res.ownProtectedFleet, so a change here alters both messages.
    /// </summary>
    [ProtoContract]
    public class ProtectedFleetData
    {
        [ProtoMember(1)] public int roleId { get; set; }
        [ProtoMember(2)] public string playerName { get; set; }
        [ProtoMember(3)] public int playerLevel { get; set; }
        [ProtoMember(4)] public int protectedIdx { get; set; }
        /// <summary>
        /// A float, so fractional values survive encoding, unlike the int fields of this type.
        /// </summary>
        [ProtoMember(5)] public float remainLeftTime { get; set; }
    }
}
