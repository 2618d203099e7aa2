using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Pack_Add_Pack_Req
    {
        [ProtoMember(1)] public int packType;
        [ProtoMember(2)] public int targetSerialNumber;
    }

    [ProtoContract]
    public class Pack_Add_Pack_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Item_Pack> itemPackList = new List<Item_Pack>();
    }

    [ProtoContract]
    public class Pack_Arrange_Pack_Req
    {
        [ProtoMember(1)] public int packType;
    }

    [ProtoContract]
    public class Pack_Arrange_Pack_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Item_Pack> itemPack = new List<Item_Pack>();
    }

    [ProtoContract]
    public class Pack_From_Temp_To_Other_Req
    {
        [ProtoMember(1)] public Item_Pack itemPack;
    }

    [ProtoContract]
    public class Pack_From_Temp_To_Other_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Item_Pack> itemPackList = new List<Item_Pack>();
    }

    [ProtoContract]
    public class Pack_General_Change_ArmySoul_Req
    {
        [ProtoMember(1)] public int generalListId;
        [ProtoMember(2)] public Item_Pack fromItemPack;
        [ProtoMember(3)] public Item_Pack toItemPack;
    }

    [ProtoContract]
    public class Pack_General_Change_ArmySoul_Res
    {
        [ProtoMember(1)] public ErrorCode errorCode;
    }

    [ProtoContract]
    public class Pack_General_Change_Equipment_Req
    {
        [ProtoMember(1)] public int generalListId;
        [ProtoMember(2)] public Item_Pack fromItemPack;
        [ProtoMember(3)] public Item_Pack toItemPack;
    }

    [ProtoContract]
    public class Pack_General_Change_Equipment_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int generalListId;
        [ProtoMember(3)] public List<Item_Pack> itemPackList = new List<Item_Pack>();
    }

    [ProtoContract]
    public class Pack_Get_All_Pack_Req
    {
        [ProtoMember(1)] public int packType;
    }

    [ProtoContract]
    public class Pack_Get_All_Pack_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Item_Pack> itemPackList = new List<Item_Pack>();
    }

    [ProtoContract]
    public class Pack_Sell_Item_Req
    {
        [ProtoMember(1)] public Item_Pack itemPack;
    }

    [ProtoContract]
    public class Pack_Sell_Item_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public Item_Pack itemPack;
    }

    [ProtoContract]
    public class Pack_Use_Item_Req
    {
        [ProtoMember(1)] public Item_Pack itemPack;
        [ProtoMember(2)] public int generalId;
    }

    [ProtoContract]
    public class Pack_Use_Item_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class Pack_Warship_Change_Equipment_Req
    {
        [ProtoMember(1)] public int roleWarshipId;
        [ProtoMember(2)] public Item_Pack fromItemPack;
        [ProtoMember(3)] public Item_Pack toItemPack;
    }

    [ProtoContract]
    public class Pack_Warship_Change_Equipment_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int roleWarshipId;
        [ProtoMember(3)] public List<Item_Pack> itemPackList = new List<Item_Pack>();
    }
}
