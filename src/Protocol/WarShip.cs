/*
 * Declares the protobuf-net messages for warships: an empty info request answered by a list of
 * Role_WarShip records, a request carrying generalListId and roleWarshipId, and a standalone
 * record pairing a warship id with its current life.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class WarShip_CurrentLife
    {
        [ProtoMember(1)] public int roleWarShipId { get; set; }
        [ProtoMember(2)] public int roleCurrentLife { get; set; }
    }

    [ProtoContract]
    public class WarShip_Info_Req
    {
    }

    [ProtoContract]
    public class WarShip_Info_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<Role_WarShip> roleWarShip { get; set; } = new List<Role_WarShip>();
    }

    [ProtoContract]
    public class Warship_Change_General_Req
    {
        [ProtoMember(1)] public int generalListId { get; set; }
        [ProtoMember(2)] public int roleWarshipId { get; set; }
    }

    [ProtoContract]
    public class Warship_Change_General_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
