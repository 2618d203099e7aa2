using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Skill_Change_Req
    {
        [ProtoMember(1)] public int roleId;
        [ProtoMember(2)] public int skillId;
    }

    [ProtoContract]
    public class GS2C_Skill_Change_Res
    {
        [ProtoMember(1)] public int changeResult;
        [ProtoMember(2)] public int errorCode;
    }
}
