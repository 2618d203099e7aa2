using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Login_Package_List_Req
    {
    }

    [ProtoContract]
    public class C2LS_Login_Challenge_Req
    {
        [ProtoMember(1)] public string accountName;
        [ProtoMember(2)] public string cooperateID;
        [ProtoMember(3)] public string deviceUniqueID;
    }

    [ProtoContract]
    public class C2LS_Login_Proof_Req
    {
        [ProtoMember(1)] public byte[] a;
        [ProtoMember(2)] public byte[] m1;
    }

    [ProtoContract]
    public class GS2C_Login_Package_List_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool loginPackageIsReceive;
        [ProtoMember(3)] public int loginPackageReceiveDay;
        [ProtoMember(4)] public List<GS2C_Login_Package_List_Res.PackageItem> packageItems = new List<GS2C_Login_Package_List_Res.PackageItem>();

        [ProtoContract]
        public class PackageItem
        {
            [ProtoMember(1)] public int itemTypeId;
            [ProtoMember(2)] public int itemCount;
        }
    }

    [ProtoContract]
    public class LS2C_Login_Challenge_Res
    {
        [ProtoMember(1)] public byte[] b;
        [ProtoMember(2)] public int errorCode;
        [ProtoMember(3)] public byte[] salt;
    }

    [ProtoContract]
    public class LS2C_Login_Proof_Res
    {
        [ProtoMember(1)] public int accountID;
        [ProtoMember(2)] public List<LS2C_Login_Proof_Res.LoginGameServer> allGameList = new List<LS2C_Login_Proof_Res.LoginGameServer>();
        [ProtoMember(3)] public int errorCode;
        [ProtoMember(4)] public byte[] m2;

        [ProtoContract]
        public class LoginGameServer
        {
            [ProtoMember(1)] public int id;
            [ProtoMember(2)] public string ip;
            [ProtoMember(3)] public short loginState;
            [ProtoMember(4)] public string name;
            [ProtoMember(5)] public int port;
            [ProtoMember(6)] public short recommendState;
        }
    }
}
