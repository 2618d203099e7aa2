using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class BI_PortContend_Battle_Result_Mes
    {
        [ProtoMember(1)] public int battleResult;
        [ProtoMember(2)] public int opponentCampId;
        [ProtoMember(3)] public string opponentRoleName;
        [ProtoMember(4)] public int rewardContribution;
        [ProtoMember(5)] public int rewardFeat;
        [ProtoMember(6)] public int rewardFraction;
        [ProtoMember(7)] public int rewardHonor;
        [ProtoMember(8)] public int winNumber;
    }

    [ProtoContract]
    public class BI_PortContend_Mes
    {
        [ProtoMember(1)] public List<BI_PortContend_Mes.RoleInfo> alliesCampRoles = new List<BI_PortContend_Mes.RoleInfo>();
        [ProtoMember(2)] public int alliesFraction;
        [ProtoMember(3)] public int artilleryAttackAdditional;
        [ProtoMember(4)] public int artilleryLevel;
        [ProtoMember(5)] public List<BI_PortContend_Mes.RoleInfo> axisCampRoles = new List<BI_PortContend_Mes.RoleInfo>();
        [ProtoMember(6)] public int axisFraction;
        [ProtoMember(7)] public List<BI_PortContend_Mes.BattlePublish> battlePublishes = new List<BI_PortContend_Mes.BattlePublish>();
        [ProtoMember(8)] public int portCampId;
        [ProtoMember(9)] public int seaId;
        [ProtoMember(10)] public List<BI_PortContend_Mes.WinTop> winTops = new List<BI_PortContend_Mes.WinTop>();
        [ProtoMember(11)] public int remainSecond;

        [ProtoContract]
        public class BattlePublish
        {
            [ProtoMember(1)] public string failRoleName;
            [ProtoMember(2)] public bool isFlat;
            [ProtoMember(3)] public int rewardFraction;
            [ProtoMember(4)] public int winCampId;
            [ProtoMember(5)] public int winNumber;
            [ProtoMember(6)] public string winRoleName;
        }

        [ProtoContract]
        public class RoleInfo
        {
            [ProtoMember(1)] public string roleName;
        }

        [ProtoContract]
        public class WinTop
        {
            [ProtoMember(1)] public int campId;
            [ProtoMember(2)] public string roleName;
            [ProtoMember(3)] public int winNumber;
        }
    }

    [ProtoContract]
    public class BI_PortContend_Reward_Mes
    {
        [ProtoMember(1)] public bool isSelf;
        [ProtoMember(2)] public int rewardContribution;
        [ProtoMember(3)] public int rewardFeat;
        [ProtoMember(4)] public int rewardHonor;
        [ProtoMember(5)] public string roleName;
        [ProtoMember(6)] public int topSerial;
        [ProtoMember(7)] public int totalFraction;
    }

    [ProtoContract]
    public class C2GS_PortContend_Buy_Command_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortContend_Buy_Inspire_Req
    {
        [ProtoMember(1)] public int buyType;
    }

    [ProtoContract]
    public class C2GS_PortContend_Enter_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortContend_Exit_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortContend_Get_Contend_Reward_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortContend_IsBegin_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortContend_Receive_Reward_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortContend_Start_Battle_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortContend_Stop_Battle_Req
    {
    }

    [ProtoContract]
    public class GS2C_PortContend_Battle_Notify_Res
    {
        [ProtoMember(1)] public BI_PortContend_Battle_Result_Mes battleResult;
        [ProtoMember(2)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_PortContend_Buy_Command_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int totalCommand;
    }

    [ProtoContract]
    public class GS2C_PortContend_Buy_Inspire_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int totalInspire;
    }

    [ProtoContract]
    public class GS2C_PortContend_Contend_Notify_Res
    {
        [ProtoMember(1)] public BI_PortContend_Mes battleInfo;
        [ProtoMember(2)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_PortContend_Contend_Reward_Notify_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_PortContend_Enter_Res
    {
        [ProtoMember(1)] public BI_PortContend_Mes battleInfo;
        [ProtoMember(2)] public int command;
        [ProtoMember(3)] public int errorCode;
        [ProtoMember(4)] public int inspire;
    }

    [ProtoContract]
    public class GS2C_PortContend_Exit_Res
    {
    }

    [ProtoContract]
    public class GS2C_PortContend_Get_Contend_Reward_Res
    {
        [ProtoMember(1)] public int alliesTotalFraction;
        [ProtoMember(2)] public int axisTotalFraction;
        [ProtoMember(3)] public int changeCampStatus;
        [ProtoMember(4)] public int errorCode;
        [ProtoMember(5)] public int failCampId;
        [ProtoMember(6)] public List<BI_PortContend_Reward_Mes> rewardTop = new List<BI_PortContend_Reward_Mes>();
        [ProtoMember(7)] public int seaId;
        [ProtoMember(8)] public int winCampId;
    }

    [ProtoContract]
    public class GS2C_PortContend_IsBegin_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool isOpen;
    }

    [ProtoContract]
    public class GS2C_PortContend_Open_Notify_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_PortContend_Receive_Reward_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int rewardContribution;
        [ProtoMember(3)] public int rewardFeat;
        [ProtoMember(4)] public int rewardHonor;
        [ProtoMember(5)] public int rewardIngot;
    }

    [ProtoContract]
    public class GS2C_PortContend_Start_Battle_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_PortContend_Stop_Battle_Res
    {
        [ProtoMember(1)] public int errorCode;
    }
}
