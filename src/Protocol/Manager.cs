/*
 * Declares protobuf-net response contracts, with no requests, for general degree and experience,
 * player attributes and rank, item add and delete, kick-out, task completion and technology
 * completion. Four of them carry only an error code. The task completion response lists
 * contribution, experience, feat, money, technology and item rewards for a taskId.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class GS2C_Manager_General_Modify_Value_Res
    {
        /// <summary>
        /// Tags follow alphabetical property order, which places errorCode at tag 3 between
        /// degreeMaxExp and experience.
        /// </summary>
        [ProtoMember(1)] public int degree { get; set; }
        [ProtoMember(2)] public int degreeMaxExp { get; set; }
        [ProtoMember(3)] public int errorCode { get; set; }
        [ProtoMember(4)] public int experience { get; set; }
    }

    [ProtoContract]
    public class GS2C_Manager_Item_Add_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_Manager_Item_Delete_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_Manager_Kick_Out_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    /// <summary>
    /// Carries three attributes, maxLife, rank, and feat alongside rankMaxFeat, all as ints.
    /// </summary>
    [ProtoContract]
    public class GS2C_Manager_Player_Modify_Value_Res
    {
        [ProtoMember(1)] public int chivalrous { get; set; }
        [ProtoMember(2)] public int command { get; set; }
        [ProtoMember(3)] public int errorCode { get; set; }
        [ProtoMember(4)] public int feat { get; set; }
        [ProtoMember(5)] public int intelligence { get; set; }
        [ProtoMember(6)] public int maxLife { get; set; }
        [ProtoMember(7)] public int rank { get; set; }
        [ProtoMember(8)] public int rankMaxFeat { get; set; }
    }

    [ProtoContract]
    public class GS2C_Manager_Task_Complete_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int rewardContribution { get; set; }
        [ProtoMember(3)] public int rewardExp { get; set; }
        [ProtoMember(4)] public int rewardFeat { get; set; }
        [ProtoMember(5)] public List<RewardItem> rewardItems { get; set; } = new List<RewardItem>();
        [ProtoMember(6)] public int rewardMoney { get; set; }
        [ProtoMember(7)] public int rewardTechnology { get; set; }
        [ProtoMember(8)] public int taskId { get; set; }
        /// <summary>
        /// Holds only an itemId, with no count field.
        /// </summary>
        [ProtoContract]
        public class RewardItem
        {
            [ProtoMember(1)] public int itemId { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_Manager_Technology_Complete_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
