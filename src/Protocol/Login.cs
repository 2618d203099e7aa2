/*
 * Declares protobuf-net contracts for a login exchange and a login package list. The challenge
 * messages carry account, cooperate and device identifiers out and byte arrays b and salt back;
 * the proof messages carry byte arrays a and m1 out and m2, an account id and a game server list
 * back. The package list response gives a received flag, a receive day and its items.
 */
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
        [ProtoMember(1)] public string accountName { get; set; }
        [ProtoMember(2)] public string cooperateID { get; set; }
        [ProtoMember(3)] public string deviceUniqueID { get; set; }
    }

    [ProtoContract]
    public class C2LS_Login_Proof_Req
    {
        /// <summary>
        /// Byte arrays travel length-prefixed and stay null when absent, since neither has an
        /// initializer; nothing here fixes their length.
        /// </summary>
        [ProtoMember(1)] public byte[] a { get; set; }
        [ProtoMember(2)] public byte[] m1 { get; set; }
    }

    [ProtoContract]
    public class GS2C_Login_Package_List_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public bool loginPackageIsReceive { get; set; }
        [ProtoMember(3)] public int loginPackageReceiveDay { get; set; }
        [ProtoMember(4)] public List<GS2C_Login_Package_List_Res.PackageItem> packageItems { get; set; } = new List<GS2C_Login_Package_List_Res.PackageItem>();
        [ProtoContract]
        public class PackageItem
        {
            [ProtoMember(1)] public int itemTypeId { get; set; }
            [ProtoMember(2)] public int itemCount { get; set; }
        }
    }

    [ProtoContract]
    public class LS2C_Login_Challenge_Res
    {
        [ProtoMember(1)] public byte[] b { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public byte[] salt { get; set; }
    }

    [ProtoContract]
    public class LS2C_Login_Proof_Res
    {
        [ProtoMember(1)] public int accountID { get; set; }
        [ProtoMember(2)] public List<LS2C_Login_Proof_Res.LoginGameServer> allGameList { get; set; } = new List<LS2C_Login_Proof_Res.LoginGameServer>();
        [ProtoMember(3)] public int errorCode { get; set; }
        [ProtoMember(4)] public byte[] m2 { get; set; }
        [ProtoContract]
        public class LoginGameServer
        {
            [ProtoMember(1)] public int id { get; set; }
            [ProtoMember(2)] public string ip { get; set; }
            /// <summary>
            /// loginState and recommendState are shorts, which protobuf-net writes as varints; ip
            /// is a string and port a separate int.
            /// </summary>
            [ProtoMember(3)] public short loginState { get; set; }
            [ProtoMember(4)] public string name { get; set; }
            [ProtoMember(5)] public int port { get; set; }
            [ProtoMember(6)] public short recommendState { get; set; }
        }
    }
}
