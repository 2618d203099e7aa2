using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2LS_Account_Bind_Req
    {
        [ProtoMember(1)] public string accountName;
        [ProtoMember(2)] public string cooperateID;
        [ProtoMember(3)] public string deviceUniqueID;
        [ProtoMember(4)] public string password;
    }

    [ProtoContract]
    public class C2LS_Account_Login_Req
    {
        [ProtoMember(1)] public string accountName;
        [ProtoMember(2)] public string password;
    }

    [ProtoContract]
    public class C2LS_Account_Register_Req
    {
        [ProtoMember(1)] public string accountName;
        [ProtoMember(2)] public string password;
    }

    [ProtoContract]
    public class C2LS_Account_Unbind_Req
    {
        [ProtoMember(1)] public string accountName;
        [ProtoMember(2)] public string cooperateID;
        [ProtoMember(3)] public string deviceUniqueID;
    }

    [ProtoContract]
    public class LS2C_Account_Bind_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class LS2C_Account_Login_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public long playerID;
    }

    [ProtoContract]
    public class LS2C_Account_Register_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public long playerID;
    }

    [ProtoContract]
    public class LS2C_Account_Unbind_Res
    {
        [ProtoMember(1)] public int errorCode;
    }
}
