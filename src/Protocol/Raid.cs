/*
 * Declares protobuf-net contracts for raids on a copy, all keyed by copyId, with requests and
 * responses for each raid action and responses that report progress and loot. Loot nests three
 * levels deep: each Raid_Copy_Fall holds a Raid_Base_Info and a list of Raid_Npc_Fall, and each of
 * those holds its own Raid_Base_Info and a list of Raid_Item. The Stop, Accelerate and GetRaid
 * responses share the progress fields alreadyNumber, overageSecond and isFinished and end with
 * copyFalls, but their tag numbers are not the same across those types.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Raid_Accelerate_Req
    {
        [ProtoMember(1)] public int copyId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Raid_GetRaid_Req
    {
        [ProtoMember(1)] public int copyId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Raid_Immediately_Req
    {
        [ProtoMember(1)] public int copyId { get; set; }
        [ProtoMember(2)] public int raidNumber { get; set; }
        /// <summary>
        /// Start_Req declares the same three members under the same tag numbers, so the two
        /// requests encode identically and only the message type tells them apart.
        /// </summary>
        [ProtoMember(3)] public bool isSaleItem { get; set; }
    }

    [ProtoContract]
    public class C2GS_Raid_IsShow_Req
    {
    }

    [ProtoContract]
    public class C2GS_Raid_Start_Req
    {
        [ProtoMember(1)] public int copyId { get; set; }
        [ProtoMember(2)] public int raidNumber { get; set; }
        [ProtoMember(3)] public bool isSaleItem { get; set; }
    }

    [ProtoContract]
    public class C2GS_Raid_Stop_Req
    {
        [ProtoMember(1)] public int copyId { get; set; }
    }

    /// <summary>
    /// Used at two levels: Raid_Copy_Fall.baseInfo and Raid_Npc_Fall.baseInfo both have this type.
    /// </summary>
    [ProtoContract]
    public class Raid_Base_Info
    {
        [ProtoMember(1)] public int basicExp { get; set; }
        [ProtoMember(2)] public int basicMoney { get; set; }
        [ProtoMember(3)] public int basicContribution { get; set; }
        [ProtoMember(4)] public int technology { get; set; }
    }

    [ProtoContract]
    public class Raid_Item
    {
        [ProtoMember(1)] public int itemId { get; set; }
        [ProtoMember(2)] public int amount { get; set; }
        [ProtoMember(3)] public int packType { get; set; }
        [ProtoMember(4)] public int serialNumber { get; set; }
        [ProtoMember(5)] public bool isSale { get; set; }
    }

    [ProtoContract]
    public class Raid_Npc_Fall
    {
        [ProtoMember(1)] public int npcNO { get; set; }
        [ProtoMember(2)] public Raid_Base_Info baseInfo { get; set; }
        /// <summary>
        /// Starts as an empty list, so an NPC drop with no items decodes to an empty list instead
        /// of null.
        /// </summary>
        [ProtoMember(3)] public List<Raid_Item> items { get; set; } = new List<Raid_Item>();
    }

    [ProtoContract]
    public class Raid_Copy_Fall
    {
        [ProtoMember(1)] public int raidNO { get; set; }
        [ProtoMember(2)] public bool isFinished { get; set; }
        [ProtoMember(3)] public Raid_Base_Info baseInfo { get; set; }
        /// <summary>
        /// Each entry is one Raid_Npc_Fall; walking copyFalls, then npcFalls, then items reaches
        /// every dropped item in a response.
        /// </summary>
        [ProtoMember(4)] public List<Raid_Npc_Fall> npcFalls { get; set; } = new List<Raid_Npc_Fall>();
    }

    [ProtoContract]
    public class GS2C_Raid_Accelerate_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int copyId { get; set; }
        [ProtoMember(3)] public int alreadyNumber { get; set; }
        /// <summary>
        /// beginTime is a long while overageSecond is an int; they are separate fields, and neither
        /// is derived from the other here.
        /// </summary>
        [ProtoMember(4)] public long beginTime { get; set; }
        [ProtoMember(5)] public int overageSecond { get; set; }
        [ProtoMember(6)] public bool isFinished { get; set; }
        [ProtoMember(7)] public int consumeIngot { get; set; }
        /// <summary>
        /// copyFalls sits at tag 8 here but at tag 7 in GS2C_Raid_GetRaid_Res and
        /// GS2C_Raid_Stop_Res, so these types cannot be decoded as one another.
        /// </summary>
        [ProtoMember(8)] public List<Raid_Copy_Fall> copyFalls { get; set; } = new List<Raid_Copy_Fall>();
    }

    [ProtoContract]
    public class GS2C_Raid_GetRaid_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int copyId { get; set; }
        [ProtoMember(3)] public int status { get; set; }
        [ProtoMember(4)] public int alreadyNumber { get; set; }
        [ProtoMember(5)] public int overageSecond { get; set; }
        [ProtoMember(6)] public bool isFinished { get; set; }
        [ProtoMember(7)] public List<Raid_Copy_Fall> copyFalls { get; set; } = new List<Raid_Copy_Fall>();
    }

    [ProtoContract]
    public class GS2C_Raid_Immediately_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int copyId { get; set; }
        [ProtoMember(3)] public List<Raid_Copy_Fall> copyFalls { get; set; } = new List<Raid_Copy_Fall>();
    }

    [ProtoContract]
    public class GS2C_Raid_IsShow_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int copyId { get; set; }
        [ProtoMember(3)] public bool isShow { get; set; }
    }

    [ProtoContract]
    public class GS2C_Raid_Start_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int copyId { get; set; }
        [ProtoMember(3)] public int overageSecond { get; set; }
        [ProtoMember(4)] public long beginTime { get; set; }
    }

    [ProtoContract]
    public class GS2C_Raid_Stop_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int copyId { get; set; }
        [ProtoMember(3)] public int alreadyNumber { get; set; }
        [ProtoMember(4)] public long beginTime { get; set; }
        [ProtoMember(5)] public int overageSecond { get; set; }
        [ProtoMember(6)] public bool isFinished { get; set; }
        [ProtoMember(7)] public List<Raid_Copy_Fall> copyFalls { get; set; } = new List<Raid_Copy_Fall>();
    }
}
