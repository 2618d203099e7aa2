/*
 * The request carries accountID and serverID as ints and distributeChannelID as a string; the
 * reply returns only an errorCode.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2LS_Confirm_Server_Req
    {
        [ProtoMember(1)] public int accountID { get; set; }
        [ProtoMember(2)] public int serverID { get; set; }
        [ProtoMember(3)] public string distributeChannelID { get; set; }
    }

    [ProtoContract]
    public class LS2C_Confirm_Server_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
