/*
 * The request sends channelId and versionNum as strings. The reply says whether an upgrade is
 * enforced and carries a versionDownload string.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2LS_Channel_And_Version_Req
    {
        [ProtoMember(1)] public string channelId { get; set; }
        [ProtoMember(2)] public string versionNum { get; set; }
    }

    [ProtoContract]
    public class LS2C_Channel_And_Version_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public bool isEnforceUpgrade { get; set; }
        [ProtoMember(3)] public string versionDownload { get; set; }
    }
}
