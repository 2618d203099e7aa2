/*
 * The request sends a code string; the reply returns only an errorCode.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Code_Exchange_Req
    {
        [ProtoMember(1)] public string code { get; set; }
    }

    [ProtoContract]
    public class GS2C_Code_Exchange_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
