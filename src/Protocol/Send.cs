using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class GS2C_Send_Degree_Up_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int roleRank;
        [ProtoMember(3)] public int roleFeat;
        [ProtoMember(4)] public int nextLevelFeat;
        [ProtoMember(5)] public int maxLifeUp;
        [ProtoMember(6)] public int commandUp;
        [ProtoMember(7)] public int intelligenceUp;
        [ProtoMember(8)] public int chivalrousUp;
        [ProtoMember(9)] public int itemId;
        [ProtoMember(10)] public bool isAtOnceShow;
        [ProtoMember(11)] public List<General_Basic_Info> generalInfos = new List<General_Basic_Info>();

        [ProtoContract]
        public class General_Basic_Info
        {
            [ProtoMember(1)] public int generalListId;
            [ProtoMember(2)] public bool isAdmiral;
        }
    }

    [ProtoContract]
    public class Send_Item_Pack
    {
        [ProtoMember(1)] public int reasonCode;
        [ProtoMember(2)] public List<Item_Pack> itemPackList = new List<Item_Pack>();
    }

    [ProtoContract]
    public class Send_Player_Role
    {
        [ProtoMember(1)] public int reasonCode;
        [ProtoMember(2)] public Player_Role playerRole;
    }

    [ProtoContract]
    public class Send_Role_Formation
    {
        [ProtoMember(1)] public List<Role_Formation> roleFormationList = new List<Role_Formation>();
    }

    [ProtoContract]
    public class Send_Role_General
    {
        [ProtoMember(1)] public int reasonCode;
        [ProtoMember(2)] public List<Role_General> roleGeneralList = new List<Role_General>();
    }

    [ProtoContract]
    public class Send_Role_Warship
    {
        [ProtoMember(1)] public int reasonCode;
        [ProtoMember(2)] public List<Role_WarShip> roleWarShipList = new List<Role_WarShip>();
    }

    [ProtoContract]
    public class Send_Show_Item_Info
    {
        [ProtoMember(1)] public List<Show_Item_Info> showItemInfo = new List<Show_Item_Info>();

        [ProtoContract]
        public class Show_Item_Info
        {
            [ProtoMember(1)] public int itemId;
            [ProtoMember(2)] public int itemNum;
        }
    }
}
