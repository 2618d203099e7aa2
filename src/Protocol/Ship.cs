/*
 * Declares protobuf-net contracts for battle ships and the ship blueprint engineer draw. Ship
 * holds ids, life and position for one ship, and Ship_Blueprint_Engineer holds an engineer's
 * cooldown and costs. Request/response pairs draw from one engineer, or fetch a sea's engineers
 * with player draw entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Ship
    {
        [ProtoMember(1)] public string Admiral_Avatar { get; set; }
        [ProtoMember(2)] public int General_ID { get; set; }
        /// <summary>
        /// Initial_Current_Life and MaxLife are separate fields; nothing here keeps the first at or
        /// below the second.
        /// </summary>
        [ProtoMember(3)] public int Initial_Current_Life { get; set; }
        [ProtoMember(4)] public bool isNpc { get; set; }
        /// <summary>
        /// LogicShipID and ShipID are two distinct ids, each with its own tag.
        /// </summary>
        [ProtoMember(5)] public int LogicShipID { get; set; }
        [ProtoMember(6)] public int MaxLife { get; set; }
        [ProtoMember(7)] public int Position { get; set; }
        [ProtoMember(8)] public int ShipID { get; set; }
        [ProtoMember(9)] public string shipName { get; set; }
        [ProtoMember(10)] public int WarShip_TypeId { get; set; }
    }

    [ProtoContract]
    public class Ship_Blueprint_Engineer
    {
        [ProtoMember(1)] public int cdTime { get; set; }
        [ProtoMember(2)] public int consumeHonour { get; set; }
        [ProtoMember(3)] public int consumeIngot { get; set; }
        [ProtoMember(4)] public bool hasFreeDraw { get; set; }
        [ProtoMember(5)] public int shipBlueprintEngineerId { get; set; }
    }

    [ProtoContract]
    public class Ship_Blueprint_Engineer_Draw_Req
    {
        [ProtoMember(1)] public int shipBlueprintEngineerId { get; set; }
    }

    [ProtoContract]
    public class Ship_Blueprint_Engineer_Draw_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int itemId { get; set; }
        /// <summary>
        /// Returns an engineer record alongside the drawn itemId, in the same shape as the entries
        /// the cooldown query lists.
        /// </summary>
        [ProtoMember(3)] public Ship_Blueprint_Engineer shipBlueprintEngineer { get; set; }
    }

    [ProtoContract]
    public class Ship_Blueprint_Engineer_Get_Cd_Time_Req
    {
        /// <summary>
        /// Queried by seaId, while the draw request names a single engineer by
        /// shipBlueprintEngineerId.
        /// </summary>
        [ProtoMember(1)] public int seaId { get; set; }
    }

    [ProtoContract]
    public class Ship_Blueprint_Engineer_Get_Cd_Time_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<Player_Draw_Info> playerDrawInfoList { get; set; } = new List<Player_Draw_Info>();
        [ProtoMember(3)] public List<Ship_Blueprint_Engineer> shipBlueprintEngineerList { get; set; } = new List<Ship_Blueprint_Engineer>();
        [ProtoContract]
        public class Player_Draw_Info
        {
            [ProtoMember(1)] public string admiralName { get; set; }
            [ProtoMember(2)] public int itemId { get; set; }
        }
    }
}
