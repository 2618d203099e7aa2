/*
 * The request carries a seaId; the reply only an errorCode.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Elite_Copy_Refresh_Req
    {
        [ProtoMember(1)] public int seaId { get; set; }
    }

    [ProtoContract]
    public class Elite_Copy_Refresh_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
