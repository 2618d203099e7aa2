/*
 * Declares protobuf-net contracts for port investment: an info request and an invest request keyed
 * by a sea id, their responses, and a per-port detail record. The info response carries camp-wide
 * long totals and a list of per-entry investment records. It also carries an optional record for
 * the requesting role, and both of these records are nested contracts.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Port_Invest_Info_Req
    {
        [ProtoMember(1)] public int seaId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Port_Invest_Req
    {
        /// <summary>
        /// money is an int here, while the info response reports Port_Money and Role_Invest as
        /// longs, so those totals can exceed what a single invest request can carry.
        /// </summary>
        [ProtoMember(1)] public int money { get; set; }
        [ProtoMember(2)] public int seaId { get; set; }
    }

    [ProtoContract]
    public class GS2C_Port_Invest_Info_Res
    {
        [ProtoMember(1)] public long Allies_Reputation { get; set; }
        [ProtoMember(2)] public List<GS2C_Port_Invest_Info_Res.All_Port_Invest> allPortInvest { get; set; } = new List<GS2C_Port_Invest_Info_Res.All_Port_Invest>();
        [ProtoMember(3)] public long Axis_Reputation { get; set; }
        [ProtoMember(4)] public int campId { get; set; }
        [ProtoMember(5)] public int errorCode { get; set; }
        [ProtoMember(6)] public int Flourish_Level { get; set; }
        [ProtoMember(7)] public long Flourish_Value { get; set; }
        [ProtoMember(8)] public long Port_Money { get; set; }
        /// <summary>
        /// Stays null when the sender omits it, while allPortInvest decodes to an empty list
        /// because of its initializer.
        /// </summary>
        [ProtoMember(9)] public Role_Port_Invest rolePortInvest { get; set; }
        [ProtoContract]
        public class All_Port_Invest
        {
            [ProtoMember(1)] public int campId { get; set; }
            [ProtoMember(2)] public int Flourish { get; set; }
            [ProtoMember(3)] public int Influence { get; set; }
            [ProtoMember(4)] public int money { get; set; }
            [ProtoMember(5)] public string roleName { get; set; }
        }

        [ProtoContract]
        public class Role_Port_Invest
        {
            [ProtoMember(1)] public int Role_Influence { get; set; }
            [ProtoMember(2)] public long Role_Invest { get; set; }
            /// <summary>
            /// Most_Money is an int beside the long Role_Invest and Contribution fields. Both types
            /// are varints, so widening it to long under the same tag keeps it wire-compatible.
            /// </summary>
            [ProtoMember(3)] public int Most_Money { get; set; }
            [ProtoMember(4)] public long Contribution { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_Port_Invest_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int influence { get; set; }
        [ProtoMember(3)] public int money { get; set; }
        [ProtoMember(4)] public int portFlourish { get; set; }
        [ProtoMember(5)] public int reputation { get; set; }
    }

    [ProtoContract]
    public class Port_Detail
    {
        [ProtoMember(1)] public int contribution { get; set; }
        [ProtoMember(2)] public int portID { get; set; }
        [ProtoMember(3)] public int produceMoney { get; set; }
        [ProtoMember(4)] public int produceOil { get; set; }
    }
}
