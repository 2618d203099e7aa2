/*
 * Declares protobuf-net contracts for a statistics query: an empty request and a 37-field response
 * of counts keyed by short prefixes such as bb, cv and ss, in overall, pve and pvp groups, plus
 * daily amounts, port details and totals. Tags 1 to 37 follow alphabetical property order, so a
 * new field should take tag 38; shifting existing tags would misread every older payload.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Information_Req
    {
    }

    [ProtoContract]
    public class GS2C_Information_Res
    {
        [ProtoMember(1)] public int bbNum { get; set; }
        [ProtoMember(2)] public int bcNum { get; set; }
        [ProtoMember(3)] public int caNum { get; set; }
        [ProtoMember(4)] public int clNum { get; set; }
        [ProtoMember(5)] public int cvNum { get; set; }
        [ProtoMember(6)] public int dailyMoneyNum { get; set; }
        [ProtoMember(7)] public int dailyOilNum { get; set; }
        [ProtoMember(8)] public int ddNum { get; set; }
        [ProtoMember(9)] public int errorCode { get; set; }
        /// <summary>
        /// The overall group has ot8Num, the pve group both pveOt8Num and pveOt9Num plus
        /// pveChestNum, and the pvp group only pvpOt8Num, so the three groups do not line up one to
        /// one.
        /// </summary>
        [ProtoMember(10)] public int ot8Num { get; set; }
        [ProtoMember(11)] public List<Port_Detail> portDetail { get; set; } = new List<Port_Detail>();
        [ProtoMember(12)] public int pveBbNum { get; set; }
        [ProtoMember(13)] public int pveBcNum { get; set; }
        [ProtoMember(14)] public int pveCaNum { get; set; }
        [ProtoMember(15)] public int pveChestNum { get; set; }
        [ProtoMember(16)] public int pveClNum { get; set; }
        [ProtoMember(17)] public int pveCvNum { get; set; }
        [ProtoMember(18)] public int pveDdNum { get; set; }
        [ProtoMember(19)] public int pveOt8Num { get; set; }
        [ProtoMember(20)] public int pveOt9Num { get; set; }
        [ProtoMember(21)] public int pveSsNum { get; set; }
        [ProtoMember(22)] public int pveTotalKillNum { get; set; }
        [ProtoMember(23)] public int pveVictoryNum { get; set; }
        [ProtoMember(24)] public int pvpBbNum { get; set; }
        [ProtoMember(25)] public int pvpBcNum { get; set; }
        [ProtoMember(26)] public int pvpCaNum { get; set; }
        [ProtoMember(27)] public int pvpClNum { get; set; }
        [ProtoMember(28)] public int pvpCvNum { get; set; }
        [ProtoMember(29)] public int pvpDdNum { get; set; }
        [ProtoMember(30)] public int pvpOt8Num { get; set; }
        [ProtoMember(31)] public int pvpSsNum { get; set; }
        [ProtoMember(32)] public int pvpTotalKillNum { get; set; }
        [ProtoMember(33)] public int pvpVictoryNum { get; set; }
        /// <summary>
        /// An int, so it cannot hold a fractional rate directly.
        /// </summary>
        [ProtoMember(34)] public int pvpVictoryRate { get; set; }
        [ProtoMember(35)] public int ssNum { get; set; }
        [ProtoMember(36)] public int totalContribution { get; set; }
        [ProtoMember(37)] public int totalWarshipNum { get; set; }
    }
}
