/*
 * Declares the protobuf-net messages for the treasure island lottery: an empty Initial request and
 * a request carrying lotteryCount. Each is answered by a reply holding an errorCode and lists of
 * nested records.
 */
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
        [ProtoMember(1)] public int lotteryCount { get; set; }
    }

    [ProtoContract]
    public class GS2C_TreasureIsland_Initial_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Each list starts empty and gains one element per entry received, and an empty list
        /// writes nothing.
        /// </summary>
        [ProtoMember(2)] public List<Treasure_Dic> treasureDics { get; set; } = new List<Treasure_Dic>();
        [ProtoMember(3)] public List<Treasure_Global_Log> treasureGlobalLogs { get; set; } = new List<Treasure_Global_Log>();
        [ProtoContract]
        public class Treasure_Dic
        {
            [ProtoMember(1)] public int prizePosition { get; set; }
            [ProtoMember(2)] public int itemId { get; set; }
            [ProtoMember(3)] public int itemNum { get; set; }
            [ProtoMember(4)] public int quality { get; set; }
        }

        [ProtoContract]
        public class Treasure_Global_Log
        {
            /// <summary>
            /// A null roleName is not written, and a receiver that gets no value keeps null, not an
            /// empty string.
            /// </summary>
            [ProtoMember(1)] public string roleName { get; set; }
            [ProtoMember(2)] public int hitPrizeId { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_TreasureIsland_Lottery_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// A repeated int under tag 2; the receiver gets the ids in the order sent, duplicates
        /// included.
        /// </summary>
        [ProtoMember(2)] public List<int> prizeId { get; set; } = new List<int>();
        [ProtoMember(3)] public List<Treasure_Log> treasureLogs { get; set; } = new List<Treasure_Log>();
        [ProtoContract]
        public class Treasure_Log
        {
            [ProtoMember(1)] public int itemName { get; set; }
            [ProtoMember(2)] public int itemNum { get; set; }
        }
    }
}
