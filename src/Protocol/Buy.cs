/*
 * An oil price query and an oil purchase, both sent as field-less requests.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Buy_Oil_How_Much_Req
    {
    }

    [ProtoContract]
    public class C2GS_Buy_Oil_Req
    {
    }

    [ProtoContract]
    public class GS2C_Buy_Oil_How_Much_Res
    {
        /// <summary>
        /// Typed as ErrorCode while GS2C_Buy_Oil_Res uses int; both encode as the same varint.
        /// </summary>
        [ProtoMember(1)] public ErrorCode errorCode { get; set; }
        [ProtoMember(2)] public int costIngot { get; set; }
    }

    [ProtoContract]
    public class GS2C_Buy_Oil_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
