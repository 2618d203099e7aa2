/*
 * Declares the protobuf-net contracts for starting a PK against a role id, clearing its cooldown,
 * and reporting the outcome. The result message carries both sides' names and win flags plus
 * reputation and honor amounts, and the begin response returns a long cooldown value.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Pk_Begin_Req
    {
        [ProtoMember(1)] public int Attacked_RoleId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Pk_Clear_CD_Req
    {
        /// <summary>
        /// A long is varint-encoded like the ints, so small values stay short on the wire. This
        /// contract does not fix its unit.
        /// </summary>
        [ProtoMember(1)] public long clearTime { get; set; }
    }

    [ProtoContract]
    public class GS2C_Pk_Begin_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public long PK_CD { get; set; }
    }

    [ProtoContract]
    public class GS2C_Pk_Clear_CD_Res
    {
        [ProtoMember(1)] public int costIngot { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_Pk_Result_Res
    {
        [ProtoMember(1)] public string Attacked_Admiral_Name { get; set; }
        [ProtoMember(2)] public bool Attacked_Is_Win { get; set; }
        [ProtoMember(3)] public int Attacked_RoleId { get; set; }
        [ProtoMember(4)] public string Attacker_Admiral_Name { get; set; }
        [ProtoMember(5)] public bool Attacker_Is_Win { get; set; }
        [ProtoMember(6)] public int errorCode { get; set; }
        [ProtoMember(7)] public int Loss_Reputation { get; set; }
        [ProtoMember(8)] public int Win_Honor { get; set; }
        [ProtoMember(9)] public int Win_Reputation { get; set; }
    }
}
