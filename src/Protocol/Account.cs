/*
 * Wire contracts for account binding, login, registration and unbinding. Each request class
 * carries the strings the client sends, and each matching reply class carries an errorCode, plus a
 * playerID for login and registration. The ProtoMember numbers, not the property names, identify
 * each field on the wire, so renumbering a member breaks compatibility with the other side, while
 * renaming one does not.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2LS_Account_Bind_Req
    {
        /// <summary>
        /// Bind and unbind share tags 1 to 3 for accountName, cooperateID and deviceUniqueID; only
        /// bind adds password, as tag 4.
        /// </summary>
        [ProtoMember(1)] public string accountName { get; set; }
        [ProtoMember(2)] public string cooperateID { get; set; }
        [ProtoMember(3)] public string deviceUniqueID { get; set; }
        [ProtoMember(4)] public string password { get; set; }
    }

    [ProtoContract]
    public class C2LS_Account_Login_Req
    {
        [ProtoMember(1)] public string accountName { get; set; }
        [ProtoMember(2)] public string password { get; set; }
    }

    [ProtoContract]
    public class C2LS_Account_Register_Req
    {
        [ProtoMember(1)] public string accountName { get; set; }
        [ProtoMember(2)] public string password { get; set; }
    }

    [ProtoContract]
    public class C2LS_Account_Unbind_Req
    {
        [ProtoMember(1)] public string accountName { get; set; }
        [ProtoMember(2)] public string cooperateID { get; set; }
        [ProtoMember(3)] public string deviceUniqueID { get; set; }
    }

    [ProtoContract]
    public class LS2C_Account_Bind_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class LS2C_Account_Login_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public long playerID { get; set; }
    }

    [ProtoContract]
    public class LS2C_Account_Register_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public long playerID { get; set; }
    }

    [ProtoContract]
    public class LS2C_Account_Unbind_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
