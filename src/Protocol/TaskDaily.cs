using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_TaskDaily_Accelerate_Req
    {
        [ProtoMember(1)] public int taskId;
    }

    [ProtoContract]
    public class C2GS_TaskDaily_Complete_Req
    {
        [ProtoMember(1)] public int taskId;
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
        [ProtoMember(1)] public int taskId;
    }

    [ProtoContract]
    public class GS2C_TaskDaily_Accelerate_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int rewardExp;
        [ProtoMember(3)] public int rewardIngot;
        [ProtoMember(4)] public int rewardMoney;
        [ProtoMember(5)] public int rewardOil;
        [ProtoMember(6)] public int taskId;
    }

    [ProtoContract]
    public class GS2C_TaskDaily_CanComplete_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_TaskDaily_Complete_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int rewardExp;
        [ProtoMember(3)] public int rewardIngot;
        [ProtoMember(4)] public int rewardMoney;
        [ProtoMember(5)] public int rewardOil;
        [ProtoMember(6)] public int taskId;
    }

    [ProtoContract]
    public class GS2C_TaskDaily_Flush_CanComplete_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_TaskDaily_GetList_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Task_Percent> tasks = new List<Task_Percent>();

        [ProtoContract]
        public class Task_Percent
        {
            [ProtoMember(1)] public int taskId;
            [ProtoMember(2)] public int beginPercent;
            [ProtoMember(3)] public int percent;
        }
    }

    [ProtoContract]
    public class GS2C_TaskDaily_GetRandom_Res
    {
        [ProtoMember(1)] public int acceptNumber;
        [ProtoMember(2)] public int completedNumber;
        [ProtoMember(3)] public int errorCode;
        [ProtoMember(4)] public bool isReward;
        [ProtoMember(5)] public int maxNumber;
        [ProtoMember(6)] public int randomPercent;
        [ProtoMember(7)] public int rewardExp;
        [ProtoMember(8)] public int rewardIngot;
        [ProtoMember(9)] public int rewardMoney;
        [ProtoMember(10)] public int rewardOil;
        [ProtoMember(11)] public int taskId;
    }

    [ProtoContract]
    public class GS2C_TaskDaily_GetRunning_Res
    {
        [ProtoMember(1)] public int acceptNumber;
        [ProtoMember(2)] public int beginPercent;
        [ProtoMember(3)] public int completedNumber;
        [ProtoMember(4)] public int errorCode;
        [ProtoMember(5)] public int maxNumber;
        [ProtoMember(6)] public int percent;
        [ProtoMember(7)] public int taskId;
    }

    [ProtoContract]
    public class GS2C_TaskDaily_Quit_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int taskId;
    }
}
