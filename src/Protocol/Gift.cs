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
        [ProtoMember(1)] public List<Gift_Is_Has_Res.Gift_Catalog> giftCatalog = new List<Gift_Is_Has_Res.Gift_Catalog>();

        [ProtoContract]
        public class Gift_Catalog
        {
            [ProtoMember(1)] public int currentValue;
            [ProtoMember(2)] public long endTime;
            [ProtoMember(3)] public string giftExplain;
            [ProtoMember(4)] public int giftId;
            [ProtoMember(5)] public string giftName;
            [ProtoMember(6)] public int giftReceiveNum;
            [ProtoMember(7)] public int giftType;
            [ProtoMember(8)] public long startTime;
            [ProtoMember(9)] public int thresholdValue;
        }
    }

    [ProtoContract]
    public class Gift_Receive_Req
    {
        [ProtoMember(1)] public string activationCode;
        [ProtoMember(2)] public int giftId;
    }

    [ProtoContract]
    public class Gift_Receive_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public string giftExplain;
        [ProtoMember(3)] public int giftId;
    }
}
