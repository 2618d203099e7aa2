using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Equipment_Batch_Reinforce_Info_Req
    {
        [ProtoMember(1)] public int packType;
        [ProtoMember(2)] public int roleWarShipId;
        [ProtoMember(3)] public int serialNumber;
    }

    [ProtoContract]
    public class Equipment_Batch_Reinforce_Info_Res
    {
        [ProtoMember(1)] public int costMoney;
        [ProtoMember(2)] public int errorCode;
    }

    [ProtoContract]
    public class Equipment_Batch_Reinforce_Req
    {
        [ProtoMember(1)] public int packType;
        [ProtoMember(2)] public int roleWarShipId;
        [ProtoMember(3)] public int serialNumber;
    }

    [ProtoContract]
    public class Equipment_Batch_Reinforce_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int roleWarShipId;
    }

    [ProtoContract]
    public class Equipment_Get_Cooling_Req
    {
    }

    [ProtoContract]
    public class Equipment_Get_Cooling_Res
    {
        [ProtoMember(1)] public long coolingEndTime;
        [ProtoMember(2)] public int errorCode;
        [ProtoMember(3)] public bool isBang;
    }

    [ProtoContract]
    public class Equipment_Reinforce_Req
    {
        [ProtoMember(1)] public int packType;
        [ProtoMember(2)] public int roleWarShipId;
        [ProtoMember(3)] public int serialNumber;
    }

    [ProtoContract]
    public class Equipment_Reinforce_Res
    {
        [ProtoMember(1)] public long coolingEndTime;
        [ProtoMember(2)] public int errorCode;
        [ProtoMember(3)] public bool isBang;
        [ProtoMember(4)] public int roleWarShipId;
    }
}
