using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2LS_Channel_And_Version_Req
    {
        [ProtoMember(1)] public string channelId;
        [ProtoMember(2)] public string versionNum;
    }

    [ProtoContract]
    public class LS2C_Channel_And_Version_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool isEnforceUpgrade;
        [ProtoMember(3)] public string versionDownload;
    }
}
