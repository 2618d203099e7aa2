/*
 * Declares the protobuf-net message contracts for the boss battle: ten field-less classes whose
 * type is their whole content, and replies that each put errorCode at tag 1 followed by boss,
 * damage, timing and reward figures. Each ProtoMember number is the field's wire tag, so
 * renumbering or reusing a tag breaks peers built against the old numbers, while renaming a
 * property changes nothing on the wire. Both ranking replies list the shared
 * BI_BossBattle_Player_Top_Mes type. The two fighting snapshots each nest their own PlayerInfo
 * with identical tags.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    /// <summary>
    /// One ranking row, shared by the current and history top lists. protobuf-net omits zero ints
    /// and false bools, so a zero reward and an unset reward decode alike. roleName stays null when
    /// the sender leaves it unset.
    /// </summary>
    [ProtoContract]
    public class BI_BossBattle_Player_Top_Mes
    {
        [ProtoMember(1)] public string roleName { get; set; }
        [ProtoMember(2)] public int roleDegree { get; set; }
        [ProtoMember(3)] public int harm { get; set; }
        [ProtoMember(4)] public bool isLastKilled { get; set; }
        [ProtoMember(5)] public int rewardMoney { get; set; }
        [ProtoMember(6)] public int rewardFeat { get; set; }
        [ProtoMember(7)] public int rewardHonor { get; set; }
        [ProtoMember(8)] public int rewardItemId { get; set; }
        [ProtoMember(9)] public int rewardItemNumber { get; set; }
    }

    /// <summary>
    /// This and the nine other member-less classes below serialize to zero bytes and carry no data
    /// of their own. Adding a field later keeps old empty payloads readable, because absent fields
    /// take their defaults.
    /// </summary>
    [ProtoContract]
    public class C2GS_BossBattle_Clear_CD_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Contend_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Description_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Get_Fighting_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Get_History_Player_Top_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Get_Player_Top_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Get_Reward_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Info_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Quit_Fighting_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Receive_Reward_Req
    {
    }

    [ProtoContract]
    public class GS2C_BossBattle_Clear_CD_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_BossBattle_Contend_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// harm and totalHarm are independent tags 2 and 3; nothing in the contract derives one
        /// from the other, so a sender has to fill both.
        /// </summary>
        [ProtoMember(2)] public int harm { get; set; }
        [ProtoMember(3)] public int totalHarm { get; set; }
    }

    [ProtoContract]
    public class GS2C_BossBattle_Description_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// openTime is free text on the wire; unlike the minute count at tag 3, the contract fixes
        /// no format for it.
        /// </summary>
        [ProtoMember(2)] public string openTime { get; set; }
        [ProtoMember(3)] public int continueMinute { get; set; }
        [ProtoMember(4)] public int limitDegree { get; set; }
    }

    [ProtoContract]
    public class GS2C_BossBattle_Get_Fighting_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int bossId { get; set; }
        [ProtoMember(3)] public int bossLife { get; set; }
        [ProtoMember(4)] public int bossTotalLife { get; set; }
        /// <summary>
        /// Starts as an empty list, so a reply with no roles decodes to an empty list rather than
        /// null; each received element is appended to this instance.
        /// </summary>
        [ProtoMember(5)] public List<PlayerInfo> roles { get; set; } = new List<PlayerInfo>();
        /// <summary>
        /// This type and GS2C_BossBattle_Notify_Fighting_Res.PlayerInfo are distinct C# types with
        /// the same eight tags and wire types. Bytes of one decode as the other, but an instance of
        /// one can't go into the other's list.
        /// </summary>
        [ProtoContract]
        public class PlayerInfo
        {
            [ProtoMember(1)] public int roleId { get; set; }
            [ProtoMember(2)] public string roleName { get; set; }
            [ProtoMember(3)] public int roleDegree { get; set; }
            [ProtoMember(4)] public string roleImage { get; set; }
            [ProtoMember(5)] public int warshipModelId { get; set; }
            [ProtoMember(6)] public int harm { get; set; }
            [ProtoMember(7)] public int totalHarm { get; set; }
            [ProtoMember(8)] public int harmNO { get; set; }
        }
    }

    /// <summary>
    /// Same layout as GS2C_BossBattle_Get_Player_Top_Res, errorCode at 1 and tops at 2, so a
    /// payload of one parses as the other.
    /// </summary>
    [ProtoContract]
    public class GS2C_BossBattle_Get_History_Player_Top_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<BI_BossBattle_Player_Top_Mes> tops { get; set; } = new List<BI_BossBattle_Player_Top_Mes>();
    }

    [ProtoContract]
    public class GS2C_BossBattle_Get_Player_Top_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<BI_BossBattle_Player_Top_Mes> tops { get; set; } = new List<BI_BossBattle_Player_Top_Mes>();
    }

    [ProtoContract]
    public class GS2C_BossBattle_Get_Reward_Res
    {
        /// <summary>
        /// Carries the same five reward values as BI_BossBattle_Player_Top_Mes, but at tags 3 to 7
        /// instead of 5 to 9, so the two types aren't wire-interchangeable.
        /// </summary>
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int totalHarm { get; set; }
        [ProtoMember(3)] public int rewardMoney { get; set; }
        [ProtoMember(4)] public int rewardFeat { get; set; }
        [ProtoMember(5)] public int rewardHonor { get; set; }
        [ProtoMember(6)] public int rewardItemId { get; set; }
        [ProtoMember(7)] public int rewardItemNumber { get; set; }
    }

    [ProtoContract]
    public class GS2C_BossBattle_Info_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public bool isOpen { get; set; }
        /// <summary>
        /// status is a bare int with no enum in the contract, so its values are fixed only by the
        /// code on each side.
        /// </summary>
        [ProtoMember(3)] public int status { get; set; }
        [ProtoMember(4)] public int nextStatusRemainderSecond { get; set; }
        [ProtoMember(5)] public int continueSecond { get; set; }
        [ProtoMember(6)] public int clearCDConsumeIngot { get; set; }
    }

    [ProtoContract]
    public class GS2C_BossBattle_Notify_End_Res
    {
        /// <summary>
        /// nextStatusRemainderSecond and continueSecond sit at tags 4 and 5 here, as they do in
        /// GS2C_BossBattle_Info_Res and GS2C_BossBattle_Notify_Start_Res. lastKilledBossPlayerName
        /// is null when omitted, and a false bossIsKilled isn't written at all.
        /// </summary>
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public bool bossIsKilled { get; set; }
        [ProtoMember(3)] public string lastKilledBossPlayerName { get; set; }
        [ProtoMember(4)] public int nextStatusRemainderSecond { get; set; }
        [ProtoMember(5)] public int continueSecond { get; set; }
        [ProtoMember(6)] public int totalHarm { get; set; }
        [ProtoMember(7)] public int rewardMoney { get; set; }
        [ProtoMember(8)] public int rewardFeat { get; set; }
        [ProtoMember(9)] public int rewardHonor { get; set; }
        [ProtoMember(10)] public int rewardItemId { get; set; }
        [ProtoMember(11)] public int rewardItemNumber { get; set; }
        [ProtoMember(12)] public int rewardLastKillMoney { get; set; }
    }

    /// <summary>
    /// Tag for tag, the same layout as GS2C_BossBattle_Get_Fighting_Res; only the class names
    /// differ.
    /// </summary>
    [ProtoContract]
    public class GS2C_BossBattle_Notify_Fighting_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int bossId { get; set; }
        [ProtoMember(3)] public int bossLife { get; set; }
        [ProtoMember(4)] public int bossTotalLife { get; set; }
        [ProtoMember(5)] public List<PlayerInfo> roles { get; set; } = new List<PlayerInfo>();
        [ProtoContract]
        public class PlayerInfo
        {
            [ProtoMember(1)] public int roleId { get; set; }
            [ProtoMember(2)] public string roleName { get; set; }
            [ProtoMember(3)] public int roleDegree { get; set; }
            [ProtoMember(4)] public string roleImage { get; set; }
            [ProtoMember(5)] public int warshipModelId { get; set; }
            [ProtoMember(6)] public int harm { get; set; }
            [ProtoMember(7)] public int totalHarm { get; set; }
            [ProtoMember(8)] public int harmNO { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_BossBattle_Notify_Start_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int bossId { get; set; }
        /// <summary>
        /// bossTotalLife is tag 3 here but tag 4 in the two fighting replies, so code copying it
        /// between these types has to go by name, not by tag.
        /// </summary>
        [ProtoMember(3)] public int bossTotalLife { get; set; }
        [ProtoMember(4)] public int nextStatusRemainderSecond { get; set; }
        [ProtoMember(5)] public int continueSecond { get; set; }
    }

    [ProtoContract]
    public class GS2C_BossBattle_Quit_Fighting_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_BossBattle_Receive_Reward_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
