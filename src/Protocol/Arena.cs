using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Arena_Add_Battle_Num_Req
    {
        [ProtoMember(1)] public int roleId;
    }

    [ProtoContract]
    public class C2GS_Arena_Battle_Log_Req
    {
        [ProtoMember(1)] public int roleId;
    }

    [ProtoContract]
    public class C2GS_Arena_Info_Req
    {
        [ProtoMember(1)] public int roleId;
    }

    [ProtoContract]
    public class C2GS_Arena_Ranking_Reward_Req
    {
    }

    [ProtoContract]
    public class C2GS_Arena_Ranking_Top_Req
    {
        [ProtoMember(1)] public int roleId;
    }

    [ProtoContract]
    public class C2GS_Arena_Reduce_CD_Req
    {
        [ProtoMember(1)] public int roleId;
        [ProtoMember(2)] public long reduceTime;
    }

    [ProtoContract]
    public class C2GS_Arena_Reward_Receive_Check_Req
    {
    }

    [ProtoContract]
    public class GS2C_Arena_Add_Battle_Num_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int Arena_Battle_Num;
    }

    [ProtoContract]
    public class GS2C_Arena_Attacked_Log_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Arena_Attacked_Log> arenaAttackedLog = new List<Arena_Attacked_Log>();

        [ProtoContract]
        public class Arena_Attacked_Log
        {
            [ProtoMember(1)] public string admiralName;
            [ProtoMember(2)] public long battleTime;
            [ProtoMember(3)] public int rankChange;
            [ProtoMember(4)] public int rankNumNow;
        }
    }

    [ProtoContract]
    public class GS2C_Arena_Battle_Log_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Arena_Battle_Log> battleLog = new List<Arena_Battle_Log>();

        [ProtoContract]
        public class Arena_Battle_Log
        {
            [ProtoMember(1)] public string admiralName;
            [ProtoMember(2)] public int attackerRoleId;
            [ProtoMember(3)] public int attackedRoleId;
            [ProtoMember(4)] public bool isWinner;
            [ProtoMember(5)] public int battleTime;
            [ProtoMember(6)] public int rankChange;
            [ProtoMember(7)] public string battleFile;
            [ProtoMember(8)] public int rankNumLast;
            [ProtoMember(9)] public int rankNumNow;
            [ProtoMember(10)] public int deviceModel;
        }
    }

    [ProtoContract]
    public class GS2C_Arena_Info_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Arena_Role_Ranking> arenaRoleRanking = new List<Arena_Role_Ranking>();
        [ProtoMember(3)] public List<Arena_Push> arenaPush = new List<Arena_Push>();
        [ProtoMember(4)] public int Ranking_Battle_Num;
        [ProtoMember(5)] public long Ranking_Reward_Recive_Time;
        [ProtoMember(6)] public Arena_Role_Reward arenaRoleReward;
        [ProtoMember(7)] public int Role_Ranking;
        [ProtoMember(8)] public long Ranking_Battle_CD;
        [ProtoMember(9)] public int arenaBattleBuyNum;
        [ProtoMember(10)] public Arena_Battle_Reward arenaBattleReward;

        [ProtoContract]
        public class Arena_Role_Ranking
        {
            [ProtoMember(1)] public int roleId;
            [ProtoMember(2)] public string admiralName;
            [ProtoMember(3)] public string admiralAvatar;
            [ProtoMember(4)] public int admiralDegree;
            [ProtoMember(5)] public int ranking;
            [ProtoMember(6)] public int deviceModel;
        }

        [ProtoContract]
        public class Arena_Push
        {
            [ProtoMember(1)] public int roleId;
            [ProtoMember(2)] public string admiralName;
            [ProtoMember(3)] public bool rankingTop;
            [ProtoMember(4)] public int rankingChange;
            [ProtoMember(5)] public int winningStreakNum;
            [ProtoMember(6)] public int deviceModel;
        }

        [ProtoContract]
        public class Arena_Role_Reward
        {
            [ProtoMember(1)] public int arenaFeat;
            [ProtoMember(2)] public int arenaMoney;
        }

        [ProtoContract]
        public class Arena_Battle_Reward
        {
            [ProtoMember(1)] public int arenaBattleFeat;
            [ProtoMember(2)] public int arenaBattleMoney;
        }
    }

    [ProtoContract]
    public class GS2C_Arena_Ranking_Reward_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int rewardMoney;
        [ProtoMember(3)] public int rewardFeat;
    }

    [ProtoContract]
    public class GS2C_Arena_Ranking_Top_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Arena_Ranking_Top> arenaRankingTop = new List<Arena_Ranking_Top>();

        [ProtoContract]
        public class Arena_Ranking_Top
        {
            [ProtoMember(1)] public int roleId;
            [ProtoMember(2)] public string admiralName;
            [ProtoMember(3)] public int admiralDegree;
            [ProtoMember(4)] public int arenaRanking;
            [ProtoMember(5)] public int deviceModel;
        }
    }

    [ProtoContract]
    public class GS2C_Arena_Reduce_CD_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int costIngot;
    }

    [ProtoContract]
    public class GS2C_Arena_Reward_Receive_Check_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool isCanReceive;
    }
}
