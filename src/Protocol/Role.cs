/*
 * Declares protobuf-net data contracts for a role's formations, commanders and warships, which the
 * Send messages embed in lists. A Role_Formation places warships through Role_Formation_Location
 * entries that hold roleWarShipId. A Role_WarShip names its commander through generalListId, the
 * same field Role_General carries, so these ids are what join the three types. Commander and
 * warship slots reuse Item_Pack for their equipment, doctrine and army soul lists.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Role_Formation
    {
        [ProtoMember(1)] public int aiTacticsId { get; set; }
        [ProtoMember(2)] public int formationDegree { get; set; }
        [ProtoMember(3)] public List<Role_Formation_Location> formationLocationList { get; set; } = new List<Role_Formation_Location>();
        [ProtoMember(4)] public int formationTypeId { get; set; }
        [ProtoMember(5)] public int roleFormationId { get; set; }
        /// <summary>
        /// A flag on each formation; nothing in this type limits how many formations in a list have
        /// it set.
        /// </summary>
        [ProtoMember(6)] public bool roleUsedFormaition { get; set; }
    }

    [ProtoContract]
    public class Role_Formation_Location
    {
        [ProtoMember(1)] public int roleFormationLocationId { get; set; }
        /// <summary>
        /// Refers to a Role_WarShip by its roleWarShipId instead of embedding the ship.
        /// </summary>
        [ProtoMember(2)] public int roleWarShipId { get; set; }
    }

    [ProtoContract]
    public class Role_General
    {
        [ProtoMember(1)] public int generalListId { get; set; }
        /// <summary>The commander's equipment slots (pack type GENERAL_EQUIPMENT, serial = LocationID).</summary>
        [ProtoMember(2)] public List<Item_Pack> roleGeneralEquipmentList { get; set; } = new List<Item_Pack>();
        /// <summary>The commander's army soul slots (pack type JUNHUN_EQUIPMENT, serial = LocationID).</summary>
        [ProtoMember(3)] public List<Item_Pack> roleGeneralArmySoulList { get; set; } = new List<Item_Pack>();
        /// <summary>The commander's logic id.</summary>
        [ProtoMember(4)] public int generalId { get; set; }
        /// <summary>
        /// Starts as an empty string, so the name and avatar are non-null even when their fields
        /// are absent from a decoded message.
        /// </summary>
        [ProtoMember(5)] public string generalName { get; set; } = string.Empty;
        [ProtoMember(6)] public string generalAvatar { get; set; } = string.Empty;
        [ProtoMember(7)] public int generalDegree { get; set; }
        [ProtoMember(8)] public int generalExp { get; set; }
        [ProtoMember(9)] public int generalMaxExp { get; set; }
        [ProtoMember(10)] public bool isAdmiral { get; set; }
        [ProtoMember(11)] public int generalChivalrous { get; set; }
        [ProtoMember(12)] public int generalCommand { get; set; }
        [ProtoMember(13)] public int generalIntelligence { get; set; }
        [ProtoMember(14)] public int armySoulPoint { get; set; }
    }

    [ProtoContract]
    public class Role_WarShip
    {
        /// <summary>
        /// Links this warship to the Role_General that has the same generalListId.
        /// </summary>
        [ProtoMember(1)] public int generalListId { get; set; }
        [ProtoMember(2)] public int roleCurrentLife { get; set; }
        /// <summary>
        /// Qualified with Role_WarShip because the type is declared inside it; this property and
        /// roleWarShipProperty stay null when absent from a decoded message.
        /// </summary>
        [ProtoMember(3)] public Role_WarShip.Role_WarShip_Base roleWarShipBase { get; set; }
        /// <summary>
        /// Doctrine and equipment slots reuse Item_Pack, as the commander's lists do.
        /// </summary>
        [ProtoMember(4)] public List<Item_Pack> roleWarShipDoctrineList { get; set; } = new List<Item_Pack>();
        [ProtoMember(5)] public List<Item_Pack> roleWarShipEquipmentList { get; set; } = new List<Item_Pack>();
        [ProtoMember(6)] public int roleWarShipId { get; set; }
        [ProtoMember(7)] public Role_WarShip.Role_WarShip_Property roleWarShipProperty { get; set; }
        [ProtoContract]
        public class Role_WarShip_Base
        {
            [ProtoMember(1)] public int warShipId { get; set; }
            [ProtoMember(2)] public string warShipName { get; set; }
            [ProtoMember(3)] public int warShipTypeId { get; set; }
            [ProtoMember(4)] public int warShipTon { get; set; }
        }

        [ProtoContract]
        public class Role_WarShip_Property
        {
            [ProtoMember(1)] public int maxLife { get; set; }
            [ProtoMember(2)] public int warShipDefense { get; set; }
            /// <summary>
            /// Attack values come as min/max pairs for each target kind, and each value in a pair
            /// is a separate field with its own tag.
            /// </summary>
            [ProtoMember(3)] public int minSeaAttack { get; set; }
            [ProtoMember(4)] public int maxSeaAttack { get; set; }
            [ProtoMember(5)] public int minSubmarineAttack { get; set; }
            [ProtoMember(6)] public int maxSubmarineAttack { get; set; }
            [ProtoMember(7)] public int skillAddition { get; set; }
            [ProtoMember(8)] public int hitRate { get; set; }
            [ProtoMember(9)] public int critRate { get; set; }
            [ProtoMember(10)] public int dodgeRate { get; set; }
            [ProtoMember(11)] public int range { get; set; }
            [ProtoMember(12)] public int fillSpeed { get; set; }
        }
    }
}
