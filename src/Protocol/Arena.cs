/*
 * Contracts for the arena. Most requests carry a roleId; the ranking-reward claim and its check
 * carry nothing. Replies bundle the arena state, battle logs, top rankings and reward amounts. The
 * info reply is the broadest: one message holds the ranking list, push notices, two reward pairs,
 * the battle CD and the counters. Each nested class is itself a ProtoContract, so it serializes as
 * a sub-message inside its list or property.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Arena_Add_Battle_Num_Req
    {
        [ProtoMember(1)] public int roleId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Arena_Battle_Log_Req
    {
        [ProtoMember(1)] public int roleId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Arena_Info_Req
    {
        [ProtoMember(1)] public int roleId { get; set; }
    }

    /// <summary>
    /// Has no fields: the ranking reward and its receive check are requested without a roleId,
    /// unlike the other arena requests.
    /// </summary>
    [ProtoContract]
    public class C2GS_Arena_Ranking_Reward_Req
    {
    }

    [ProtoContract]
    public class C2GS_Arena_Ranking_Top_Req
    {
        [ProtoMember(1)] public int roleId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Arena_Reduce_CD_Req
    {
        [ProtoMember(1)] public int roleId { get; set; }
        /// <summary>
        /// reduceTime is a long, a 64-bit varint on the wire, while the reply returns costIngot as
        /// an int.
        /// </summary>
        [ProtoMember(2)] public long reduceTime { get; set; }
    }

    [ProtoContract]
    public class C2GS_Arena_Reward_Receive_Check_Req
    {
    }

    [ProtoContract]
    public class GS2C_Arena_Add_Battle_Num_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int Arena_Battle_Num { get; set; }
    }

    [ProtoContract]
    public class GS2C_Arena_Attacked_Log_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Each entry names the other admiral and records rankChange together with the resulting
        /// rankNumNow; battleTime is a long here.
        /// </summary>
        [ProtoMember(2)] public List<Arena_Attacked_Log> arenaAttackedLog { get; set; } = new List<Arena_Attacked_Log>();
        [ProtoContract]
        public class Arena_Attacked_Log
        {
            [ProtoMember(1)] public string admiralName { get; set; }
            [ProtoMember(2)] public long battleTime { get; set; }
            [ProtoMember(3)] public int rankChange { get; set; }
            [ProtoMember(4)] public int rankNumNow { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_Arena_Battle_Log_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Entries hold both role ids, the isWinner flag, rankNumLast and rankNumNow around
        /// rankChange, and battleFile as a string. battleTime is an int here, unlike the long in
        /// Arena_Attacked_Log.
        /// </summary>
        [ProtoMember(2)] public List<Arena_Battle_Log> battleLog { get; set; } = new List<Arena_Battle_Log>();
        [ProtoContract]
        public class Arena_Battle_Log
        {
            [ProtoMember(1)] public string admiralName { get; set; }
            [ProtoMember(2)] public int attackerRoleId { get; set; }
            [ProtoMember(3)] public int attackedRoleId { get; set; }
            /// <summary>
            /// An absent isWinner field reads back as false, the same as an explicit false.
            /// </summary>
            [ProtoMember(4)] public bool isWinner { get; set; }
            [ProtoMember(5)] public int battleTime { get; set; }
            [ProtoMember(6)] public int rankChange { get; set; }
            [ProtoMember(7)] public string battleFile { get; set; }
            [ProtoMember(8)] public int rankNumLast { get; set; }
            [ProtoMember(9)] public int rankNumNow { get; set; }
            [ProtoMember(10)] public int deviceModel { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_Arena_Info_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Both lists start empty, so a reply that omits them yields empty lists instead of null.
        /// </summary>
        [ProtoMember(2)] public List<Arena_Role_Ranking> arenaRoleRanking { get; set; } = new List<Arena_Role_Ranking>();
        [ProtoMember(3)] public List<Arena_Push> arenaPush { get; set; } = new List<Arena_Push>();
        [ProtoMember(4)] public int Ranking_Battle_Num { get; set; }
        [ProtoMember(5)] public long Ranking_Reward_Recive_Time { get; set; }
        /// <summary>
        /// arenaRoleReward and arenaBattleReward are single sub-messages, not lists. If the reply
        /// omits one, the property stays null, so readers need a null check.
        /// </summary>
        [ProtoMember(6)] public Arena_Role_Reward arenaRoleReward { get; set; }
        [ProtoMember(7)] public int Role_Ranking { get; set; }
        /// <summary>
        /// Ranking_Battle_CD and Ranking_Reward_Recive_Time are longs, while the counters beside
        /// them are ints.
        /// </summary>
        [ProtoMember(8)] public long Ranking_Battle_CD { get; set; }
        [ProtoMember(9)] public int arenaBattleBuyNum { get; set; }
        [ProtoMember(10)] public Arena_Battle_Reward arenaBattleReward { get; set; }
        [ProtoContract]
        public class Arena_Role_Ranking
        {
            [ProtoMember(1)] public int roleId { get; set; }
            [ProtoMember(2)] public string admiralName { get; set; }
            [ProtoMember(3)] public string admiralAvatar { get; set; }
            [ProtoMember(4)] public int admiralDegree { get; set; }
            [ProtoMember(5)] public int ranking { get; set; }
            [ProtoMember(6)] public int deviceModel { get; set; }
        }

        [ProtoContract]
        public class Arena_Push
        {
            [ProtoMember(1)] public int roleId { get; set; }
            [ProtoMember(2)] public string admiralName { get; set; }
            /// <summary>
            /// rankingTop is a per-entry flag, sent alongside rankingChange and winningStreakNum
            /// for the same roleId.
            /// </summary>
            [ProtoMember(3)] public bool rankingTop { get; set; }
            [ProtoMember(4)] public int rankingChange { get; set; }
            [ProtoMember(5)] public int winningStreakNum { get; set; }
            [ProtoMember(6)] public int deviceModel { get; set; }
        }

        [ProtoContract]
        public class Arena_Role_Reward
        {
            [ProtoMember(1)] public int arenaFeat { get; set; }
            [ProtoMember(2)] public int arenaMoney { get; set; }
        }

        [ProtoContract]
        public class Arena_Battle_Reward
        {
            [ProtoMember(1)] public int arenaBattleFeat { get; set; }
            [ProtoMember(2)] public int arenaBattleMoney { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_Arena_Ranking_Reward_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int rewardMoney { get; set; }
        [ProtoMember(3)] public int rewardFeat { get; set; }
    }

    [ProtoContract]
    public class GS2C_Arena_Ranking_Top_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Repeated entries keep the order in which they were written. Each entry also carries its
        /// rank in arenaRanking, so ordering by rank does not depend on list order.
        /// </summary>
        [ProtoMember(2)] public List<Arena_Ranking_Top> arenaRankingTop { get; set; } = new List<Arena_Ranking_Top>();
        [ProtoContract]
        public class Arena_Ranking_Top
        {
            [ProtoMember(1)] public int roleId { get; set; }
            [ProtoMember(2)] public string admiralName { get; set; }
            [ProtoMember(3)] public int admiralDegree { get; set; }
            [ProtoMember(4)] public int arenaRanking { get; set; }
            [ProtoMember(5)] public int deviceModel { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_Arena_Reduce_CD_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int costIngot { get; set; }
    }

    [ProtoContract]
    public class GS2C_Arena_Reward_Receive_Check_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// An absent isCanReceive field reads back as false, the same as an explicit false.
        /// </summary>
        [ProtoMember(2)] public bool isCanReceive { get; set; }
    }
}
