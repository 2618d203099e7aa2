using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Nearby_Friend_List_Req
    {
        [ProtoMember(1)] public int offset;
    }

    [ProtoContract]
    public class GS2C_Nearby_Friend_List_Res
    {
        [ProtoMember(1)] public ErrorCode errorCode;
        [ProtoMember(2)] public List<Nearby_Friend_Res> friendRes = new List<Nearby_Friend_Res>();
        [ProtoMember(3)] public int offset;
    }

    [ProtoContract]
    public class Nearby_Friend_Res
    {
        [ProtoMember(1)] public int roleId;
        [ProtoMember(2)] public string Admiral_Name;
        [ProtoMember(3)] public string Admiral_Avatar;
        [ProtoMember(4)] public int level;
        [ProtoMember(5)] public int Arena_Ranking;
        [ProtoMember(6)] public string location;
    }
}
