/*
 * Declares the protobuf-net messages for the daily task feature: seven C2GS request classes and
 * eight GS2C classes that each carry an errorCode, some with task data beside it. Only the numbers
 * in the ProtoMember attributes reach the wire, so a property can be renamed freely, but a number
 * in use must keep its type and meaning on both ends. The empty request classes have no fields, so
 * their serialized body is empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_TaskDaily_Accelerate_Req
    {
        /// <summary>
        /// Written as a varint under tag 1, so taskId 5 becomes the bytes 08 05; a negative id
        /// takes ten bytes for its value, and by protobuf-net's default a 0 is not written at all.
        /// </summary>
        [ProtoMember(1)] public int taskId { get; set; }
    }

    [ProtoContract]
    public class C2GS_TaskDaily_Complete_Req
    {
        [ProtoMember(1)] public int taskId { get; set; }
    }

    [ProtoContract]
    public class C2GS_TaskDaily_Flush_CanComplete_Req
    {
    }

    [ProtoContract]
    public class C2GS_TaskDaily_GetList_Req
    {
    }

    [ProtoContract]
    public class C2GS_TaskDaily_GetRandom_Req
    {
    }

    [ProtoContract]
    public class C2GS_TaskDaily_GetRunning_Req
    {
    }

    [ProtoContract]
    public class C2GS_TaskDaily_Quit_Req
    {
        [ProtoMember(1)] public int taskId { get; set; }
    }

    [ProtoContract]
    public class GS2C_TaskDaily_Accelerate_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int rewardExp { get; set; }
        [ProtoMember(3)] public int rewardIngot { get; set; }
        [ProtoMember(4)] public int rewardMoney { get; set; }
        [ProtoMember(5)] public int rewardOil { get; set; }
        [ProtoMember(6)] public int taskId { get; set; }
    }

    /// <summary>
    /// No C2GS class in this file matches this one by name, and it holds only an errorCode.
    /// </summary>
    [ProtoContract]
    public class GS2C_TaskDaily_CanComplete_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    /// <summary>
    /// Same six tags and types as GS2C_TaskDaily_Accelerate_Res, so the bytes of either reply parse
    /// as the other.
    /// </summary>
    [ProtoContract]
    public class GS2C_TaskDaily_Complete_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int rewardExp { get; set; }
        [ProtoMember(3)] public int rewardIngot { get; set; }
        [ProtoMember(4)] public int rewardMoney { get; set; }
        [ProtoMember(5)] public int rewardOil { get; set; }
        [ProtoMember(6)] public int taskId { get; set; }
    }

    [ProtoContract]
    public class GS2C_TaskDaily_Flush_CanComplete_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_TaskDaily_GetList_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Initialised so a receiver gets an empty list, not null, when no entries were sent; each
        /// Task_Percent travels as one length-delimited entry under tag 2.
        /// </summary>
        [ProtoMember(2)] public List<Task_Percent> tasks { get; set; } = new List<Task_Percent>();
        [ProtoContract]
        public class Task_Percent
        {
            [ProtoMember(1)] public int taskId { get; set; }
            [ProtoMember(2)] public int beginPercent { get; set; }
            [ProtoMember(3)] public int percent { get; set; }
        }
    }

    /// <summary>
    /// Tags follow the alphabetic order of the names, so a new member takes an unused number;
    /// renumbering changes what existing peers read.
    /// </summary>
    [ProtoContract]
    public class GS2C_TaskDaily_GetRandom_Res
    {
        [ProtoMember(1)] public int acceptNumber { get; set; }
        [ProtoMember(2)] public int completedNumber { get; set; }
        [ProtoMember(3)] public int errorCode { get; set; }
        [ProtoMember(4)] public bool isReward { get; set; }
        [ProtoMember(5)] public int maxNumber { get; set; }
        [ProtoMember(6)] public int randomPercent { get; set; }
        [ProtoMember(7)] public int rewardExp { get; set; }
        [ProtoMember(8)] public int rewardIngot { get; set; }
        [ProtoMember(9)] public int rewardMoney { get; set; }
        [ProtoMember(10)] public int rewardOil { get; set; }
        [ProtoMember(11)] public int taskId { get; set; }
    }

    /// <summary>
    /// Shares taskId, beginPercent and percent with Task_Percent but under tags 7, 2 and 6 rather
    /// than 1, 2 and 3, so its values are copied by name, not by bytes.
    /// </summary>
    [ProtoContract]
    public class GS2C_TaskDaily_GetRunning_Res
    {
        [ProtoMember(1)] public int acceptNumber { get; set; }
        [ProtoMember(2)] public int beginPercent { get; set; }
        [ProtoMember(3)] public int completedNumber { get; set; }
        [ProtoMember(4)] public int errorCode { get; set; }
        [ProtoMember(5)] public int maxNumber { get; set; }
        [ProtoMember(6)] public int percent { get; set; }
        [ProtoMember(7)] public int taskId { get; set; }
    }

    [ProtoContract]
    public class GS2C_TaskDaily_Quit_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int taskId { get; set; }
    }
}
