/*
 * Declares protobuf-net contracts for tasks by taskId. Requests accept or complete a task, or
 * fetch accepted, completed or running tasks, and each has a matching response. Further responses
 * report NPC kill counts and passed copies. The completion response carries rewards and, through
 * nested types, a full warship description with basic stats and commander. Completed and
 * passed-copy ids travel as plain int lists, while accepted, running and kill-count tasks are
 * wrapped in small nested types.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Task_Accept_Req
    {
        [ProtoMember(1)] public int taskId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Task_Complete_Req
    {
        [ProtoMember(1)] public int taskId { get; set; }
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
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int taskId { get; set; }
    }

    [ProtoContract]
    public class GS2C_Task_Complete_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int taskId { get; set; }
        [ProtoMember(3)] public int rewardExp { get; set; }
        [ProtoMember(4)] public int rewardMoney { get; set; }
        [ProtoMember(5)] public int rewardTechnology { get; set; }
        [ProtoMember(6)] public int rewardContribution { get; set; }
        [ProtoMember(7)] public int rewardFeat { get; set; }
        /// <summary>
        /// Starts empty, so a completion with no item rewards decodes to an empty list.
        /// </summary>
        [ProtoMember(8)] public List<Reward_Item> rewardItems { get; set; } = new List<Reward_Item>();
        /// <summary>
        /// Stays null when tag 9 is absent, so check it before reading its nested info.
        /// </summary>
        [ProtoMember(9)] public WarShip_Info warshipInfo { get; set; }
        [ProtoContract]
        public class Reward_Item
        {
            [ProtoMember(1)] public int itemId { get; set; }
        }

        [ProtoContract]
        public class WarShip_Info
        {
            [ProtoMember(1)] public int shipId { get; set; }
            [ProtoMember(2)] public int logicId { get; set; }
            [ProtoMember(3)] public string shipName { get; set; }
            [ProtoMember(4)] public int typeID { get; set; }
            /// <summary>
            /// This property and warshipGeneral stay null if their tags are absent, so reach them
            /// with null checks.
            /// </summary>
            [ProtoMember(5)] public WarShip_Basic_Info WarShipBasicInfo { get; set; }
            [ProtoMember(6)] public Warship_General warshipGeneral { get; set; }
        }

        [ProtoContract]
        public class WarShip_Basic_Info
        {
            [ProtoMember(1)] public int skillId { get; set; }
            [ProtoMember(2)] public int life { get; set; }
            [ProtoMember(3)] public int maxLife { get; set; }
            [ProtoMember(4)] public int Sea_Attack { get; set; }
            [ProtoMember(5)] public int Submarine_Attack { get; set; }
            [ProtoMember(6)] public int Skill_Attack { get; set; }
            [ProtoMember(7)] public int hitRate { get; set; }
            [ProtoMember(8)] public int defense { get; set; }
            [ProtoMember(9)] public int dodgeRate { get; set; }
            [ProtoMember(10)] public int ton { get; set; }
        }

        [ProtoContract]
        public class Warship_General
        {
            /// <summary>
            /// Carries a generalListId, the field that Role_General and Role_WarShip also use.
            /// </summary>
            [ProtoMember(1)] public int generalListId { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_Task_GetAccept_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<Accept_Task> tasks { get; set; } = new List<Accept_Task>();
        [ProtoContract]
        public class Accept_Task
        {
            [ProtoMember(1)] public int taskId { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_Task_GetCompleted_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// A bare int list, unlike the wrapper types the accept and running responses use.
        /// </summary>
        [ProtoMember(2)] public List<int> taskIds { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class GS2C_Task_GetRunning_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<Running_Task> tasks { get; set; } = new List<Running_Task>();
        [ProtoContract]
        public class Running_Task
        {
            [ProtoMember(1)] public int taskId { get; set; }
            /// <summary>
            /// isPass, isArrival and killedNPCNum are independent fields; this type does not say
            /// which of them apply to a given task.
            /// </summary>
            [ProtoMember(2)] public bool isPass { get; set; }
            [ProtoMember(3)] public bool isArrival { get; set; }
            [ProtoMember(4)] public int killedNPCNum { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_Task_Kill_NPC_Number_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<Kill_NPC_Task> tasks { get; set; } = new List<Kill_NPC_Task>();
        [ProtoContract]
        public class Kill_NPC_Task
        {
            [ProtoMember(1)] public int taskId { get; set; }
            /// <summary>
            /// Each entry pairs a task with its kill count and a completion flag, so one message
            /// can update several tasks.
            /// </summary>
            [ProtoMember(2)] public int killNPCNumber { get; set; }
            [ProtoMember(3)] public bool taskIsCompleted { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_Task_Pass_Copy_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// A bare int list of task ids, like GS2C_Task_GetCompleted_Res.taskIds.
        /// </summary>
        [ProtoMember(2)] public List<int> taskIds { get; set; } = new List<int>();
    }
}
