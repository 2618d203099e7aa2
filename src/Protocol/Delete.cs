/*
 * Deletes a friend by name. The reply types errorCode as the ErrorCode enum and adds a roleId.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Delete_Friend_Req
    {
        [ProtoMember(1)] public string Admiral_Name { get; set; }
    }

    [ProtoContract]
    public class GS2C_Delete_Friend_Res
    {
        [ProtoMember(1)] public ErrorCode errorCode { get; set; }
        [ProtoMember(2)] public int roleId { get; set; }
    }
}
