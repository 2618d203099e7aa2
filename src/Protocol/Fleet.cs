using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Fleet
    {
        [ProtoMember(1)] public int FleetID;
        [ProtoMember(2)] public bool isAttacker;
        [ProtoMember(3)] public bool NPCFleet;
        [ProtoMember(4)] public List<Ship> ship = new List<Ship>();
    }
}
