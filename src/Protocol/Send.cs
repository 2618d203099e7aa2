/*
 * Declares protobuf-net contracts that carry game state in bulk: item packs, the player role,
 * formations, commanders and warships, each wrapping a list or object of the role types, most with
 * a reasonCode. The file also declares a degree-up result and a list of items to show.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class GS2C_Send_Degree_Up_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int roleRank { get; set; }
        [ProtoMember(3)] public int roleFeat { get; set; }
        [ProtoMember(4)] public int nextLevelFeat { get; set; }
        [ProtoMember(5)] public int maxLifeUp { get; set; }
        [ProtoMember(6)] public int commandUp { get; set; }
        [ProtoMember(7)] public int intelligenceUp { get; set; }
        [ProtoMember(8)] public int chivalrousUp { get; set; }
        [ProtoMember(9)] public int itemId { get; set; }
        /// <summary>
        /// A separate flag that decodes as false when the field is not sent.
        /// </summary>
        [ProtoMember(10)] public bool isAtOnceShow { get; set; }
        /// <summary>
        /// Each General_Basic_Info pairs a generalListId with an isAdmiral flag, the same two facts
        /// Role_General carries.
        /// </summary>
        [ProtoMember(11)] public List<General_Basic_Info> generalInfos { get; set; } = new List<General_Basic_Info>();
        [ProtoContract]
        public class General_Basic_Info
        {
            [ProtoMember(1)] public int generalListId { get; set; }
            [ProtoMember(2)] public bool isAdmiral { get; set; }
        }
    }

    [ProtoContract]
    public class Send_Item_Pack
    {
        [ProtoMember(1)] public int reasonCode { get; set; }
        [ProtoMember(2)] public List<Item_Pack> itemPackList { get; set; } = new List<Item_Pack>();
    }

    [ProtoContract]
    public class Send_Player_Role
    {
        [ProtoMember(1)] public int reasonCode { get; set; }
        /// <summary>
        /// Stays null when absent from the decoded message.
        /// </summary>
        [ProtoMember(2)] public Player_Role playerRole { get; set; }
    }

    [ProtoContract]
    public class Send_Role_Formation
    {
        /// <summary>
        /// Like Send_Show_Item_Info, has no reasonCode, so only the list is sent.
        /// </summary>
        [ProtoMember(1)] public List<Role_Formation> roleFormationList { get; set; } = new List<Role_Formation>();
    }

    [ProtoContract]
    public class Send_Role_General
    {
        [ProtoMember(1)] public int reasonCode { get; set; }
        /// <summary>
        /// Starts empty, so a message with no entries decodes to an empty list rather than null.
        /// </summary>
        [ProtoMember(2)] public List<Role_General> roleGeneralList { get; set; } = new List<Role_General>();
    }

    [ProtoContract]
    public class Send_Role_Warship
    {
        [ProtoMember(1)] public int reasonCode { get; set; }
        [ProtoMember(2)] public List<Role_WarShip> roleWarShipList { get; set; } = new List<Role_WarShip>();
    }

    [ProtoContract]
    public class Send_Show_Item_Info
    {
        [ProtoMember(1)] public List<Show_Item_Info> showItemInfo { get; set; } = new List<Show_Item_Info>();
        [ProtoContract]
        public class Show_Item_Info
        {
            [ProtoMember(1)] public int itemId { get; set; }
            [ProtoMember(2)] public int itemNum { get; set; }
        }
    }
}
