/*
 * Declares the Item_Pack contract, which places a Player_Item at a serialNumber within a packType,
 * and store messages that list or buy items for a sea and return Item_Pack lists. Other messages
 * in these contracts reuse Item_Pack to name a slot.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Item_Pack
    {
        [ProtoMember(1)] public int packType { get; set; }
        [ProtoMember(2)] public int serialNumber { get; set; }
        [ProtoMember(3)] public Player_Item playerItem { get; set; }
    }

    [ProtoContract]
    public class Item_Store_Buy_Item_Req
    {
        [ProtoMember(1)] public int seaId { get; set; }
        [ProtoMember(2)] public int itemId { get; set; }
        [ProtoMember(3)] public int itemNum { get; set; }
    }

    [ProtoContract]
    public class Item_Store_Buy_Item_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Named ItemPackList with a capital I, unlike itemPackList in the get-all response; only
        /// tag 2 matters on the wire.
        /// </summary>
        [ProtoMember(2)] public List<Item_Pack> ItemPackList { get; set; } = new List<Item_Pack>();
    }

    [ProtoContract]
    public class Item_Store_Get_All_Req
    {
        [ProtoMember(1)] public int seaId { get; set; }
    }

    [ProtoContract]
    public class Item_Store_Get_All_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<Item_Pack> itemPackList { get; set; } = new List<Item_Pack>();
    }
}
