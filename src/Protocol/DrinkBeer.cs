using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_DrinkBeer_Initial_Req
    {
    }

    [ProtoContract]
    public class C2GS_DrinkBeer_Req
    {
        [ProtoMember(1)] public int beerCount;
        [ProtoMember(2)] public int guestId;
    }

    [ProtoContract]
    public class GS2C_DrinkBeer_Initial_Res
    {
        [ProtoMember(1)] public int giveBeerAvailable;
    }

    [ProtoContract]
    public class GS2C_DrinkBeer_Res
    {
    }
}
