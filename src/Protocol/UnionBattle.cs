/*
 * Declares the protobuf-net messages for the union battle feature. The four BI_ classes are shared
 * records embedded in several replies, so a change to one of them alters every message that holds
 * it. The C2GS classes end in Req and most of them are empty; the GS2C classes end in Res, and the
 * Notify_ ones have no request in this file that matches them by name. Timing replies report
 * continueSecond, nextStatusRemainderSecond and often status as plain ints.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    /// <summary>
    /// One pairing of two unions, with the 1 and 2 suffixes keeping each side's id, name and seat
    /// count together; the name againstId also appears in Knockout_Contend_Req and
    /// Knockout_Get_Against_Res.
    /// </summary>
    [ProtoContract]
    public class BI_UnionBattle_Knockout_Against_Mes
    {
        [ProtoMember(1)] public int againstId { get; set; }
        [ProtoMember(2)] public int unionId1 { get; set; }
        [ProtoMember(3)] public int unionId2 { get; set; }
        [ProtoMember(4)] public string unionName1 { get; set; }
        [ProtoMember(5)] public string unionName2 { get; set; }
        [ProtoMember(6)] public int unionSeatsNumber1 { get; set; }
        [ProtoMember(7)] public int unionSeatsNumber2 { get; set; }
    }

    /// <summary>
    /// Embedded as a list in Knockout_Get_Against_Res and as a single value in
    /// Notify_Knockout_Seats_Change_Res; its seat id is named seatsId here but seatId in the
    /// contend request.
    /// </summary>
    [ProtoContract]
    public class BI_UnionBattle_Knockout_Seats_Mes
    {
        [ProtoMember(1)] public int battleLeaderArenaTop { get; set; }
        [ProtoMember(2)] public int battleLeaderDegree { get; set; }
        [ProtoMember(3)] public int battleLeaderId { get; set; }
        [ProtoMember(4)] public string battleLeaderImage { get; set; }
        [ProtoMember(5)] public string battleLeaderName { get; set; }
        [ProtoMember(6)] public int belongsUnionId { get; set; }
        [ProtoMember(7)] public int seatsId { get; set; }
        [ProtoMember(8)] public int winNumber { get; set; }
    }

    /// <summary>
    /// The first four tags match GS2C_UnionBattle_Notify_Seas_Change_Res, but tag 5 is seasId here
    /// and errorCode there, and tag 6 is a string here and an int there, so neither type parses the
    /// other's bytes.
    /// </summary>
    [ProtoContract]
    public class BI_UnionBattle_Seas_Mes
    {
        [ProtoMember(1)] public int battleLeaderId { get; set; }
        [ProtoMember(2)] public string battleLeaderName { get; set; }
        [ProtoMember(3)] public int belongsUnionId { get; set; }
        [ProtoMember(4)] public string belongsUnionName { get; set; }
        [ProtoMember(5)] public int seasId { get; set; }
        [ProtoMember(6)] public string seasName { get; set; }
    }

    /// <summary>
    /// Listed in both Get_Union_Top_Res and Notify_End_Res, pairing a sea name with a union's id
    /// and name.
    /// </summary>
    [ProtoContract]
    public class BI_UnionBattle_Union_Top_Mes
    {
        [ProtoMember(1)] public string seasName { get; set; }
        [ProtoMember(2)] public int unionId { get; set; }
        [ProtoMember(3)] public string unionName { get; set; }
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Contend_Req
    {
        /// <summary>
        /// Names one sea by the same seasId that Seas_Mes and Get_Seas_Req use.
        /// </summary>
        [ProtoMember(1)] public int seasId { get; set; }
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Get_History_Player_Top_Req
    {
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Get_History_Union_Top_Req
    {
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Get_Reward_Req
    {
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Get_Seas_List_Req
    {
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Get_Seas_Req
    {
        [ProtoMember(1)] public int seasId { get; set; }
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Get_Union_Top_Req
    {
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Info_Req
    {
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Knockout_Contend_Req
    {
        /// <summary>
        /// Matched by name to BI_UnionBattle_Knockout_Against_Mes.againstId and, for the seat, to
        /// the seatsId of the seats record.
        /// </summary>
        [ProtoMember(1)] public int againstId { get; set; }
        [ProtoMember(2)] public int seatId { get; set; }
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Knockout_Get_Against_Req
    {
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Knockout_Get_Fighting_Req
    {
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Quit_Req
    {
        [ProtoMember(1)] public int quitType { get; set; }
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Receive_Reward_Req
    {
    }

    /// <summary>
    /// Shares tags 1 to 5 with GS2C_UnionBattle_Knockout_Contend_Res, but tag 6 is the string
    /// oldUnionName here and the int oldunionId there, and tag 7 differs as well, so the two
    /// replies are separate shapes.
    /// </summary>
    [ProtoContract]
    public class GS2C_UnionBattle_Contend_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public bool isHaveBattleAnimation { get; set; }
        [ProtoMember(3)] public bool isProtection { get; set; }
        [ProtoMember(4)] public bool isWin { get; set; }
        [ProtoMember(5)] public string oldLeaderName { get; set; }
        [ProtoMember(6)] public string oldUnionName { get; set; }
        [ProtoMember(7)] public string protectionLeaderName { get; set; }
        [ProtoMember(8)] public int protectionRemainderSecond { get; set; }
        [ProtoMember(9)] public int seasId { get; set; }
    }

    /// <summary>
    /// Neither history reply carries an errorCode; the list is the whole body, and an empty list
    /// serializes to nothing.
    /// </summary>
    [ProtoContract]
    public class GS2C_UnionBattle_Get_History_Player_Top_Res
    {
        [ProtoMember(1)] public List<GS2C_UnionBattle_Get_History_Player_Top_Res.PlayerTop> tops { get; set; } = new List<GS2C_UnionBattle_Get_History_Player_Top_Res.PlayerTop>();
        [ProtoContract]
        public class PlayerTop
        {
            /// <summary>
            /// Tags follow declaration order here, not the name order used by most classes in this
            /// file.
            /// </summary>
            [ProtoMember(1)] public string roleName { get; set; }
            [ProtoMember(2)] public int record { get; set; }
            [ProtoMember(3)] public int rewardMoney { get; set; }
            [ProtoMember(4)] public int rewardFeat { get; set; }
            [ProtoMember(5)] public int rewardHonor { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Get_History_Union_Top_Res
    {
        [ProtoMember(1)] public List<GS2C_UnionBattle_Get_History_Union_Top_Res.UnionTop> tops { get; set; } = new List<GS2C_UnionBattle_Get_History_Union_Top_Res.UnionTop>();
        [ProtoContract]
        public class UnionTop
        {
            [ProtoMember(1)] public int top { get; set; }
            [ProtoMember(2)] public string unionName { get; set; }
            [ProtoMember(3)] public int unionDegree { get; set; }
            [ProtoMember(4)] public int totalRecord { get; set; }
        }
    }

    /// <summary>
    /// Holds record and the same three reward names as PlayerTop, but under tags 2 to 5 in name
    /// order rather than PlayerTop's 2 to 5 in declaration order, so values are copied by name.
    /// </summary>
    [ProtoContract]
    public class GS2C_UnionBattle_Get_Reward_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int record { get; set; }
        [ProtoMember(3)] public int rewardFeat { get; set; }
        [ProtoMember(4)] public int rewardHonor { get; set; }
        [ProtoMember(5)] public int rewardMoney { get; set; }
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Get_Seas_List_Res
    {
        /// <summary>
        /// The shared Seas_Mes records, with no errorCode beside them.
        /// </summary>
        [ProtoMember(1)] public List<BI_UnionBattle_Seas_Mes> seas { get; set; } = new List<BI_UnionBattle_Seas_Mes>();
    }

    /// <summary>
    /// Carries the leader fields of BI_UnionBattle_Knockout_Seats_Mes (arena top, degree, image,
    /// name, winNumber) under other tags, plus sea and union names, so it is filled field by field,
    /// not from a seats record's bytes.
    /// </summary>
    [ProtoContract]
    public class GS2C_UnionBattle_Get_Seas_Res
    {
        [ProtoMember(1)] public int battleLeaderArenaTop { get; set; }
        [ProtoMember(2)] public int battleLeaderDegree { get; set; }
        [ProtoMember(3)] public string battleLeaderImage { get; set; }
        [ProtoMember(4)] public string battleLeaderName { get; set; }
        [ProtoMember(5)] public string belongsUnionName { get; set; }
        [ProtoMember(6)] public int errorCode { get; set; }
        [ProtoMember(7)] public string seasName { get; set; }
        [ProtoMember(8)] public int winNumber { get; set; }
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Get_Union_Top_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<BI_UnionBattle_Union_Top_Mes> tops { get; set; } = new List<BI_UnionBattle_Union_Top_Mes>();
    }

    /// <summary>
    /// A false isOpen and zero seconds or status are not written by default, so an all-default
    /// reply has an empty body that still reads back as those same values.
    /// </summary>
    [ProtoContract]
    public class GS2C_UnionBattle_Info_Res
    {
        [ProtoMember(1)] public int continueSecond { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public bool isOpen { get; set; }
        [ProtoMember(4)] public int nextStatusRemainderSecond { get; set; }
        [ProtoMember(5)] public int status { get; set; }
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Knockout_Contend_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public bool isHaveBattleAnimation { get; set; }
        [ProtoMember(3)] public bool isProtection { get; set; }
        [ProtoMember(4)] public bool isWin { get; set; }
        [ProtoMember(5)] public string oldLeaderName { get; set; }
        [ProtoMember(6)] public int oldunionId { get; set; }
        [ProtoMember(7)] public int protectionRemainderSecond { get; set; }
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Knockout_Get_Against_Res
    {
        [ProtoMember(1)] public int againstId { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public List<BI_UnionBattle_Knockout_Seats_Mes> seats { get; set; } = new List<BI_UnionBattle_Knockout_Seats_Mes>();
        [ProtoMember(4)] public int unionId1 { get; set; }
        [ProtoMember(5)] public int unionId2 { get; set; }
        [ProtoMember(6)] public string unionName1 { get; set; }
        [ProtoMember(7)] public string unionName2 { get; set; }
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Knockout_Get_Fighting_Res
    {
        [ProtoMember(1)] public List<BI_UnionBattle_Knockout_Against_Mes> againsts { get; set; } = new List<BI_UnionBattle_Knockout_Against_Mes>();
        [ProtoMember(2)] public int errorCode { get; set; }
    }

    /// <summary>
    /// This and the other timing notices carry continueSecond and nextStatusRemainderSecond at tags
    /// 1 and 3 here, 2 and 4 in the knockout ones, so each must be read as its own type.
    /// </summary>
    [ProtoContract]
    public class GS2C_UnionBattle_Notify_End_Res
    {
        [ProtoMember(1)] public int continueSecond { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public int nextStatusRemainderSecond { get; set; }
        [ProtoMember(4)] public List<BI_UnionBattle_Union_Top_Mes> tops { get; set; } = new List<BI_UnionBattle_Union_Top_Mes>();
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Notify_Knockout_End_Res
    {
        [ProtoMember(1)] public List<BI_UnionBattle_Knockout_Against_Mes> againsts { get; set; } = new List<BI_UnionBattle_Knockout_Against_Mes>();
        [ProtoMember(2)] public int continueSecond { get; set; }
        [ProtoMember(3)] public int errorCode { get; set; }
        [ProtoMember(4)] public int nextStatusRemainderSecond { get; set; }
        [ProtoMember(5)] public int status { get; set; }
    }

    /// <summary>
    /// Same two tags and types as GS2C_UnionBattle_Knockout_Get_Fighting_Res, so either reply's
    /// bytes parse as the other.
    /// </summary>
    [ProtoContract]
    public class GS2C_UnionBattle_Notify_Knockout_Fighting_Res
    {
        [ProtoMember(1)] public List<BI_UnionBattle_Knockout_Against_Mes> againsts { get; set; } = new List<BI_UnionBattle_Knockout_Against_Mes>();
        [ProtoMember(2)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Notify_Knockout_Seats_Change_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Not initialised, so it stays null when no seats entry was sent; readers need a null
        /// check here, unlike the list members that start empty.
        /// </summary>
        [ProtoMember(2)] public BI_UnionBattle_Knockout_Seats_Mes seats { get; set; }
    }

    /// <summary>
    /// Identical tags and types to GS2C_UnionBattle_Notify_Knockout_End_Res, so the bytes of one
    /// parse as the other.
    /// </summary>
    [ProtoContract]
    public class GS2C_UnionBattle_Notify_Knockout_Start_Res
    {
        [ProtoMember(1)] public List<BI_UnionBattle_Knockout_Against_Mes> againsts { get; set; } = new List<BI_UnionBattle_Knockout_Against_Mes>();
        [ProtoMember(2)] public int continueSecond { get; set; }
        [ProtoMember(3)] public int errorCode { get; set; }
        [ProtoMember(4)] public int nextStatusRemainderSecond { get; set; }
        [ProtoMember(5)] public int status { get; set; }
    }

    /// <summary>
    /// Holds one sea's state flat instead of as a Seas_Mes, without seasName.
    /// </summary>
    [ProtoContract]
    public class GS2C_UnionBattle_Notify_Seas_Change_Res
    {
        [ProtoMember(1)] public int battleLeaderId { get; set; }
        [ProtoMember(2)] public string battleLeaderName { get; set; }
        [ProtoMember(3)] public int belongsUnionId { get; set; }
        [ProtoMember(4)] public string belongsUnionName { get; set; }
        [ProtoMember(5)] public int errorCode { get; set; }
        [ProtoMember(6)] public int seasId { get; set; }
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Notify_Start_Res
    {
        [ProtoMember(1)] public int continueSecond { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public int nextStatusRemainderSecond { get; set; }
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Quit_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    /// <summary>
    /// Like Quit_Res it holds only an errorCode; the reward amounts are in Get_Reward_Res.
    /// </summary>
    [ProtoContract]
    public class GS2C_UnionBattle_Receive_Reward_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
