/*
 * Declares protobuf-net contracts for money and oil grants: four requests with no fields, four
 * responses each returning an error code and one amount, and a send response carrying both money
 * and oil. Empty requests encode to zero bytes, so the message type alone says what is asked.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Grant_GetMoney_Req
    {
    }

    [ProtoContract]
    public class C2GS_Grant_GetOil_Req
    {
    }

    [ProtoContract]
    public class C2GS_Grant_ReceiveMoney_Req
    {
    }

    [ProtoContract]
    public class C2GS_Grant_ReceiveOil_Req
    {
    }

    [ProtoContract]
    public class GS2C_Grant_GetMoney_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int money { get; set; }
    }

    [ProtoContract]
    public class GS2C_Grant_GetOil_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int oil { get; set; }
    }

    [ProtoContract]
    public class GS2C_Grant_ReceiveMoney_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int money { get; set; }
    }

    [ProtoContract]
    public class GS2C_Grant_ReceiveOil_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int oil { get; set; }
    }

    /// <summary>
    /// The only response here with both amounts, money at tag 2 and oil at tag 3.
    /// </summary>
    [ProtoContract]
    public class GS2C_Grant_Send_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int money { get; set; }
        [ProtoMember(3)] public int oil { get; set; }
    }
}
