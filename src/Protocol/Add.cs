/*
 * Contracts for adding a friend by admiral name and for the two current-life requests, neither of
 * which carries a field. Each reply reports an errorCode; the friend reply types it as ErrorCode,
 * while the others use int.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Add_Friend_Req
    {
        [ProtoMember(1)] public string Admiral_Name { get; set; }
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
        [ProtoMember(1)] public ErrorCode errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_Add_Role_Current_Life_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Each entry pairs a roleCurrentLife value with a roleWarShipId. The empty initializer
        /// keeps the list non-null when no entries arrive.
        /// </summary>
        [ProtoMember(2)] public List<GS2C_Add_Role_Current_Life_Res.RoleCurrentLife> roleCurrentLife { get; set; } = new List<GS2C_Add_Role_Current_Life_Res.RoleCurrentLife>();
        [ProtoContract]
        public class RoleCurrentLife
        {
            [ProtoMember(1)] public int roleCurrentLife { get; set; }
            [ProtoMember(2)] public int roleWarShipId { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_Add_Role_Current_Life_Use_Res
    {
        [ProtoMember(1)] public int consumeMoney { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public int freeAddNum { get; set; }
    }

    [ProtoContract]
    public class GS2C_Add_Role_Oil_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
