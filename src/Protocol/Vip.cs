/*
 * Declares three protobuf-net request and reply pairs for Vip data; only Get_Player_Res carries
 * data beyond errorCode, namely level, amount and nextLevelAmount.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Vip_Get_Info_Req
    {
        /// <summary>
        /// Sent as a varint under tag 1; a level of 0 is not written, so the body is then empty.
        /// </summary>
        [ProtoMember(1)] public int level { get; set; }
    }

    [ProtoContract]
    public class C2GS_Vip_Get_List_Req
    {
    }

    [ProtoContract]
    public class C2GS_Vip_Get_Player_Req
    {
    }

    [ProtoContract]
    public class GS2C_Vip_Get_Info_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_Vip_Get_List_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_Vip_Get_Player_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int level { get; set; }
        [ProtoMember(3)] public int amount { get; set; }
        [ProtoMember(4)] public int nextLevelAmount { get; set; }
    }
}
