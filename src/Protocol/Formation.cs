/*
 * Declares three protobuf-net message pairs for formations: fetching a role's formation list,
 * changing warships in a formation and starting to use one. The change and start requests share
 * one shape, a formation id plus a list of locations, and their responses both return a code and
 * one formation. Tag numbers are each property's wire identity and must not be reused.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Formation_ChangeWarship_Req
    {
        [ProtoMember(1)] public int roleFormationId { get; set; }
        [ProtoMember(2)] public List<Role_Formation_Location> roleFormationLocationList { get; set; } = new List<Role_Formation_Location>();
    }

    [ProtoContract]
    public class Formation_ChangeWarship_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// No initializer, so this stays null when the payload omits it; readers should check
        /// errorCode before relying on it.
        /// </summary>
        [ProtoMember(2)] public Role_Formation roleFormation { get; set; }
    }

    [ProtoContract]
    public class Formation_GetRoleFormationList_Req
    {
        [ProtoMember(1)] public int roleId { get; set; }
    }

    [ProtoContract]
    public class Formation_GetRoleFormationList_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<Role_Formation> roleFormationList { get; set; } = new List<Role_Formation>();
    }

    [ProtoContract]
    public class Formation_StartUsing_Req
    {
        [ProtoMember(1)] public int roleFormationId { get; set; }
        [ProtoMember(2)] public List<Role_Formation_Location> roleFormationLocationList { get; set; } = new List<Role_Formation_Location>();
    }

    [ProtoContract]
    public class Formation_StartUsing_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public Role_Formation roleFormation { get; set; }
    }
}
