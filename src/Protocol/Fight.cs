/*
 * Declares two protobuf-net contracts: a request carrying only a sea id, and a response with camp
 * and country ids, flourish and reputation figures, hold days and two nested lists of per-role
 * entries. Each ProtoMember number is the property's wire tag, so tags must stay fixed while
 * property names may change freely.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Fight_Port_Info_Req
    {
        [ProtoMember(1)] public int seaId { get; set; }
    }

    [ProtoContract]
    public class GS2C_Fight_Port_Info_Res
    {
        [ProtoMember(1)] public bool camp_change { get; set; }
        [ProtoMember(2)] public int campId { get; set; }
        [ProtoMember(3)] public int countryId { get; set; }
        [ProtoMember(4)] public long Current_Flourishi_Value { get; set; }
        [ProtoMember(5)] public int errorCode { get; set; }
        [ProtoMember(6)] public int Flourish_Level { get; set; }
        [ProtoMember(7)] public long Flourish_Value { get; set; }
        [ProtoMember(8)] public long Hold_Days { get; set; }
        /// <summary>
        /// Both lists start empty rather than null, so readers can iterate them even when the
        /// message carried no entries; tags here follow alphabetical property order, so a new field
        /// should take tag 12 rather than be slotted in by name.
        /// </summary>
        [ProtoMember(9)] public List<GS2C_Fight_Port_Info_Res.Port_Fight> portFight { get; set; } = new List<GS2C_Fight_Port_Info_Res.Port_Fight>();
        [ProtoMember(10)] public List<GS2C_Fight_Port_Info_Res.Port_Invest> portInvest { get; set; } = new List<GS2C_Fight_Port_Info_Res.Port_Invest>();
        [ProtoMember(11)] public int Reputation_Rate { get; set; }
        [ProtoContract]
        public class Port_Fight
        {
            /// <summary>
            /// fightValue is a float, encoded as a fixed 4-byte value rather than a varint like the
            /// long money fields below.
            /// </summary>
            [ProtoMember(1)] public float fightValue { get; set; }
            [ProtoMember(2)] public string roleName { get; set; }
        }

        [ProtoContract]
        public class Port_Invest
        {
            [ProtoMember(1)] public long affect { get; set; }
            [ProtoMember(2)] public string roleName { get; set; }
            [ProtoMember(3)] public long totalMoney { get; set; }
        }
    }
}
