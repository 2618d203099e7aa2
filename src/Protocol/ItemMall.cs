/*
 * Declares protobuf-net contracts for the item mall: a buy request by id and count, a goods
 * listing request with no fields, and responses returning an error code and, for the listing, the
 * goods on sale.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_ItemMall_Buy_Req
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public int num { get; set; }
    }

    [ProtoContract]
    public class C2GS_ItemMall_Get_Goods_Req
    {
    }

    [ProtoContract]
    public class GS2C_ItemMall_Buy_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_ItemMall_Get_Goods_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<GS2C_ItemMall_Get_Goods_Res.BuyGoodsInfo> goods { get; set; } = new List<GS2C_ItemMall_Get_Goods_Res.BuyGoodsInfo>();
        [ProtoContract]
        public class BuyGoodsInfo
        {
            /// <summary>The item's logic id.</summary>
            [ProtoMember(1)] public int itemId { get; set; }
            /// <summary>The price in ingots.</summary>
            [ProtoMember(2)] public int price { get; set; }
            /// <summary>
            /// A float while price is an int, so it travels as a fixed 4-byte value rather than a
            /// varint.
            /// </summary>
            [ProtoMember(3)] public float originalPrice { get; set; }
        }
    }
}
