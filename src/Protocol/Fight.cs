using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Fight_Port_Info_Req
    {
        [ProtoMember(1)] public int seaId;
    }

    [ProtoContract]
    public class GS2C_Fight_Port_Info_Res
    {
        [ProtoMember(1)] public bool camp_change;
        [ProtoMember(2)] public int campId;
        [ProtoMember(3)] public int countryId;
        [ProtoMember(4)] public long Current_Flourishi_Value;
        [ProtoMember(5)] public int errorCode;
        [ProtoMember(6)] public int Flourish_Level;
        [ProtoMember(7)] public long Flourish_Value;
        [ProtoMember(8)] public long Hold_Days;
        [ProtoMember(9)] public List<GS2C_Fight_Port_Info_Res.Port_Fight> portFight = new List<GS2C_Fight_Port_Info_Res.Port_Fight>();
        [ProtoMember(10)] public List<GS2C_Fight_Port_Info_Res.Port_Invest> portInvest = new List<GS2C_Fight_Port_Info_Res.Port_Invest>();
        [ProtoMember(11)] public int Reputation_Rate;

        [ProtoContract]
        public class Port_Fight
        {
            [ProtoMember(1)] public float fightValue;
            [ProtoMember(2)] public string roleName;
        }

        [ProtoContract]
        public class Port_Invest
        {
            [ProtoMember(1)] public long affect;
            [ProtoMember(2)] public string roleName;
            [ProtoMember(3)] public long totalMoney;
        }
    }
}
