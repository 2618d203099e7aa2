/*
 * Declares the protobuf-net contract pair for opening a chest by chestId; the response carries
 * resource amounts, a FallGroupTreasureType naming the kind of drop, item ids, and warship life
 * values.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Random_Copy_Chest_Req
    {
        [ProtoMember(1)] public int chestId { get; set; }
    }

    [ProtoContract]
    public class GS2C_Random_Copy_Chest_Res
    {
        [ProtoMember(1)] public int contribution { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public int exp { get; set; }
        [ProtoMember(4)] public GS2C_Random_Copy_Chest_Res.FallGroupTreasureType fallGroupTreasureType { get; set; }
        [ProtoMember(5)] public int feat { get; set; }
        [ProtoMember(6)] public List<GS2C_Random_Copy_Chest_Res.GeneralPackUseItemRes> generalPackUseItemRes { get; set; } = new List<GS2C_Random_Copy_Chest_Res.GeneralPackUseItemRes>();
        [ProtoMember(7)] public int ingot { get; set; }
        [ProtoMember(8)] public int money { get; set; }
        [ProtoMember(9)] public int oil { get; set; }
        [ProtoMember(10)] public List<GS2C_Random_Copy_Chest_Res.RoleWarShip> roleWarShip { get; set; } = new List<GS2C_Random_Copy_Chest_Res.RoleWarShip>();
        [ProtoMember(11)] public int Technology { get; set; }
        /// <summary>
        /// Members take implicit values 0 through 8 in declaration order, with NOTHING as 0, which
        /// is also what an unset field holds; reordering them changes the meaning of encoded
        /// values.
        /// </summary>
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
            [ProtoMember(1)] public int itemId { get; set; }
        }

        [ProtoContract]
        public class RoleWarShip
        {
            [ProtoMember(1)] public int roleCurrentLife { get; set; }
            [ProtoMember(2)] public int roleWarShipId { get; set; }
        }
    }
}
