using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Copy_Fall_Req
    {
        [ProtoMember(1)] public int copyId;
        [ProtoMember(2)] public int roleId;
    }

    [ProtoContract]
    public class C2GS_Copy_List_Req
    {
        [ProtoMember(1)] public int roleID;
        [ProtoMember(2)] public int seaID;
    }

    [ProtoContract]
    public class Copy_Res
    {
        [ProtoMember(1)] public int copyID;
        [ProtoMember(2)] public int copyIngotConsume;
        [ProtoMember(3)] public int copyMoneyConsume;
        [ProtoMember(4)] public int copyOilConsume;
        [ProtoMember(5)] public int copyScore;
        [ProtoMember(6)] public bool isEnter;
        [ProtoMember(7)] public bool isRaids;
    }

    [ProtoContract]
    public class GS2C_Copy_Fall_Res
    {
        [ProtoMember(1)] public GS2C_Copy_Fall_Res.CopyFall copyFall;
        [ProtoMember(2)] public int copyScore;
        [ProtoMember(3)] public int errorCode;

        [ProtoContract]
        public class CopyFall
        {
            [ProtoMember(1)] public int contribution;
            [ProtoMember(2)] public int money;
            [ProtoMember(3)] public int technology;
        }
    }

    [ProtoContract]
    public class GS2C_Copy_List_Res
    {
        [ProtoMember(1)] public List<Copy_Res> copyRes = new List<Copy_Res>();
        [ProtoMember(2)] public int errorCode;
        [ProtoMember(3)] public int seaID;
    }
}
