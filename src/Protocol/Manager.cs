using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class GS2C_Manager_General_Modify_Value_Res
    {
        [ProtoMember(1)] public int degree;
        [ProtoMember(2)] public int degreeMaxExp;
        [ProtoMember(3)] public int errorCode;
        [ProtoMember(4)] public int experience;
    }

    [ProtoContract]
    public class GS2C_Manager_Item_Add_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_Manager_Item_Delete_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_Manager_Kick_Out_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_Manager_Player_Modify_Value_Res
    {
        [ProtoMember(1)] public int chivalrous;
        [ProtoMember(2)] public int command;
        [ProtoMember(3)] public int errorCode;
        [ProtoMember(4)] public int feat;
        [ProtoMember(5)] public int intelligence;
        [ProtoMember(6)] public int maxLife;
        [ProtoMember(7)] public int rank;
        [ProtoMember(8)] public int rankMaxFeat;
    }

    [ProtoContract]
    public class GS2C_Manager_Task_Complete_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int rewardContribution;
        [ProtoMember(3)] public int rewardExp;
        [ProtoMember(4)] public int rewardFeat;
        [ProtoMember(5)] public List<RewardItem> rewardItems = new List<RewardItem>();
        [ProtoMember(6)] public int rewardMoney;
        [ProtoMember(7)] public int rewardTechnology;
        [ProtoMember(8)] public int taskId;

        [ProtoContract]
        public class RewardItem
        {
            [ProtoMember(1)] public int itemId;
        }
    }

    [ProtoContract]
    public class GS2C_Manager_Technology_Complete_Res
    {
        [ProtoMember(1)] public int errorCode;
    }
}
