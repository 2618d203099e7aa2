/*
 * Declares the protobuf-net pair for changing a role's skill; the response returns a changeResult
 * as well as the error code.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Skill_Change_Req
    {
        [ProtoMember(1)] public int roleId { get; set; }
        [ProtoMember(2)] public int skillId { get; set; }
    }

    [ProtoContract]
    public class GS2C_Skill_Change_Res
    {
        [ProtoMember(1)] public int changeResult { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
    }
}
