using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Port_Invest_Info_Req
    {
        [ProtoMember(1)] public int seaId;
    }

    [ProtoContract]
    public class C2GS_Port_Invest_Req
    {
        [ProtoMember(1)] public int money;
        [ProtoMember(2)] public int seaId;
    }

    [ProtoContract]
    public class GS2C_Port_Invest_Info_Res
    {
        [ProtoMember(1)] public long Allies_Reputation;
        [ProtoMember(2)] public List<GS2C_Port_Invest_Info_Res.All_Port_Invest> allPortInvest = new List<GS2C_Port_Invest_Info_Res.All_Port_Invest>();
        [ProtoMember(3)] public long Axis_Reputation;
        [ProtoMember(4)] public int campId;
        [ProtoMember(5)] public int errorCode;
        [ProtoMember(6)] public int Flourish_Level;
        [ProtoMember(7)] public long Flourish_Value;
        [ProtoMember(8)] public long Port_Money;
        [ProtoMember(9)] public Role_Port_Invest rolePortInvest;

        [ProtoContract]
        public class All_Port_Invest
        {
            [ProtoMember(1)] public int campId;
            [ProtoMember(2)] public int Flourish;
            [ProtoMember(3)] public int Influence;
            [ProtoMember(4)] public int money;
            [ProtoMember(5)] public string roleName;
        }

        [ProtoContract]
        public class Role_Port_Invest
        {
            [ProtoMember(1)] public int Role_Influence;
            [ProtoMember(2)] public long Role_Invest;
            [ProtoMember(3)] public int Most_Money;
            [ProtoMember(4)] public long Contribution;
        }
    }

    [ProtoContract]
    public class GS2C_Port_Invest_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int influence;
        [ProtoMember(3)] public int money;
        [ProtoMember(4)] public int portFlourish;
        [ProtoMember(5)] public int reputation;
    }

    [ProtoContract]
    public class Port_Detail
    {
        [ProtoMember(1)] public int contribution;
        [ProtoMember(2)] public int portID;
        [ProtoMember(3)] public int produceMoney;
        [ProtoMember(4)] public int produceOil;
    }
}
