/*
 * Declares protobuf-net contracts for friend chat and the friend list: a chat request with name
 * and content, a chat notification, a list request and a response holding Friend_Res entries. Two
 * classes have no members and so serialize to an empty payload.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Friend_Chat_Req
    {
        [ProtoMember(1)] public string Admiral_Name { get; set; }
        [ProtoMember(2)] public string Chat_Content { get; set; }
    }

    [ProtoContract]
    public class C2GS_Friend_List_Req
    {
    }

    [ProtoContract]
    public class Friend_Res
    {
        [ProtoMember(1)] public string Admiral_Avatar { get; set; }
        [ProtoMember(2)] public string Admiral_Name { get; set; }
        [ProtoMember(3)] public int Arena_Ranking { get; set; }
        [ProtoMember(4)] public int level { get; set; }
        [ProtoMember(5)] public string location { get; set; }
        [ProtoMember(6)] public int roleId { get; set; }
    }

    [ProtoContract]
    public class GS2C_Friend_Chat_Notify_Res
    {
        [ProtoMember(1)] public string Admiral_Name { get; set; }
        [ProtoMember(2)] public int deviceModel { get; set; }
        [ProtoMember(3)] public string message { get; set; }
    }

    [ProtoContract]
    public class GS2C_Friend_Chat_Res
    {
    }

    [ProtoContract]
    public class GS2C_Friend_List_Res
    {
        /// <summary>
        /// Typed as ErrorCode rather than the int used by most errorCode fields in these contracts,
        /// so handlers must compare against that type.
        /// </summary>
        [ProtoMember(1)] public ErrorCode errorCode { get; set; }
        [ProtoMember(2)] public List<Friend_Res> friendRes { get; set; } = new List<Friend_Res>();
    }
}
