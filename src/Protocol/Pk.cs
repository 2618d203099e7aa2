using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Pk_Begin_Req
    {
        [ProtoMember(1)] public int Attacked_RoleId;
    }

    [ProtoContract]
    public class C2GS_Pk_Clear_CD_Req
    {
        [ProtoMember(1)] public long clearTime;
    }

    [ProtoContract]
    public class GS2C_Pk_Begin_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public long PK_CD;
    }

    [ProtoContract]
    public class GS2C_Pk_Clear_CD_Res
    {
        [ProtoMember(1)] public int costIngot;
        [ProtoMember(2)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_Pk_Result_Res
    {
        [ProtoMember(1)] public string Attacked_Admiral_Name;
        [ProtoMember(2)] public bool Attacked_Is_Win;
        [ProtoMember(3)] public int Attacked_RoleId;
        [ProtoMember(4)] public string Attacker_Admiral_Name;
        [ProtoMember(5)] public bool Attacker_Is_Win;
        [ProtoMember(6)] public int errorCode;
        [ProtoMember(7)] public int Loss_Reputation;
        [ProtoMember(8)] public int Win_Honor;
        [ProtoMember(9)] public int Win_Reputation;
    }
}
