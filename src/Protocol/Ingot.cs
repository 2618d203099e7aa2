using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Ingot_Exchange_Exchange_Req
    {
        [ProtoMember(1)] public int exchangeNumber;
    }

    [ProtoContract]
    public class C2GS_Ingot_Exchange_Get_Exchange_Info_Req
    {
        [ProtoMember(1)] public int exchangeNumber;
    }

    [ProtoContract]
    public class C2GS_Ingot_Exchange_Is_Exchange_Req
    {
    }

    [ProtoContract]
    public class GS2C_Ingot_Exchange_Exchange_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int exchangedNumber;
        [ProtoMember(3)] public int consumeIngot;
        [ProtoMember(4)] public int getMoney;
        [ProtoMember(5)] public int extraGetMoney;
    }

    [ProtoContract]
    public class GS2C_Ingot_Exchange_Get_Exchange_Info_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int exchangedNumber;
        [ProtoMember(3)] public int exchangeMaxNumber;
        [ProtoMember(4)] public int consumeIngot;
        [ProtoMember(5)] public int getMoney;
    }

    [ProtoContract]
    public class GS2C_Ingot_Exchange_Is_Exchange_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool isExchange;
        [ProtoMember(3)] public int exchangedNumber;
        [ProtoMember(4)] public int exchangeMaxNumber;
    }
}
