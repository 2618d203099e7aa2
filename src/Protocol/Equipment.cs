/*
 * Contracts for equipment reinforcement: single and batch reinforce, a batch cost query and a
 * cooling query. The three reinforce-style requests share one layout of packType, roleWarShipId
 * and serialNumber at tags 1 to 3. Equipment_Get_Cooling_Res matches the first three tags of
 * Equipment_Reinforce_Res, which adds roleWarShipId at tag 4.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    /// <summary>
    /// Same tags and types as Equipment_Batch_Reinforce_Req and Equipment_Reinforce_Req, so one
    /// payload decodes as any of the three.
    /// </summary>
    [ProtoContract]
    public class Equipment_Batch_Reinforce_Info_Req
    {
        [ProtoMember(1)] public int packType { get; set; }
        [ProtoMember(2)] public int roleWarShipId { get; set; }
        [ProtoMember(3)] public int serialNumber { get; set; }
    }

    [ProtoContract]
    public class Equipment_Batch_Reinforce_Info_Res
    {
        [ProtoMember(1)] public int costMoney { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class Equipment_Batch_Reinforce_Req
    {
        [ProtoMember(1)] public int packType { get; set; }
        [ProtoMember(2)] public int roleWarShipId { get; set; }
        [ProtoMember(3)] public int serialNumber { get; set; }
    }

    [ProtoContract]
    public class Equipment_Batch_Reinforce_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int roleWarShipId { get; set; }
    }

    [ProtoContract]
    public class Equipment_Get_Cooling_Req
    {
    }

    [ProtoContract]
    public class Equipment_Get_Cooling_Res
    {
        /// <summary>
        /// A long, so it can carry values beyond the int range; the contract fixes no unit for it.
        /// </summary>
        [ProtoMember(1)] public long coolingEndTime { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public bool isBang { get; set; }
    }

    [ProtoContract]
    public class Equipment_Reinforce_Req
    {
        [ProtoMember(1)] public int packType { get; set; }
        [ProtoMember(2)] public int roleWarShipId { get; set; }
        [ProtoMember(3)] public int serialNumber { get; set; }
    }

    [ProtoContract]
    public class Equipment_Reinforce_Res
    {
        [ProtoMember(1)] public long coolingEndTime { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public bool isBang { get; set; }
        [ProtoMember(4)] public int roleWarShipId { get; set; }
    }
}
