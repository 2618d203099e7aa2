/*
 * Defines a protobuf-net fleet contract: an id, two flags and a ship list that starts empty rather
 * than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Fleet
    {
        [ProtoMember(1)] public int FleetID { get; set; }
        [ProtoMember(2)] public bool isAttacker { get; set; }
        [ProtoMember(3)] public bool NPCFleet { get; set; }
        [ProtoMember(4)] public List<Ship> ship { get; set; } = new List<Ship>();
    }
}
