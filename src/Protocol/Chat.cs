/*
 * Camp and faction chat. Requests carry message and roleName, and replies add deviceModel. Only
 * the camp reply carries roleId, and the two status classes have no fields.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Chat_Camp_Req
    {
        [ProtoMember(1)] public string message { get; set; }
        [ProtoMember(2)] public string roleName { get; set; }
    }

    [ProtoContract]
    public class C2GS_Chat_Faction_Req
    {
        [ProtoMember(1)] public string message { get; set; }
        [ProtoMember(2)] public string roleName { get; set; }
    }

    [ProtoContract]
    public class GS2C_Chat_Camp_Res
    {
        /// <summary>
        /// Replies start with deviceModel at tag 1, while requests start with message at tag 1.
        /// Request and reply payloads therefore don't decode as each other even though they share
        /// names.
        /// </summary>
        [ProtoMember(1)] public int deviceModel { get; set; }
        [ProtoMember(2)] public string message { get; set; }
        [ProtoMember(3)] public int roleId { get; set; }
        [ProtoMember(4)] public string roleName { get; set; }
    }

    [ProtoContract]
    public class GS2C_Chat_Camp_Status_Res
    {
    }

    [ProtoContract]
    public class GS2C_Chat_Faction_Res
    {
        [ProtoMember(1)] public int deviceModel { get; set; }
        [ProtoMember(2)] public string message { get; set; }
        [ProtoMember(3)] public string roleName { get; set; }
    }

    [ProtoContract]
    public class GS2C_Chat_Faction_Status_Res
    {
    }
}
