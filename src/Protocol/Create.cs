using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Create_Player_Req
    {
        [ProtoMember(1)] public string admiralAvatar;
        [ProtoMember(2)] public string admiralName;
        [ProtoMember(3)] public int countryId;
        [ProtoMember(4)] public int deviceModel;
        [ProtoMember(5)] public int generalSex;
    }

    [ProtoContract]
    public class Create_Player_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public Player_Role playerRole;
    }
}
