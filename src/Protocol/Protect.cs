using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Protect_Check_Req
    {
        [ProtoMember(1)] public int roleId;
    }

    [ProtoContract]
    public class Protect_Check_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int rewardGongJi;
        [ProtoMember(3)] public int rewardIronWoodRate;
        [ProtoMember(4)] public int rewardMoney;
    }

    [ProtoContract]
    public class Protect_End_Req
    {
    }

    [ProtoContract]
    public class Protect_End_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int rewardGongJi;
        [ProtoMember(3)] public int rewardIron;
        [ProtoMember(4)] public int rewardMoney;
        [ProtoMember(5)] public int rewardWood;
        [ProtoMember(6)] public int robbedNum;
    }

    [ProtoContract]
    public class Protect_List_Req
    {
    }

    [ProtoContract]
    public class Protect_List_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<ProtectedFleetData> protectedFleets = new List<ProtectedFleetData>();
        [ProtoMember(3)] public int robNumber;
    }

    [ProtoContract]
    public class Protect_OwnStatus_Req
    {
    }

    [ProtoContract]
    public class Protect_OwnStatus_Res
    {
        [ProtoMember(1)] public int beenRobNum;
        [ProtoMember(2)] public int errorCode;
        [ProtoMember(3)] public ProtectedFleetData ownProtectedFleet;
        [ProtoMember(4)] public int protectDayNum;
        [ProtoMember(5)] public bool startProtected;
    }

    [ProtoContract]
    public class Protect_Promote_Money_Req
    {
    }

    [ProtoContract]
    public class Protect_Promote_Money_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int nextProtectIdxMoney;
    }

    [ProtoContract]
    public class Protect_Promote_Req
    {
        [ProtoMember(1)] public int protectIdx;
    }

    [ProtoContract]
    public class Protect_Promote_Res
    {
        [ProtoMember(1)] public int nextProtectIdx;
    }

    [ProtoContract]
    public class Protect_Report_Req
    {
    }

    [ProtoContract]
    public class Protect_Report_Res
    {
        [ProtoMember(1)] public int beenRobbedNum;
        [ProtoMember(2)] public int beenRobbedNumADay;
        [ProtoMember(3)] public int errorCode;
        [ProtoMember(4)] public List<Protect_Report_Res.ProtectedReportData> reportList = new List<Protect_Report_Res.ProtectedReportData>();

        [ProtoContract]
        public class ProtectedReportData
        {
            [ProtoMember(1)] public int GongJi;
            [ProtoMember(2)] public int iron;
            [ProtoMember(3)] public int money;
            [ProtoMember(4)] public string otherPlayerName;
            [ProtoMember(5)] public int protectedIdx;
            [ProtoMember(6)] public Protect_Report_Res.ProtectReportType reportType;
            [ProtoMember(7)] public long time;
            [ProtoMember(8)] public int wook;
        }

        [ProtoContract]
        public enum ProtectReportType
        {
            PRT_HUHANG,
            PRT_ROB_SUCCESS,
            PRT_ROB_FAIL,
            PRT_ROBED_SUCCESS,
            PRT_ROBED_FAIL,
        }
    }

    [ProtoContract]
    public class Protect_Reward_Req
    {
    }

    [ProtoContract]
    public class Protect_Reward_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Protect_Reward_Res.ProtectRewardData> protectedFleets = new List<Protect_Reward_Res.ProtectRewardData>();

        [ProtoContract]
        public class ProtectRewardData
        {
            [ProtoMember(1)] public int GongJiReward;
            [ProtoMember(2)] public int ironReward;
            [ProtoMember(3)] public float keepTime;
            [ProtoMember(4)] public int moneyBase;
            [ProtoMember(5)] public int woodReward;
        }
    }

    [ProtoContract]
    public class Protect_Rob_Req
    {
        [ProtoMember(1)] public int robRoleId;
    }

    [ProtoContract]
    public class Protect_Rob_Res
    {
        [ProtoMember(1)] public int robberGongJi;
        [ProtoMember(2)] public int robberIron;
        [ProtoMember(3)] public int robberMoney;
        [ProtoMember(4)] public int robberResult;
        [ProtoMember(5)] public int robberWood;
    }

    [ProtoContract]
    public class Protect_Start_Req
    {
        [ProtoMember(1)] public int protectIdx;
    }

    [ProtoContract]
    public class Protect_Start_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class ProtectedFleetData
    {
        [ProtoMember(1)] public int roleId;
        [ProtoMember(2)] public string playerName;
        [ProtoMember(3)] public int playerLevel;
        [ProtoMember(4)] public int protectedIdx;
        [ProtoMember(5)] public float remainLeftTime;
    }
}
