using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Sell_Role_Warship_Req
    {
        [ProtoMember(1)] public int roleWarshipId;
    }

    [ProtoContract]
    public class Sell_Role_Warship_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int roleWarshipId;
    }
}
