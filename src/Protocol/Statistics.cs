/*
 * Declares a protobuf-net response holding only an error code.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class GS2C_Statistics_Client_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
