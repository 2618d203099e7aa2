using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Add_Friend_Req
    {
        [ProtoMember(1)] public string Admiral_Name;
    }

    [ProtoContract]
    public class C2GS_Add_Role_Current_Life_Req
    {
    }

    [ProtoContract]
    public class C2GS_Add_Role_Current_Life_Use_Req
    {
    }

    [ProtoContract]
    public class GS2C_Add_Friend_Res
    {
        [ProtoMember(1)] public ErrorCode errorCode;
    }

    [ProtoContract]
    public class GS2C_Add_Role_Current_Life_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<GS2C_Add_Role_Current_Life_Res.RoleCurrentLife> roleCurrentLife = new List<GS2C_Add_Role_Current_Life_Res.RoleCurrentLife>();

        [ProtoContract]
        public class RoleCurrentLife
        {
            [ProtoMember(1)] public int roleCurrentLife;
            [ProtoMember(2)] public int roleWarShipId;
        }
    }

    [ProtoContract]
    public class GS2C_Add_Role_Current_Life_Use_Res
    {
        [ProtoMember(1)] public int consumeMoney;
        [ProtoMember(2)] public int errorCode;
        [ProtoMember(3)] public int freeAddNum;
    }

    [ProtoContract]
    public class GS2C_Add_Role_Oil_Res
    {
        [ProtoMember(1)] public int errorCode;
    }
}
