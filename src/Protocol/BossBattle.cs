using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class BI_BossBattle_Player_Top_Mes
    {
        [ProtoMember(1)] public string roleName;
        [ProtoMember(2)] public int roleDegree;
        [ProtoMember(3)] public int harm;
        [ProtoMember(4)] public bool isLastKilled;
        [ProtoMember(5)] public int rewardMoney;
        [ProtoMember(6)] public int rewardFeat;
        [ProtoMember(7)] public int rewardHonor;
        [ProtoMember(8)] public int rewardItemId;
        [ProtoMember(9)] public int rewardItemNumber;
    }

    [ProtoContract]
    public class C2GS_BossBattle_Clear_CD_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Contend_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Description_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Get_Fighting_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Get_History_Player_Top_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Get_Player_Top_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Get_Reward_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Info_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Quit_Fighting_Req
    {
    }

    [ProtoContract]
    public class C2GS_BossBattle_Receive_Reward_Req
    {
    }

    [ProtoContract]
    public class GS2C_BossBattle_Clear_CD_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_BossBattle_Contend_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_BossBattle_Description_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public string openTime;
        [ProtoMember(3)] public int continueMinute;
        [ProtoMember(4)] public int limitDegree;
    }

    [ProtoContract]
    public class GS2C_BossBattle_Get_Fighting_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int bossId;
        [ProtoMember(3)] public int bossLife;
        [ProtoMember(4)] public int bossTotalLife;
        [ProtoMember(5)] public List<PlayerInfo> roles = new List<PlayerInfo>();

        [ProtoContract]
        public class PlayerInfo
        {
            [ProtoMember(1)] public int roleId;
            [ProtoMember(2)] public string roleName;
            [ProtoMember(3)] public int roleDegree;
            [ProtoMember(4)] public string roleImage;
            [ProtoMember(5)] public int warshipModelId;
            [ProtoMember(6)] public int harm;
            [ProtoMember(7)] public int totalHarm;
            [ProtoMember(8)] public int harmNO;
        }
    }

    [ProtoContract]
    public class GS2C_BossBattle_Get_History_Player_Top_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<BI_BossBattle_Player_Top_Mes> tops = new List<BI_BossBattle_Player_Top_Mes>();
    }

    [ProtoContract]
    public class GS2C_BossBattle_Get_Player_Top_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<BI_BossBattle_Player_Top_Mes> tops = new List<BI_BossBattle_Player_Top_Mes>();
    }

    [ProtoContract]
    public class GS2C_BossBattle_Get_Reward_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int totalHarm;
        [ProtoMember(3)] public int rewardMoney;
        [ProtoMember(4)] public int rewardFeat;
        [ProtoMember(5)] public int rewardHonor;
        [ProtoMember(6)] public int rewardItemId;
        [ProtoMember(7)] public int rewardItemNumber;
    }

    [ProtoContract]
    public class GS2C_BossBattle_Info_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool isOpen;
        [ProtoMember(3)] public int status;
        [ProtoMember(4)] public int nextStatusRemainderSecond;
        [ProtoMember(5)] public int continueSecond;
        [ProtoMember(6)] public int clearCDConsumeIngot;
    }

    [ProtoContract]
    public class GS2C_BossBattle_Notify_End_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool bossIsKilled;
        [ProtoMember(3)] public string lastKilledBossPlayerName;
        [ProtoMember(4)] public int nextStatusRemainderSecond;
        [ProtoMember(5)] public int continueSecond;
        [ProtoMember(6)] public int totalHarm;
        [ProtoMember(7)] public int rewardMoney;
        [ProtoMember(8)] public int rewardFeat;
        [ProtoMember(9)] public int rewardHonor;
        [ProtoMember(10)] public int rewardItemId;
        [ProtoMember(11)] public int rewardItemNumber;
        [ProtoMember(12)] public int rewardLastKillMoney;
    }

    [ProtoContract]
    public class GS2C_BossBattle_Notify_Fighting_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int bossId;
        [ProtoMember(3)] public int bossLife;
        [ProtoMember(4)] public int bossTotalLife;
        [ProtoMember(5)] public List<PlayerInfo> roles = new List<PlayerInfo>();

        [ProtoContract]
        public class PlayerInfo
        {
            [ProtoMember(1)] public int roleId;
            [ProtoMember(2)] public string roleName;
            [ProtoMember(3)] public int roleDegree;
            [ProtoMember(4)] public string roleImage;
            [ProtoMember(5)] public int warshipModelId;
            [ProtoMember(6)] public int harm;
            [ProtoMember(7)] public int totalHarm;
            [ProtoMember(8)] public int harmNO;
        }
    }

    [ProtoContract]
    public class GS2C_BossBattle_Notify_Start_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int bossId;
        [ProtoMember(3)] public int bossTotalLife;
        [ProtoMember(4)] public int nextStatusRemainderSecond;
        [ProtoMember(5)] public int continueSecond;
    }

    [ProtoContract]
    public class GS2C_BossBattle_Quit_Fighting_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_BossBattle_Receive_Reward_Res
    {
        [ProtoMember(1)] public int errorCode;
    }
}
