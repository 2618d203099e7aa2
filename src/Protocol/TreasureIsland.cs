using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_TreasureIsland_Initial_Req
    {
    }

    [ProtoContract]
    public class C2GS_TreasureIsland_Lottery_Req
    {
        [ProtoMember(1)] public int lotteryCount;
    }

    [ProtoContract]
    public class GS2C_TreasureIsland_Initial_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Treasure_Dic> treasureDics = new List<Treasure_Dic>();
        [ProtoMember(3)] public List<Treasure_Global_Log> treasureGlobalLogs = new List<Treasure_Global_Log>();

        [ProtoContract]
        public class Treasure_Dic
        {
            [ProtoMember(1)] public int prizePosition;
            [ProtoMember(2)] public int itemId;
            [ProtoMember(3)] public int itemNum;
            [ProtoMember(4)] public int quality;
        }

        [ProtoContract]
        public class Treasure_Global_Log
        {
            [ProtoMember(1)] public string roleName;
            [ProtoMember(2)] public int hitPrizeId;
        }
    }

    [ProtoContract]
    public class GS2C_TreasureIsland_Lottery_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<int> prizeId = new List<int>();
        [ProtoMember(3)] public List<Treasure_Log> treasureLogs = new List<Treasure_Log>();

        [ProtoContract]
        public class Treasure_Log
        {
            [ProtoMember(1)] public int itemName;
            [ProtoMember(2)] public int itemNum;
        }
    }
}
