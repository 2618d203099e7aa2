/*
 * Declares protobuf-net contracts for player data: beginner steps, feedback, dock listings, and
 * the item and role records. Player_Item and Player_Role are containers whose fields are nested
 * sub-messages. Each sub-message is an independent contract with its own tag numbers, so a sender
 * may fill only some of them and the receiver sees null for the rest. Player_Dock_Res lists dock
 * entries, each holding two bool lists and a ship list. Player_Short_Info_Res combines role fields
 * with a formation and a warship list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Player_Beginner_Finish_Req
    {
        [ProtoMember(1)] public string beginnerId { get; set; }
        /// <summary>
        /// Like the other int fields here, a status of 0 is not written by protobuf-net and decodes
        /// to the same 0 as an absent field.
        /// </summary>
        [ProtoMember(2)] public int beginnerStatus { get; set; }
    }

    [ProtoContract]
    public class C2GS_Player_Beginners_Req
    {
    }

    [ProtoContract]
    public class C2GS_Player_Dock_Info_Req
    {
    }

    [ProtoContract]
    public class C2GS_Player_Feed_Back_Req
    {
        [ProtoMember(1)] public string feddBack { get; set; }
    }

    [ProtoContract]
    public class GS2C_Player_Beginner_Finish_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public bool isBeginnerFinsh { get; set; }
    }

    [ProtoContract]
    public class GS2C_Player_Beginners_Res
    {
        /// <summary>
        /// Not marked IsPacked, so protobuf-net writes each int under its own tag 1. The list keeps
        /// the order in which the values were sent and has no key per entry.
        /// </summary>
        [ProtoMember(1)] public List<int> beginnerStatus { get; set; } = new List<int>();
        [ProtoMember(2)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_Player_Dock_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_Player_Feed_Back_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class Player_Dock_Chest_Get_Req
    {
    }

    [ProtoContract]
    public class Player_Dock_Chest_Get_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class Player_Dock_Chest_Num_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class Player_Dock_Req
    {
    }

    [ProtoContract]
    public class Player_Dock_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public long pkCD { get; set; }
        /// <summary>
        /// The initializer keeps players non-null after decoding, even when no entries arrive.
        /// </summary>
        [ProtoMember(3)] public List<Player_Dock_Info> players { get; set; } = new List<Player_Dock_Info>();
        [ProtoContract]
        public class Player_Dock_Info
        {
            [ProtoMember(1)] public int admiralDegree { get; set; }
            [ProtoMember(2)] public string admiralName { get; set; }
            [ProtoMember(3)] public int campId { get; set; }
            /// <summary>
            /// isFirst and isTopTen are bool lists with no index keys. Each element is its own tag
            /// 4 or tag 5 entry, and false elements are still written as list items, so positions
            /// are kept.
            /// </summary>
            [ProtoMember(4)] public List<bool> isFirst { get; set; } = new List<bool>();
            [ProtoMember(5)] public List<bool> isTopTen { get; set; } = new List<bool>();
            [ProtoMember(6)] public int roleRank { get; set; }
            [ProtoMember(7)] public int vipDegree { get; set; }
            [ProtoMember(8)] public int roleId { get; set; }
            /// <summary>
            /// Ship's type must be serializable by protobuf-net for this list to encode.
            /// </summary>
            [ProtoMember(9)] public List<Ship> ships { get; set; } = new List<Ship>();
        }
    }

    [ProtoContract]
    public class Player_Item
    {
        /// <summary>
        /// The id is a long varint. The four sub-records that follow are separate optional
        /// messages, and any left null is not written.
        /// </summary>
        [ProtoMember(1)] public long Player_Item_ID { get; set; }
        /// <summary>
        /// Declared at tag 2 although Player_Item_Base comes first among the nested classes. Only
        /// tag numbers decide the wire layout, not declaration order.
        /// </summary>
        [ProtoMember(2)] public Player_Item.Player_Item_ArmySoul playerItemArmySoul { get; set; }
        [ProtoMember(3)] public Player_Item.Player_Item_Base playerItemBase { get; set; }
        [ProtoMember(4)] public Player_Item.Player_Item_Doctrine playerItemDoctrine { get; set; }
        [ProtoMember(5)] public Player_Item.Player_Item_Property playerItemProperty { get; set; }
        [ProtoContract]
        public class Player_Item_Base
        {
            [ProtoMember(1)] public int amount { get; set; }
            [ProtoMember(2)] public int itemId { get; set; }
            [ProtoMember(3)] public int strengthenLevel { get; set; }
        }

        [ProtoContract]
        public class Player_Item_ArmySoul
        {
            [ProtoMember(1)] public int armySoulDegree { get; set; }
            [ProtoMember(2)] public int armySoulExp { get; set; }
            [ProtoMember(3)] public int armySoulExpTotal { get; set; }
            /// <summary>
            /// armySoulExp, armySoulExpTotal and nextLevelExp travel as three separate values. No
            /// relation between them is computed here, so a receiver sees exactly what was sent.
            /// </summary>
            [ProtoMember(4)] public int nextLevelExp { get; set; }
        }

        [ProtoContract]
        public class Player_Item_Doctrine
        {
            [ProtoMember(1)] public int upgradeItemId { get; set; }
            [ProtoMember(2)] public int doctrineSuccinctNum { get; set; }
            /// <summary>
            /// Three slot/value pairs are flattened into tags 3 to 8 instead of a list: slot 1 uses
            /// tags 3 and 4, slot 2 uses 5 and 6, and slot 3 uses 7 and 8. A fourth pair would need
            /// new tags from 9 upward.
            /// </summary>
            [ProtoMember(3)] public int attibuteSlot1 { get; set; }
            [ProtoMember(4)] public int slotValue1 { get; set; }
            [ProtoMember(5)] public int attibuteSlot2 { get; set; }
            [ProtoMember(6)] public int slotValue2 { get; set; }
            [ProtoMember(7)] public int attibuteSlot3 { get; set; }
            [ProtoMember(8)] public int slotValue3 { get; set; }
        }

        [ProtoContract]
        public class Player_Item_Property
        {
            /// <summary>
            /// Eighteen stat fields sit on tags 1 to 18. Each stat that is zero is omitted, so an
            /// item with mostly zero stats encodes only its nonzero ones.
            /// </summary>
            [ProtoMember(1)] public int generalChivalrous { get; set; }
            [ProtoMember(2)] public int generalCommand { get; set; }
            [ProtoMember(3)] public int generalIntelligence { get; set; }
            [ProtoMember(4)] public int minSeaAttack { get; set; }
            [ProtoMember(5)] public int maxSeaAttack { get; set; }
            [ProtoMember(6)] public int minSubmarineAttack { get; set; }
            [ProtoMember(7)] public int maxSubmarineAttack { get; set; }
            [ProtoMember(8)] public int skillAddition { get; set; }
            [ProtoMember(9)] public int maxLife { get; set; }
            [ProtoMember(10)] public int warShipDefense { get; set; }
            [ProtoMember(11)] public int hitRate { get; set; }
            [ProtoMember(12)] public int critRate { get; set; }
            [ProtoMember(13)] public int dodgeRate { get; set; }
            [ProtoMember(14)] public int range { get; set; }
            [ProtoMember(15)] public int powerTimeUp { get; set; }
            [ProtoMember(16)] public int powerAttackUp { get; set; }
            [ProtoMember(17)] public int powerAttackedUp { get; set; }
            [ProtoMember(18)] public int additionalExp { get; set; }
        }
    }

    [ProtoContract]
    public class Player_Role
    {
        /// <summary>
        /// modifyTon, portId and roleId sit directly on Player_Role at tags 1, 7 and 8, around the
        /// five sub-messages at tags 2 to 6.
        /// </summary>
        [ProtoMember(1)] public int modifyTon { get; set; }
        [ProtoMember(2)] public Player_Role.Player_Role_Base playerRoleBase { get; set; }
        [ProtoMember(3)] public Player_Role.Player_Role_Degree playerRoleDegree { get; set; }
        [ProtoMember(4)] public Player_Role.Player_Role_Rank playerRoleRank { get; set; }
        [ProtoMember(5)] public Player_Role.Player_Role_Vip playerRoleVip { get; set; }
        [ProtoMember(6)] public Player_Role.Player_Role_Wealth playerRoleWealth { get; set; }
        [ProtoMember(7)] public int portId { get; set; }
        [ProtoMember(8)] public int roleId { get; set; }
        /// <summary>
        /// Each Player_Role_* class is a standalone contract nested only for scoping. A null one is
        /// left out of the encoding and reads back as null.
        /// </summary>
        [ProtoContract]
        public class Player_Role_Base
        {
            [ProtoMember(1)] public string admiralName { get; set; }
            [ProtoMember(2)] public string admiralAvatar { get; set; }
            [ProtoMember(3)] public string roleFleetName { get; set; }
            [ProtoMember(4)] public int admiralGender { get; set; }
            [ProtoMember(5)] public int campId { get; set; }
            [ProtoMember(6)] public int countryId { get; set; }
        }

        [ProtoContract]
        public class Player_Role_Degree
        {
            [ProtoMember(1)] public int generalDegree { get; set; }
            [ProtoMember(2)] public int generalExp { get; set; }
            [ProtoMember(3)] public int nextLevelExp { get; set; }
        }

        [ProtoContract]
        public class Player_Role_Rank
        {
            [ProtoMember(1)] public int roleRank { get; set; }
            [ProtoMember(2)] public int roleFeat { get; set; }
            [ProtoMember(3)] public int nextLevelFeat { get; set; }
            /// <summary>
            /// Both skill lists decode to empty, not null, when absent, because of their
            /// initializers.
            /// </summary>
            [ProtoMember(4)] public List<int> skills { get; set; } = new List<int>();
            [ProtoMember(5)] public List<int> nextSkills { get; set; } = new List<int>();
        }

        [ProtoContract]
        public class Player_Role_Vip
        {
            [ProtoMember(1)] public int vipDegree { get; set; }
            [ProtoMember(2)] public int rechargeIngot { get; set; }
            [ProtoMember(3)] public int nextLevelRequireIngot { get; set; }
        }

        [ProtoContract]
        public class Player_Role_Wealth
        {
            [ProtoMember(1)] public int roleMoney { get; set; }
            [ProtoMember(2)] public int roleIngot { get; set; }
            [ProtoMember(3)] public int roleOil { get; set; }
            [ProtoMember(4)] public int roleMostOil { get; set; }
            [ProtoMember(5)] public int changeValue { get; set; }
            [ProtoMember(6)] public int honour { get; set; }
            [ProtoMember(7)] public int roleTechnology { get; set; }
        }
    }

    [ProtoContract]
    public class Player_Short_Info_Req
    {
        /// <summary>
        /// Identifies the role to describe. A value of 0 is not written on the wire, so it cannot
        /// be told apart from an absent id.
        /// </summary>
        [ProtoMember(1)] public int playerRoleId { get; set; }
    }

    [ProtoContract]
    public class Player_Short_Info_Res
    {
        [ProtoMember(1)] public int admiralDegree { get; set; }
        [ProtoMember(2)] public string admiralName { get; set; }
        [ProtoMember(3)] public int beerCount { get; set; }
        [ProtoMember(4)] public int errorCode { get; set; }
        [ProtoMember(5)] public string roleFleetName { get; set; }
        /// <summary>
        /// A single nested message that stays null when not sent, unlike rolewarShips, which its
        /// initializer keeps non-null.
        /// </summary>
        [ProtoMember(6)] public Role_Formation roleFormation { get; set; }
        [ProtoMember(7)] public int roleRank { get; set; }
        [ProtoMember(8)] public List<Role_WarShip> rolewarShips { get; set; } = new List<Role_WarShip>();
    }
}
