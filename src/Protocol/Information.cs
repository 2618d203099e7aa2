using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Information_Req
    {
    }

    [ProtoContract]
    public class GS2C_Information_Res
    {
        [ProtoMember(1)] public int bbNum;
        [ProtoMember(2)] public int bcNum;
        [ProtoMember(3)] public int caNum;
        [ProtoMember(4)] public int clNum;
        [ProtoMember(5)] public int cvNum;
        [ProtoMember(6)] public int dailyMoneyNum;
        [ProtoMember(7)] public int dailyOilNum;
        [ProtoMember(8)] public int ddNum;
        [ProtoMember(9)] public int errorCode;
        [ProtoMember(10)] public int ot8Num;
        [ProtoMember(11)] public List<Port_Detail> portDetail = new List<Port_Detail>();
        [ProtoMember(12)] public int pveBbNum;
        [ProtoMember(13)] public int pveBcNum;
        [ProtoMember(14)] public int pveCaNum;
        [ProtoMember(15)] public int pveChestNum;
        [ProtoMember(16)] public int pveClNum;
        [ProtoMember(17)] public int pveCvNum;
        [ProtoMember(18)] public int pveDdNum;
        [ProtoMember(19)] public int pveOt8Num;
        [ProtoMember(20)] public int pveOt9Num;
        [ProtoMember(21)] public int pveSsNum;
        [ProtoMember(22)] public int pveTotalKillNum;
        [ProtoMember(23)] public int pveVictoryNum;
        [ProtoMember(24)] public int pvpBbNum;
        [ProtoMember(25)] public int pvpBcNum;
        [ProtoMember(26)] public int pvpCaNum;
        [ProtoMember(27)] public int pvpClNum;
        [ProtoMember(28)] public int pvpCvNum;
        [ProtoMember(29)] public int pvpDdNum;
        [ProtoMember(30)] public int pvpOt8Num;
        [ProtoMember(31)] public int pvpSsNum;
        [ProtoMember(32)] public int pvpTotalKillNum;
        [ProtoMember(33)] public int pvpVictoryNum;
        [ProtoMember(34)] public int pvpVictoryRate;
        [ProtoMember(35)] public int ssNum;
        [ProtoMember(36)] public int totalContribution;
        [ProtoMember(37)] public int totalWarshipNum;
    }
}
