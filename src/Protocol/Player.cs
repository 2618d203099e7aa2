using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Player_Beginner_Finish_Req
    {
        [ProtoMember(1)] public string beginnerId;
        [ProtoMember(2)] public int beginnerStatus;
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
        [ProtoMember(1)] public string feddBack;
    }

    [ProtoContract]
    public class GS2C_Player_Beginner_Finish_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool isBeginnerFinsh;
    }

    [ProtoContract]
    public class GS2C_Player_Beginners_Res
    {
        [ProtoMember(1)] public List<int> beginnerStatus = new List<int>();
        [ProtoMember(2)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_Player_Dock_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_Player_Feed_Back_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class Player_Dock_Chest_Get_Req
    {
    }

    [ProtoContract]
    public class Player_Dock_Chest_Get_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class Player_Dock_Chest_Num_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class Player_Dock_Req
    {
    }

    [ProtoContract]
    public class Player_Dock_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public long pkCD;

        [ProtoContract]
        public class Player_Dock_Info
        {
            [ProtoMember(1)] public int admiralDegree;
            [ProtoMember(2)] public string admiralName;
            [ProtoMember(3)] public int campId;
            [ProtoMember(4)] public List<bool> isFirst = new List<bool>();
            [ProtoMember(5)] public List<bool> isTopTen = new List<bool>();
            [ProtoMember(6)] public int roleRank;
            [ProtoMember(7)] public int vipDegree;
        }
    }

    [ProtoContract]
    public class Player_Item
    {
        [ProtoMember(1)] public long Player_Item_ID;
        [ProtoMember(2)] public Player_Item.Player_Item_ArmySoul playerItemArmySoul;
        [ProtoMember(3)] public Player_Item.Player_Item_Base playerItemBase;
        [ProtoMember(4)] public Player_Item.Player_Item_Doctrine playerItemDoctrine;
        [ProtoMember(5)] public Player_Item.Player_Item_Property playerItemProperty;

        [ProtoContract]
        public class Player_Item_Base
        {
            [ProtoMember(1)] public int amount;
            [ProtoMember(2)] public int itemId;
            [ProtoMember(3)] public int strengthenLevel;
        }

        [ProtoContract]
        public class Player_Item_ArmySoul
        {
            [ProtoMember(1)] public int armySoulDegree;
            [ProtoMember(2)] public int armySoulExp;
            [ProtoMember(3)] public int armySoulExpTotal;
            [ProtoMember(4)] public int nextLevelExp;
        }

        [ProtoContract]
        public class Player_Item_Doctrine
        {
            [ProtoMember(1)] public int upgradeItemId;
            [ProtoMember(2)] public int doctrineSuccinctNum;
            [ProtoMember(3)] public int attibuteSlot1;
            [ProtoMember(4)] public int slotValue1;
            [ProtoMember(5)] public int attibuteSlot2;
            [ProtoMember(6)] public int slotValue2;
            [ProtoMember(7)] public int attibuteSlot3;
            [ProtoMember(8)] public int slotValue3;
        }

        [ProtoContract]
        public class Player_Item_Property
        {
            [ProtoMember(1)] public int generalChivalrous;
            [ProtoMember(2)] public int generalCommand;
            [ProtoMember(3)] public int generalIntelligence;
            [ProtoMember(4)] public int minSeaAttack;
            [ProtoMember(5)] public int maxSeaAttack;
            [ProtoMember(6)] public int minSubmarineAttack;
            [ProtoMember(7)] public int maxSubmarineAttack;
            [ProtoMember(8)] public int skillAddition;
            [ProtoMember(9)] public int maxLife;
            [ProtoMember(10)] public int warShipDefense;
            [ProtoMember(11)] public int hitRate;
            [ProtoMember(12)] public int critRate;
            [ProtoMember(13)] public int dodgeRate;
            [ProtoMember(14)] public int range;
            [ProtoMember(15)] public int powerTimeUp;
            [ProtoMember(16)] public int powerAttackUp;
            [ProtoMember(17)] public int powerAttackedUp;
            [ProtoMember(18)] public int additionalExp;
        }
    }

    [ProtoContract]
    public class Player_Role
    {
        [ProtoMember(1)] public int modifyTon;
        [ProtoMember(2)] public Player_Role.Player_Role_Base playerRoleBase;
        [ProtoMember(3)] public Player_Role.Player_Role_Degree playerRoleDegree;
        [ProtoMember(4)] public Player_Role.Player_Role_Rank playerRoleRank;
        [ProtoMember(5)] public Player_Role.Player_Role_Vip playerRoleVip;
        [ProtoMember(6)] public Player_Role.Player_Role_Wealth playerRoleWealth;
        [ProtoMember(7)] public int portId;
        [ProtoMember(8)] public int roleId;

        [ProtoContract]
        public class Player_Role_Base
        {
            [ProtoMember(1)] public string admiralName;
            [ProtoMember(2)] public string admiralAvatar;
            [ProtoMember(3)] public string roleFleetName;
            [ProtoMember(4)] public int admiralGender;
            [ProtoMember(5)] public int campId;
            [ProtoMember(6)] public int countryId;
        }

        [ProtoContract]
        public class Player_Role_Degree
        {
            [ProtoMember(1)] public int generalDegree;
            [ProtoMember(2)] public int generalExp;
            [ProtoMember(3)] public int nextLevelExp;
        }

        [ProtoContract]
        public class Player_Role_Rank
        {
            [ProtoMember(1)] public int roleRank;
            [ProtoMember(2)] public int roleFeat;
            [ProtoMember(3)] public int nextLevelFeat;
            [ProtoMember(4)] public List<int> skills = new List<int>();
            [ProtoMember(5)] public List<int> nextSkills = new List<int>();
        }

        [ProtoContract]
        public class Player_Role_Vip
        {
            [ProtoMember(1)] public int vipDegree;
            [ProtoMember(2)] public int rechargeIngot;
            [ProtoMember(3)] public int nextLevelRequireIngot;
        }

        [ProtoContract]
        public class Player_Role_Wealth
        {
            [ProtoMember(1)] public int roleMoney;
            [ProtoMember(2)] public int roleIngot;
            [ProtoMember(3)] public int roleOil;
            [ProtoMember(4)] public int roleMostOil;
            [ProtoMember(5)] public int changeValue;
            [ProtoMember(6)] public int honour;
            [ProtoMember(7)] public int roleTechnology;
        }
    }

    [ProtoContract]
    public class Player_Short_Info_Req
    {
        [ProtoMember(1)] public int playerRoleId;
    }

    [ProtoContract]
    public class Player_Short_Info_Res
    {
        [ProtoMember(1)] public int admiralDegree;
        [ProtoMember(2)] public string admiralName;
        [ProtoMember(3)] public int beerCount;
        [ProtoMember(4)] public int errorCode;
        [ProtoMember(5)] public string roleFleetName;
        [ProtoMember(6)] public Role_Formation roleFormation;
        [ProtoMember(7)] public int roleRank;
        [ProtoMember(8)] public List<Role_WarShip> rolewarShips = new List<Role_WarShip>();
    }
}
