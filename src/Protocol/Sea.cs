using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Sea_Port
    {
        [ProtoMember(1)] public Role_Flourish_Money roleFlourishMoney;
        [ProtoMember(2)] public int seaId;
        [ProtoMember(3)] public Sea_Port_Base seaPortBase;
        [ProtoMember(4)] public Sea_Port_Change_Build seaPortChangeBuild;
        [ProtoMember(5)] public Sea_Port_Flourish seaPortFlourish;
        [ProtoMember(6)] public List<Sea_Port.Sea_Port_Flourish_Money> seaPortFlourishMoneyList = new List<Sea_Port.Sea_Port_Flourish_Money>();
        [ProtoMember(7)] public List<Sea_Port.Sea_Port_Winner> seaPortWinnerList = new List<Sea_Port.Sea_Port_Winner>();

        [ProtoContract]
        public class Sea_Port_Flourish_Money
        {
            [ProtoMember(1)] public string admiralName;
            [ProtoMember(2)] public long contribution;
            [ProtoMember(3)] public long flourishMoney;
            [ProtoMember(4)] public int roleId;
        }

        [ProtoContract]
        public class Sea_Port_Winner
        {
            [ProtoMember(1)] public string winnerPlayerName;
            [ProtoMember(2)] public long winnerTime;
        }

        [ProtoContract]
        public class Sea_Port_Base
        {
            [ProtoMember(1)] public string portName;
            [ProtoMember(2)] public int countryId;
            [ProtoMember(3)] public int campId;
            [ProtoMember(4)] public bool campChange;
            [ProtoMember(5)] public int campRequire;
            [ProtoMember(6)] public int levelRequire;
            [ProtoMember(7)] public int featRequire;
            [ProtoMember(8)] public int taskRequire;
        }

        [ProtoContract]
        public class Sea_Port_Flourish
        {
            [ProtoMember(1)] public int flourishLevel;
            [ProtoMember(2)] public long flourishValue;
            [ProtoMember(3)] public long nextLevelFlourishValue;
            [ProtoMember(4)] public long neutralReputation;
            [ProtoMember(5)] public long alliesReputation;
            [ProtoMember(6)] public long axisReputation;
            [ProtoMember(7)] public long flourishMoneyCount;
        }

        [ProtoContract]
        public class Sea_Port_Change_Build
        {
            [ProtoMember(1)] public int changeBuildId;
            [ProtoMember(2)] public bool isCreate;
            [ProtoMember(3)] public long changeBuildTime;
        }

        [ProtoContract]
        public class Role_Flourish_Money
        {
            [ProtoMember(1)] public long Contribution;
            [ProtoMember(2)] public long flourishMoney;
            [ProtoMember(3)] public int grantOil;
        }
    }
}
