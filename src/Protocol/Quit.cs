/*
 * Declares the protobuf-net contract pair for quitting a copy: a request carrying a role id, and a
 * response carrying an error code plus each warship's current life.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Quit_Copy_Req
    {
        [ProtoMember(1)] public int roleID { get; set; }
    }

    [ProtoContract]
    public class GS2C_Quit_Copy_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<GS2C_Quit_Copy_Res.RoleCurrentLife> roleCurrentLife { get; set; } = new List<GS2C_Quit_Copy_Res.RoleCurrentLife>();
        [ProtoContract]
        public class RoleCurrentLife
        {
            [ProtoMember(1)] public int roleCurrentLife { get; set; }
            [ProtoMember(2)] public int roleWarShipId { get; set; }
        }
    }
}
