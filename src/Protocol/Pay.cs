using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Pay_Add_Order_Req
    {
        [ProtoMember(1)] public int channel;
        [ProtoMember(2)] public int goodId;
        [ProtoMember(3)] public int goodNumber;
        [ProtoMember(4)] public string publishChannel;
        [ProtoMember(5)] public string remark;
    }

    [ProtoContract]
    public class C2GS_Pay_Confirm_Notify_Req
    {
        [ProtoMember(1)] public string orderId;
    }

    [ProtoContract]
    public class C2GS_Pay_Get_Gfan_Status_Req
    {
        [ProtoMember(1)] public string orderId;
    }

    [ProtoContract]
    public class C2GS_Pay_Get_Goods_Req
    {
        [ProtoMember(1)] public int payPoint;
    }

    [ProtoContract]
    public class C2GS_Pay_Get_Order_Req
    {
        [ProtoMember(1)] public string orderId;
    }

    [ProtoContract]
    public class C2GS_Pay_Get_Status_Req
    {
        [ProtoMember(1)] public string orderId;
    }

    [ProtoContract]
    public class C2GS_Pay_Notify_Status_Req
    {
        [ProtoMember(1)] public string orderId;
    }

    [ProtoContract]
    public class GS2C_Pay_Add_Order_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public string orderId;
    }

    [ProtoContract]
    public class GS2C_Pay_Confirm_Notify_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public string orderId;
    }

    [ProtoContract]
    public class GS2C_Pay_Get_Gfan_Status_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public string orderId;
        [ProtoMember(3)] public int payStatus;
    }

    [ProtoContract]
    public class GS2C_Pay_Get_Goods_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<GS2C_Pay_Get_Goods_Res.PayGoodInfo> goods = new List<GS2C_Pay_Get_Goods_Res.PayGoodInfo>();

        [ProtoContract]
        public class PayGoodInfo
        {
        }
    }

    [ProtoContract]
    public class GS2C_Pay_Get_Order_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_Pay_Get_Status_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public string orderId;
        [ProtoMember(3)] public int payStatus;
    }

    [ProtoContract]
    public class GS2C_Pay_Notify_Status_Res
    {
    }

    [ProtoContract]
    public class GS2C_Pay_Send_Status_Notify_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public string orderId;
        [ProtoMember(3)] public int payStatus;
    }

    [ProtoContract]
    public class Pay_Comfirm_Order_Res
    {
    }

    [ProtoContract]
    public class Pay_Confirm_Order_Req
    {
        [ProtoMember(1)] public string orderId;
        [ProtoMember(2)] public int payStatus;
        [ProtoMember(3)] public int roleId;
        [ProtoMember(4)] public int virtualAmount;
    }
}
