using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Random_Copy_Chest_Req
    {
        [ProtoMember(1)] public int chestId;
    }

    [ProtoContract]
    public class GS2C_Random_Copy_Chest_Res
    {
        [ProtoMember(1)] public int contribution;
        [ProtoMember(2)] public int errorCode;
        [ProtoMember(3)] public int exp;
        [ProtoMember(4)] public GS2C_Random_Copy_Chest_Res.FallGroupTreasureType fallGroupTreasureType;
        [ProtoMember(5)] public int feat;
        [ProtoMember(6)] public List<GS2C_Random_Copy_Chest_Res.GeneralPackUseItemRes> generalPackUseItemRes = new List<GS2C_Random_Copy_Chest_Res.GeneralPackUseItemRes>();
        [ProtoMember(7)] public int ingot;
        [ProtoMember(8)] public int money;
        [ProtoMember(9)] public int oil;
        [ProtoMember(10)] public List<GS2C_Random_Copy_Chest_Res.RoleWarShip> roleWarShip = new List<GS2C_Random_Copy_Chest_Res.RoleWarShip>();
        [ProtoMember(11)] public int Technology;

        [ProtoContract]
        public enum FallGroupTreasureType
        {
            NOTHING,
            RESOURCE,
            ITEM,
            SHIP_REPAIR,
            MINE_VALUE,
            FASHION_CONSUME,
            BATTLE_FLEET_POWER,
            BATTLE_FLEET_POWER_UP,
            BATTLE_FLEET_POWER_DOWN,
        }

        [ProtoContract]
        public class GeneralPackUseItemRes
        {
            [ProtoMember(1)] public int itemId;
        }

        [ProtoContract]
        public class RoleWarShip
        {
            [ProtoMember(1)] public int roleCurrentLife;
            [ProtoMember(2)] public int roleWarShipId;
        }
    }
}
