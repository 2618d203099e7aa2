using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Delete_Friend_Req
    {
        [ProtoMember(1)] public string Admiral_Name;
    }

    [ProtoContract]
    public class GS2C_Delete_Friend_Res
    {
        [ProtoMember(1)] public ErrorCode errorCode;
        [ProtoMember(2)] public int roleId;
    }
}
