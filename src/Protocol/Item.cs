using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Item_Pack
    {
        [ProtoMember(1)] public int packType;
        [ProtoMember(2)] public int serialNumber;
        [ProtoMember(3)] public Player_Item playerItem;
    }

    [ProtoContract]
    public class Item_Store_Buy_Item_Req
    {
        [ProtoMember(1)] public int seaId;
        [ProtoMember(2)] public int itemId;
        [ProtoMember(3)] public int itemNum;
    }

    [ProtoContract]
    public class Item_Store_Buy_Item_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Item_Pack> ItemPackList = new List<Item_Pack>();
    }

    [ProtoContract]
    public class Item_Store_Get_All_Req
    {
        [ProtoMember(1)] public int seaId;
    }

    [ProtoContract]
    public class Item_Store_Get_All_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Item_Pack> itemPackList = new List<Item_Pack>();
    }
}
