using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Package_Login_Check_Req
    {
        [ProtoMember(1)] public int roleId;
    }

    [ProtoContract]
    public class GS2C_Package_Login_Check_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool loginPackageIsRecive;
        [ProtoMember(3)] public int loginPackageReciveDay;
        [ProtoMember(4)] public bool ingotPackageIsRecive;
        [ProtoMember(5)] public int ingotPackageReceiveNum;
        [ProtoMember(6)] public long ingotPackageRemainTime;
        [ProtoMember(7)] public bool rankPackageCanRecive;
        [ProtoMember(8)] public bool rankPackageIsRecive;
    }
}
