/*
 * The empty initial request is answered with giveBeerAvailable. C2GS_DrinkBeer_Req sends beerCount
 * and guestId, and its reply class has no fields.
 */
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
        [ProtoMember(1)] public int beerCount { get; set; }
        [ProtoMember(2)] public int guestId { get; set; }
    }

    [ProtoContract]
    public class GS2C_DrinkBeer_Initial_Res
    {
        [ProtoMember(1)] public int giveBeerAvailable { get; set; }
    }

    [ProtoContract]
    public class GS2C_DrinkBeer_Res
    {
    }
}
