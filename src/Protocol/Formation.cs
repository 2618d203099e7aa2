using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Formation_ChangeWarship_Req
    {
        [ProtoMember(1)] public int roleFormationId;
        [ProtoMember(2)] public List<Role_Formation_Location> roleFormationLocationList = new List<Role_Formation_Location>();
    }

    [ProtoContract]
    public class Formation_ChangeWarship_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public Role_Formation roleFormation;
    }

    [ProtoContract]
    public class Formation_GetRoleFormationList_Req
    {
        [ProtoMember(1)] public int roleId;
    }

    [ProtoContract]
    public class Formation_GetRoleFormationList_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Role_Formation> roleFormationList = new List<Role_Formation>();
    }

    [ProtoContract]
    public class Formation_StartUsing_Req
    {
        [ProtoMember(1)] public int roleFormationId;
        [ProtoMember(2)] public List<Role_Formation_Location> roleFormationLocationList = new List<Role_Formation_Location>();
    }

    [ProtoContract]
    public class Formation_StartUsing_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public Role_Formation roleFormation;
    }
}
