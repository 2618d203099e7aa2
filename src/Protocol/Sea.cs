/*
 * Declares the protobuf-net contract for a sea port's state, keyed by seaId. Nested types describe
 * the port's base settings, its flourish level, a building change, the role's own flourish money,
 * per-role flourish money entries and winners. Every nested type is declared inside Sea_Port, so
 * code outside must reach it through that name.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Sea_Port
    {
        /// <summary>
        /// Role_Flourish_Money resolves here without qualification because this property is
        /// declared inside the same class that nests it.
        /// </summary>
        [ProtoMember(1)] public Role_Flourish_Money roleFlourishMoney { get; set; }
        [ProtoMember(2)] public int seaId { get; set; }
        [ProtoMember(3)] public Sea_Port_Base seaPortBase { get; set; }
        [ProtoMember(4)] public Sea_Port_Change_Build seaPortChangeBuild { get; set; }
        [ProtoMember(5)] public Sea_Port_Flourish seaPortFlourish { get; set; }
        [ProtoMember(6)] public List<Sea_Port.Sea_Port_Flourish_Money> seaPortFlourishMoneyList { get; set; } = new List<Sea_Port.Sea_Port_Flourish_Money>();
        [ProtoMember(7)] public List<Sea_Port.Sea_Port_Winner> seaPortWinnerList { get; set; } = new List<Sea_Port.Sea_Port_Winner>();
        [ProtoContract]
        public class Sea_Port_Flourish_Money
        {
            [ProtoMember(1)] public string admiralName { get; set; }
            /// <summary>
            /// Contribution and flourish money are longs here and in Role_Flourish_Money, so values
            /// beyond the int range carry over intact.
            /// </summary>
            [ProtoMember(2)] public long contribution { get; set; }
            [ProtoMember(3)] public long flourishMoney { get; set; }
            [ProtoMember(4)] public int roleId { get; set; }
        }

        [ProtoContract]
        public class Sea_Port_Winner
        {
            [ProtoMember(1)] public string winnerPlayerName { get; set; }
            [ProtoMember(2)] public long winnerTime { get; set; }
        }

        [ProtoContract]
        public class Sea_Port_Base
        {
            [ProtoMember(1)] public string portName { get; set; }
            [ProtoMember(2)] public int countryId { get; set; }
            [ProtoMember(3)] public int campId { get; set; }
            [ProtoMember(4)] public bool campChange { get; set; }
            [ProtoMember(5)] public int campRequire { get; set; }
            [ProtoMember(6)] public int levelRequire { get; set; }
            [ProtoMember(7)] public int featRequire { get; set; }
            [ProtoMember(8)] public int taskRequire { get; set; }
        }

        [ProtoContract]
        public class Sea_Port_Flourish
        {
            [ProtoMember(1)] public int flourishLevel { get; set; }
            /// <summary>
            /// The current value and the next level's threshold are both sent as longs; nothing in
            /// this type relates them to flourishLevel.
            /// </summary>
            [ProtoMember(2)] public long flourishValue { get; set; }
            [ProtoMember(3)] public long nextLevelFlourishValue { get; set; }
            [ProtoMember(4)] public long neutralReputation { get; set; }
            [ProtoMember(5)] public long alliesReputation { get; set; }
            [ProtoMember(6)] public long axisReputation { get; set; }
            [ProtoMember(7)] public long flourishMoneyCount { get; set; }
        }

        [ProtoContract]
        public class Sea_Port_Change_Build
        {
            [ProtoMember(1)] public int changeBuildId { get; set; }
            [ProtoMember(2)] public bool isCreate { get; set; }
            [ProtoMember(3)] public long changeBuildTime { get; set; }
        }

        [ProtoContract]
        public class Role_Flourish_Money
        {
            /// <summary>
            /// Spelled Contribution here but contribution in Sea_Port_Flourish_Money; only the tag
            /// numbers matter on the wire.
            /// </summary>
            [ProtoMember(1)] public long Contribution { get; set; }
            [ProtoMember(2)] public long flourishMoney { get; set; }
            [ProtoMember(3)] public int grantOil { get; set; }
        }
    }
}
