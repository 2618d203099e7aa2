/*
 * Declares protobuf-net contracts for exchanging ingots: a status query, an info query and the
 * exchange itself, each with a response. The exchange response reports ingots consumed and money
 * gained, with extraGetMoney kept apart from getMoney, while the status and info responses report
 * exchangedNumber against exchangeMaxNumber.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    /// <summary>
    /// The exchange and info requests both carry only exchangeNumber at tag 1, so on the wire they
    /// differ by message type alone.
    /// </summary>
    [ProtoContract]
    public class C2GS_Ingot_Exchange_Exchange_Req
    {
        [ProtoMember(1)] public int exchangeNumber { get; set; }
    }

    [ProtoContract]
    public class C2GS_Ingot_Exchange_Get_Exchange_Info_Req
    {
        [ProtoMember(1)] public int exchangeNumber { get; set; }
    }

    [ProtoContract]
    public class C2GS_Ingot_Exchange_Is_Exchange_Req
    {
    }

    [ProtoContract]
    public class GS2C_Ingot_Exchange_Exchange_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int exchangedNumber { get; set; }
        [ProtoMember(3)] public int consumeIngot { get; set; }
        [ProtoMember(4)] public int getMoney { get; set; }
        [ProtoMember(5)] public int extraGetMoney { get; set; }
    }

    [ProtoContract]
    public class GS2C_Ingot_Exchange_Get_Exchange_Info_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int exchangedNumber { get; set; }
        [ProtoMember(3)] public int exchangeMaxNumber { get; set; }
        [ProtoMember(4)] public int consumeIngot { get; set; }
        [ProtoMember(5)] public int getMoney { get; set; }
    }

    [ProtoContract]
    public class GS2C_Ingot_Exchange_Is_Exchange_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public bool isExchange { get; set; }
        [ProtoMember(3)] public int exchangedNumber { get; set; }
        [ProtoMember(4)] public int exchangeMaxNumber { get; set; }
    }
}
