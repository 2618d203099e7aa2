/*
 * Declares protobuf-net messages: a request holding one role id, and a response holding an error
 * code with flags, counters and a long remaining-time value for several packages.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Package_Login_Check_Req
    {
        [ProtoMember(1)] public int roleId { get; set; }
    }

    [ProtoContract]
    public class GS2C_Package_Login_Check_Res
    {
        /// <summary>
        /// protobuf-net does not write zero values by default, so a reader cannot tell a sent 0
        /// from an absent errorCode.
        /// </summary>
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public bool loginPackageIsRecive { get; set; }
        [ProtoMember(3)] public int loginPackageReciveDay { get; set; }
        [ProtoMember(4)] public bool ingotPackageIsRecive { get; set; }
        [ProtoMember(5)] public int ingotPackageReceiveNum { get; set; }
        [ProtoMember(6)] public long ingotPackageRemainTime { get; set; }
        [ProtoMember(7)] public bool rankPackageCanRecive { get; set; }
        [ProtoMember(8)] public bool rankPackageIsRecive { get; set; }
    }
}
