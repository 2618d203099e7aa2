using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Vip_Get_Info_Req
    {
        [ProtoMember(1)] public int level;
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
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_Vip_Get_List_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_Vip_Get_Player_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int level;
        [ProtoMember(3)] public int amount;
        [ProtoMember(4)] public int nextLevelAmount;
    }
}
