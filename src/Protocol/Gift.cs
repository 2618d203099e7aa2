/*
 * Declares protobuf-net contracts for gifts: an empty new-gift signal, an empty query, a catalog
 * response listing gifts with time and progress values, and a receive request and response. The
 * receive request carries both a gift id and an activation code string.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Gift_Have_New_Res
    {
    }

    [ProtoContract]
    public class Gift_Is_Has_Req
    {
    }

    [ProtoContract]
    public class Gift_Is_Has_Res
    {
        [ProtoMember(1)] public List<Gift_Is_Has_Res.Gift_Catalog> giftCatalog { get; set; } = new List<Gift_Is_Has_Res.Gift_Catalog>();
        /// <summary>
        /// Each entry holds startTime and endTime as longs and currentValue and thresholdValue as
        /// ints; the contract only carries them and does no comparison itself.
        /// </summary>
        [ProtoContract]
        public class Gift_Catalog
        {
            [ProtoMember(1)] public int currentValue { get; set; }
            [ProtoMember(2)] public long endTime { get; set; }
            [ProtoMember(3)] public string giftExplain { get; set; }
            [ProtoMember(4)] public int giftId { get; set; }
            [ProtoMember(5)] public string giftName { get; set; }
            [ProtoMember(6)] public int giftReceiveNum { get; set; }
            [ProtoMember(7)] public int giftType { get; set; }
            [ProtoMember(8)] public long startTime { get; set; }
            [ProtoMember(9)] public int thresholdValue { get; set; }
        }
    }

    [ProtoContract]
    public class Gift_Receive_Req
    {
        [ProtoMember(1)] public string activationCode { get; set; }
        [ProtoMember(2)] public int giftId { get; set; }
    }

    [ProtoContract]
    public class Gift_Receive_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public string giftExplain { get; set; }
        [ProtoMember(3)] public int giftId { get; set; }
    }
}
