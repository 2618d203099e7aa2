/*
 * Declares protobuf-net contracts for notices: an add request with role name and message, an empty
 * add response, a send response that also carries roleId and deviceModel, and a system send
 * carrying only a message.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Notify_Add_Req
    {
        [ProtoMember(1)] public string roleName { get; set; }
        [ProtoMember(2)] public string message { get; set; }
    }

    [ProtoContract]
    public class GS2C_Notify_Add_Res
    {
    }

    [ProtoContract]
    public class GS2C_Notify_Send_Res
    {
        [ProtoMember(1)] public int roleId { get; set; }
        [ProtoMember(2)] public string roleName { get; set; }
        [ProtoMember(3)] public string message { get; set; }
        [ProtoMember(4)] public int deviceModel { get; set; }
    }

    [ProtoContract]
    public class GS2C_Notify_System_Send_Res
    {
        [ProtoMember(1)] public string message { get; set; }
    }
}
