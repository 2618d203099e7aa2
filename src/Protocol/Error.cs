/*
 * The repeated-request error reply, and the ErrorCode enum some replies use instead of int.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class GS2C_Error_Repeat_Request_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    /// <summary>
    /// The game server's answer codes; 10000 is success.
    /// </summary>
    [ProtoContract(EnumPassthru = true)]
    public enum ErrorCode
    {
        /// <summary>
        /// OK and TIPS__SUCCESS share 10000, so either name compares equal to that value, but
        /// ToString returns only one of them.
        /// </summary>
        OK = 10000,
        TIPS__SUCCESS = 10000,
        PORT_DEFENSE_NOTINBATTLE = 10101,
        PORT_DEFENSE_BATTLE_ABORT = 10102,
    }
}
