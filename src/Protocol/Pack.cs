/*
 * Declares protobuf-net contracts for inventory packs built around Item_Pack slots: adding a pack,
 * arranging, moving from a temp pack, changing a general's army soul or equipment, listing a pack,
 * selling, using items and changing warship equipment. Change requests name an owner id plus a
 * fromItemPack and a toItemPack, and most responses return a list of Item_Pack.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    /// <summary>
    /// Names a packType and a targetSerialNumber rather than a full Item_Pack, unlike most requests
    /// here.
    /// </summary>
    [ProtoContract]
    public class Pack_Add_Pack_Req
    {
        [ProtoMember(1)] public int packType { get; set; }
        [ProtoMember(2)] public int targetSerialNumber { get; set; }
    }

    [ProtoContract]
    public class Pack_Add_Pack_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<Item_Pack> itemPackList { get; set; } = new List<Item_Pack>();
    }

    [ProtoContract]
    public class Pack_Arrange_Pack_Req
    {
        [ProtoMember(1)] public int packType { get; set; }
    }

    [ProtoContract]
    public class Pack_Arrange_Pack_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Called itemPack though it is a list; the other responses call the same kind of list
        /// itemPackList.
        /// </summary>
        [ProtoMember(2)] public List<Item_Pack> itemPack { get; set; } = new List<Item_Pack>();
    }

    [ProtoContract]
    public class Pack_From_Temp_To_Other_Req
    {
        [ProtoMember(1)] public Item_Pack itemPack { get; set; }
    }

    [ProtoContract]
    public class Pack_From_Temp_To_Other_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<Item_Pack> itemPackList { get; set; } = new List<Item_Pack>();
    }

    [ProtoContract]
    public class Pack_General_Change_ArmySoul_Req
    {
        [ProtoMember(1)] public int generalListId { get; set; }
        /// <summary>
        /// Both slots are sub-messages with no initializer, so either stays null if the sender
        /// leaves it out.
        /// </summary>
        [ProtoMember(2)] public Item_Pack fromItemPack { get; set; }
        [ProtoMember(3)] public Item_Pack toItemPack { get; set; }
    }

    [ProtoContract]
    public class Pack_General_Change_ArmySoul_Res
    {
        /// <summary>
        /// Typed ErrorCode while the equipment change response below uses int, and it returns no
        /// item list.
        /// </summary>
        [ProtoMember(1)] public ErrorCode errorCode { get; set; }
    }

    [ProtoContract]
    public class Pack_General_Change_Equipment_Req
    {
        [ProtoMember(1)] public int generalListId { get; set; }
        [ProtoMember(2)] public Item_Pack fromItemPack { get; set; }
        [ProtoMember(3)] public Item_Pack toItemPack { get; set; }
    }

    [ProtoContract]
    public class Pack_General_Change_Equipment_Res
    {
        /// <summary>
        /// Echoes generalListId so the reply names the general it applies to; the warship variant
        /// does the same with roleWarshipId.
        /// </summary>
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int generalListId { get; set; }
        [ProtoMember(3)] public List<Item_Pack> itemPackList { get; set; } = new List<Item_Pack>();
    }

    [ProtoContract]
    public class Pack_Get_All_Pack_Req
    {
        [ProtoMember(1)] public int packType { get; set; }
    }

    [ProtoContract]
    public class Pack_Get_All_Pack_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<Item_Pack> itemPackList { get; set; } = new List<Item_Pack>();
    }

    [ProtoContract]
    public class Pack_Sell_Item_Req
    {
        /// <summary>
        /// Sell sends a whole Item_Pack, and its response returns one Item_Pack rather than a list.
        /// </summary>
        [ProtoMember(1)] public Item_Pack itemPack { get; set; }
    }

    [ProtoContract]
    public class Pack_Sell_Item_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public Item_Pack itemPack { get; set; }
    }

    [ProtoContract]
    public class Pack_Use_Item_Req
    {
        /// <summary>
        /// Uses generalId, whereas the change requests name generals by generalListId.
        /// </summary>
        [ProtoMember(1)] public Item_Pack itemPack { get; set; }
        [ProtoMember(2)] public int generalId { get; set; }
    }

    [ProtoContract]
    public class Pack_Use_Item_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class Pack_Warship_Change_Equipment_Req
    {
        [ProtoMember(1)] public int roleWarshipId { get; set; }
        [ProtoMember(2)] public Item_Pack fromItemPack { get; set; }
        [ProtoMember(3)] public Item_Pack toItemPack { get; set; }
    }

    [ProtoContract]
    public class Pack_Warship_Change_Equipment_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int roleWarshipId { get; set; }
        [ProtoMember(3)] public List<Item_Pack> itemPackList { get; set; } = new List<Item_Pack>();
    }
}
