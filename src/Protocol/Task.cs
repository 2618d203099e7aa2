using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Task_Accept_Req
    {
        [ProtoMember(1)] public int taskId;
    }

    [ProtoContract]
    public class C2GS_Task_Complete_Req
    {
        [ProtoMember(1)] public int taskId;
    }

    [ProtoContract]
    public class C2GS_Task_GetAccept_Req
    {
    }

    [ProtoContract]
    public class C2GS_Task_GetCompleted_Req
    {
    }

    [ProtoContract]
    public class C2GS_Task_GetRunning_Req
    {
    }

    [ProtoContract]
    public class GS2C_Task_Accept_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int taskId;
    }

    [ProtoContract]
    public class GS2C_Task_Complete_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int taskId;
        [ProtoMember(3)] public int rewardExp;
        [ProtoMember(4)] public int rewardMoney;
        [ProtoMember(5)] public int rewardTechnology;
        [ProtoMember(6)] public int rewardContribution;
        [ProtoMember(7)] public int rewardFeat;
        [ProtoMember(8)] public List<Reward_Item> rewardItems = new List<Reward_Item>();
        [ProtoMember(9)] public WarShip_Info warshipInfo;

        [ProtoContract]
        public class Reward_Item
        {
            [ProtoMember(1)] public int itemId;
        }

        [ProtoContract]
        public class WarShip_Info
        {
            [ProtoMember(1)] public int shipId;
            [ProtoMember(2)] public int logicId;
            [ProtoMember(3)] public string shipName;
            [ProtoMember(4)] public int typeID;
            [ProtoMember(5)] public WarShip_Basic_Info WarShipBasicInfo;
            [ProtoMember(6)] public Warship_General warshipGeneral;
        }

        [ProtoContract]
        public class WarShip_Basic_Info
        {
            [ProtoMember(1)] public int skillId;
            [ProtoMember(2)] public int life;
            [ProtoMember(3)] public int maxLife;
            [ProtoMember(4)] public int Sea_Attack;
            [ProtoMember(5)] public int Submarine_Attack;
            [ProtoMember(6)] public int Skill_Attack;
            [ProtoMember(7)] public int hitRate;
            [ProtoMember(8)] public int defense;
            [ProtoMember(9)] public int dodgeRate;
            [ProtoMember(10)] public int ton;
        }

        [ProtoContract]
        public class Warship_General
        {
            [ProtoMember(1)] public int generalListId;
        }
    }

    [ProtoContract]
    public class GS2C_Task_GetAccept_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Accept_Task> tasks = new List<Accept_Task>();

        [ProtoContract]
        public class Accept_Task
        {
            [ProtoMember(1)] public int taskId;
        }
    }

    [ProtoContract]
    public class GS2C_Task_GetCompleted_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<int> taskIds = new List<int>();
    }

    [ProtoContract]
    public class GS2C_Task_GetRunning_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Running_Task> tasks = new List<Running_Task>();

        [ProtoContract]
        public class Running_Task
        {
            [ProtoMember(1)] public int taskId;
            [ProtoMember(2)] public bool isPass;
            [ProtoMember(3)] public bool isArrival;
            [ProtoMember(4)] public int killedNPCNum;
        }
    }

    [ProtoContract]
    public class GS2C_Task_Kill_NPC_Number_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Kill_NPC_Task> tasks = new List<Kill_NPC_Task>();

        [ProtoContract]
        public class Kill_NPC_Task
        {
            [ProtoMember(1)] public int taskId;
            [ProtoMember(2)] public int killNPCNumber;
            [ProtoMember(3)] public bool taskIsCompleted;
        }
    }

    [ProtoContract]
    public class GS2C_Task_Pass_Copy_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<int> taskIds = new List<int>();
    }
}
