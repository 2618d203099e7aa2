/*
 * Pairs a request carrying channelId and sessionId strings with a reply holding a cuid string and
 * an errorCode.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2LS_Verify_Session_Req
    {
        [ProtoMember(1)] public string channelId { get; set; }
        [ProtoMember(2)] public string sessionId { get; set; }
    }

    [ProtoContract]
    public class LS2C_Verify_Session_Res
    {
        [ProtoMember(1)] public string cuid { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
    }
}
