/*
 * Declares a protobuf-net heartbeat request carrying a role id and a response carrying only an
 * error code.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Heartbeat_Req
    {
        [ProtoMember(1)] public int roleId { get; set; }
    }

    [ProtoContract]
    public class GS2C_Heartbeat_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
