using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Rank_Info_Req
    {
        [ProtoMember(1)] public int roleId;
    }

    [ProtoContract]
    public class C2GS_Rank_List_Req
    {
        [ProtoMember(1)] public int rankType;
    }

    [ProtoContract]
    public class GS2C_Rank_Info_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int rank;
        [ProtoMember(3)] public int currentFeat;
        [ProtoMember(4)] public int rankFeat;
        [ProtoMember(5)] public int skillId;
        [ProtoMember(6)] public int skill_bak_1st;
        [ProtoMember(7)] public int skill_bak_2nd;
    }

    [ProtoContract]
    public class GS2C_Rank_List_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int rankType;
        [ProtoMember(3)] public List<Rank_Detail> rankDetail = new List<Rank_Detail>();
    }

    [ProtoContract]
    public class GS2C_Rank_Package_Send_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool rankPackageCanReceive;
    }

    [ProtoContract]
    public class Rank_Detail
    {
        [ProtoMember(1)] public int rankID;
        [ProtoMember(2)] public int roleID;
        [ProtoMember(3)] public string admiralName;
        [ProtoMember(4)] public int rankValue1;
        [ProtoMember(5)] public int rankValue2;
        [ProtoMember(6)] public int deviceModel;
    }
}
