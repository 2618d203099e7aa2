/*
 * Declares the protobuf-net request and response contracts for pay orders and goods lists. Most
 * requests carry only an orderId string. Several responses return an orderId with an errorCode,
 * and the three status responses add an int payStatus. The goods response holds a list of a nested
 * per-good contract. Pay_Confirm_Order_Req adds a role id and a virtual amount to the order id and
 * status. Tag numbers are fixed per class, so renumbering one breaks decoding by any peer that
 * uses the old numbers.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Pay_Add_Order_Req
    {
        [ProtoMember(1)] public int channel { get; set; }
        [ProtoMember(2)] public int goodId { get; set; }
        [ProtoMember(3)] public int goodNumber { get; set; }
        /// <summary>
        /// A null string is not written, and on the receiving side the property stays null rather
        /// than becoming empty.
        /// </summary>
        [ProtoMember(4)] public string publishChannel { get; set; }
        [ProtoMember(5)] public string remark { get; set; }
    }

    [ProtoContract]
    public class C2GS_Pay_Confirm_Notify_Req
    {
        [ProtoMember(1)] public string orderId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Pay_Get_Gfan_Status_Req
    {
        [ProtoMember(1)] public string orderId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Pay_Get_Goods_Req
    {
        [ProtoMember(1)] public int payPoint { get; set; }
    }

    [ProtoContract]
    public class C2GS_Pay_Get_Order_Req
    {
        [ProtoMember(1)] public string orderId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Pay_Get_Status_Req
    {
        [ProtoMember(1)] public string orderId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Pay_Notify_Status_Req
    {
        [ProtoMember(1)] public string orderId { get; set; }
    }

    [ProtoContract]
    public class GS2C_Pay_Add_Order_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public string orderId { get; set; }
    }

    [ProtoContract]
    public class GS2C_Pay_Confirm_Notify_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public string orderId { get; set; }
    }

    [ProtoContract]
    public class GS2C_Pay_Get_Gfan_Status_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public string orderId { get; set; }
        [ProtoMember(3)] public int payStatus { get; set; }
    }

    [ProtoContract]
    public class GS2C_Pay_Get_Goods_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Because of the initializer, an empty or absent list decodes to an empty list, not null:
        /// protobuf-net adds decoded items to the existing instance.
        /// </summary>
        [ProtoMember(2)] public List<GS2C_Pay_Get_Goods_Res.PayGoodInfo> goods { get; set; } = new List<GS2C_Pay_Get_Goods_Res.PayGoodInfo>();
        /// <summary>
        /// Nested only for C# scoping. Its tags 1 to 4 belong to this contract and do not clash
        /// with the outer message's tags.
        /// </summary>
        [ProtoContract]
        public class PayGoodInfo
        {
            [ProtoMember(1)] public int goodId { get; set; }
            /// <summary>The price, in the unit CommodityData.currency names.</summary>
            [ProtoMember(2)] public int price { get; set; }
            /// <summary>
            /// A float is written as a fixed 32-bit value while price is a varint int, so the two
            /// differ both in encoding and in exactness.
            /// </summary>
            [ProtoMember(3)] public float originalPrice { get; set; }
            /// <summary>The ingots the recharge gives.</summary>
            [ProtoMember(4)] public int ingot { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_Pay_Get_Order_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_Pay_Get_Status_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public string orderId { get; set; }
        [ProtoMember(3)] public int payStatus { get; set; }
    }

    /// <summary>
    /// Has no members, so it encodes as an empty payload, and decoding skips any fields that
    /// arrive.
    /// </summary>
    [ProtoContract]
    public class GS2C_Pay_Notify_Status_Res
    {
    }

    [ProtoContract]
    public class GS2C_Pay_Send_Status_Notify_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public string orderId { get; set; }
        [ProtoMember(3)] public int payStatus { get; set; }
    }

    [ProtoContract]
    public class Pay_Comfirm_Order_Res
    {
    }

    [ProtoContract]
    public class Pay_Confirm_Order_Req
    {
        [ProtoMember(1)] public string orderId { get; set; }
        [ProtoMember(2)] public int payStatus { get; set; }
        [ProtoMember(3)] public int roleId { get; set; }
        [ProtoMember(4)] public int virtualAmount { get; set; }
    }
}
