/*
 * Declares the protobuf-net pair for selling a role warship by id; the response returns that id
 * with an error code.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Sell_Role_Warship_Req
    {
        [ProtoMember(1)] public int roleWarshipId { get; set; }
    }

    [ProtoContract]
    public class Sell_Role_Warship_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int roleWarshipId { get; set; }
    }
}
