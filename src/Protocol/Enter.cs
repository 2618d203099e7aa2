using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Enter_Copy_Req
    {
        [ProtoMember(1)] public int roleID;
        [ProtoMember(2)] public int copyID;
    }

    [ProtoContract]
    public class Enter_Game_Req
    {
        [ProtoMember(1)] public int roleId;
        [ProtoMember(2)] public int deviceModel;
    }

    [ProtoContract]
    public class Enter_Game_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public Player_Role playerRole;
        [ProtoMember(3)] public bool isFirst;
    }

    [ProtoContract]
    public class Enter_Port_Req
    {
        [ProtoMember(1)] public int seaId;
    }

    [ProtoContract]
    public class Enter_Port_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public Sea_Port seaPort;
    }

    [ProtoContract]
    public class GS2C_Enter_Copy_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int copyId;
        [ProtoMember(3)] public List<int> chestIdList = new List<int>();
        [ProtoMember(4)] public List<RoleCurrentLife> roleCurrentLife = new List<RoleCurrentLife>();

        [ProtoContract]
        public class RoleCurrentLife
        {
            [ProtoMember(1)] public int roleWarShipId;
            [ProtoMember(2)] public int roleCurrentLife;
        }
    }
}
