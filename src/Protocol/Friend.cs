using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Friend_Chat_Req
    {
        [ProtoMember(1)] public string Admiral_Name;
        [ProtoMember(2)] public string Chat_Content;
    }

    [ProtoContract]
    public class C2GS_Friend_List_Req
    {
    }

    [ProtoContract]
    public class Friend_Res
    {
        [ProtoMember(1)] public string Admiral_Avatar;
        [ProtoMember(2)] public string Admiral_Name;
        [ProtoMember(3)] public int Arena_Ranking;
        [ProtoMember(4)] public int level;
        [ProtoMember(5)] public string location;
        [ProtoMember(6)] public int roleId;
    }

    [ProtoContract]
    public class GS2C_Friend_Chat_Notify_Res
    {
        [ProtoMember(1)] public string Admiral_Name;
        [ProtoMember(2)] public int deviceModel;
        [ProtoMember(3)] public string message;
    }

    [ProtoContract]
    public class GS2C_Friend_Chat_Res
    {
    }

    [ProtoContract]
    public class GS2C_Friend_List_Res
    {
        [ProtoMember(1)] public ErrorCode errorCode;
        [ProtoMember(2)] public List<Friend_Res> friendRes = new List<Friend_Res>();
    }
}
