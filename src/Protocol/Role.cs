using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Role_Formation
    {
        [ProtoMember(1)] public int aiTacticsId;
        [ProtoMember(2)] public int formationDegree;
        [ProtoMember(3)] public List<Role_Formation_Location> formationLocationList = new List<Role_Formation_Location>();
        [ProtoMember(4)] public int formationTypeId;
        [ProtoMember(5)] public int roleFormationId;
        [ProtoMember(6)] public bool roleUsedFormaition;
    }

    [ProtoContract]
    public class Role_Formation_Location
    {
        [ProtoMember(1)] public int roleFormationLocationId;
        [ProtoMember(2)] public int roleWarShipId;
    }

    [ProtoContract]
    public class Role_General
    {
        [ProtoMember(1)] public int generalListId;
    }

    [ProtoContract]
    public class Role_WarShip
    {
        [ProtoMember(1)] public int generalListId;
        [ProtoMember(2)] public int roleCurrentLife;
        [ProtoMember(3)] public Role_WarShip.Role_WarShip_Base roleWarShipBase;
        [ProtoMember(4)] public List<Item_Pack> roleWarShipDoctrineList = new List<Item_Pack>();
        [ProtoMember(5)] public List<Item_Pack> roleWarShipEquipmentList = new List<Item_Pack>();
        [ProtoMember(6)] public int roleWarShipId;
        [ProtoMember(7)] public Role_WarShip.Role_WarShip_Property roleWarShipProperty;

        [ProtoContract]
        public class Role_WarShip_Base
        {
            [ProtoMember(1)] public int warShipId;
            [ProtoMember(2)] public string warShipName;
            [ProtoMember(3)] public int warShipTypeId;
            [ProtoMember(4)] public int warShipTon;
        }

        [ProtoContract]
        public class Role_WarShip_Property
        {
            [ProtoMember(1)] public int maxLife;
            [ProtoMember(2)] public int warShipDefense;
            [ProtoMember(3)] public int minSeaAttack;
            [ProtoMember(4)] public int maxSeaAttack;
            [ProtoMember(5)] public int minSubmarineAttack;
            [ProtoMember(6)] public int maxSubmarineAttack;
            [ProtoMember(7)] public int skillAddition;
            [ProtoMember(8)] public int hitRate;
            [ProtoMember(9)] public int critRate;
            [ProtoMember(10)] public int dodgeRate;
            [ProtoMember(11)] public int range;
            [ProtoMember(12)] public int fillSpeed;
        }
    }
}
