using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Receive_Ingot_Package_Req
    {
        [ProtoMember(1)] public int roleId;
    }

    [ProtoContract]
    public class C2GS_Receive_Login_Package_Req
    {
        [ProtoMember(1)] public int loginDay;
    }

    [ProtoContract]
    public class C2GS_Receive_Rank_Package_Req
    {
    }

    [ProtoContract]
    public class GS2C_Receive_Ingot_Package_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool ingotPackageIsRecieve;
        [ProtoMember(3)] public int ingotPackageNum;
        [ProtoMember(4)] public long ingotPackageRemainTime;
    }

    [ProtoContract]
    public class GS2C_Receive_Login_Package_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool loginPackageIsReceive;
        [ProtoMember(3)] public int loginPackageReceiveDay;
    }

    [ProtoContract]
    public class GS2C_Receive_Rank_Package_Res
    {
        [ProtoMember(1)] public int errorCode;
    }
}
