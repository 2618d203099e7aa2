/*
 * Declares protobuf-net contract pairs for receiving the ingot, login and rank packages. Each
 * response carries an errorCode, and the ingot and login responses also report whether the package
 * was received, together with its count, remaining time or day.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Receive_Ingot_Package_Req
    {
        [ProtoMember(1)] public int roleId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Receive_Login_Package_Req
    {
        [ProtoMember(1)] public int loginDay { get; set; }
    }

    /// <summary>
    /// Has no members, so the message type alone makes the request.
    /// </summary>
    [ProtoContract]
    public class C2GS_Receive_Rank_Package_Req
    {
    }

    [ProtoContract]
    public class GS2C_Receive_Ingot_Package_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public bool ingotPackageIsRecieve { get; set; }
        [ProtoMember(3)] public int ingotPackageNum { get; set; }
        [ProtoMember(4)] public long ingotPackageRemainTime { get; set; }
    }

    [ProtoContract]
    public class GS2C_Receive_Login_Package_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public bool loginPackageIsReceive { get; set; }
        [ProtoMember(3)] public int loginPackageReceiveDay { get; set; }
    }

    [ProtoContract]
    public class GS2C_Receive_Rank_Package_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
