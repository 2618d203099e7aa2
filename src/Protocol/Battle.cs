/*
 * Contracts for battles and battle logs. A request names the battle type, the attacker and
 * attacked role ids, and a sneak-attack mode. The reply carries buffer ids for each side, the
 * step-by-step BattleStep list, fleets, the outcome and the ships' current life.
 */
using System.Collections.Generic;
using ProtoBuf;
using GameData.BattleGameData;

namespace sg
{
    [ProtoContract]
    public class C2GS_Battle_Log_View_All_Req
    {
    }

    [ProtoContract]
    public class C2GS_Battle_Log_View_Req
    {
        [ProtoMember(1)] public int battleLogID { get; set; }
    }

    [ProtoContract]
    public class C2GS_Battle_Req
    {
        /// <summary>
        /// Enum members without explicit values number from 0: PVP is 0, PVE is 1, and NONE is 0. A
        /// reader that finds no field leaves the property at 0.
        /// </summary>
        [ProtoMember(1)] public C2GS_Battle_Req.BattleType battleType { get; set; }
        [ProtoMember(2)] public int RoleID_Attacked { get; set; }
        [ProtoMember(3)] public int RoleID_Attacker { get; set; }
        [ProtoMember(4)] public C2GS_Battle_Req.SneakAttack sneakAttack { get; set; }
        [ProtoContract]
        public enum BattleType
        {
            PVP,
            PVE,
        }

        [ProtoContract]
        public enum SneakAttack
        {
            NONE,
        }
    }

    [ProtoContract]
    public class GS2C_Battle_Log_View_All_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_Battle_Log_View_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_Battle_Res
    {
        [ProtoMember(1)] public List<int> attackedBufferId { get; set; } = new List<int>();
        [ProtoMember(2)] public List<int> attackerBufferId { get; set; } = new List<int>();
        [ProtoMember(3)] public List<BattleStep> battleStep { get; set; } = new List<BattleStep>();
        /// <summary>
        /// The unqualified BattleType here is not the enum nested in C2GS_Battle_Req, whereas
        /// sneakAttack below does reuse C2GS_Battle_Req.SneakAttack.
        /// </summary>
        [ProtoMember(4)] public BattleType battleType { get; set; }
        [ProtoMember(5)] public int chestId { get; set; }
        [ProtoMember(6)] public int errorCode { get; set; }
        [ProtoMember(7)] public List<Fleet> fleet { get; set; } = new List<Fleet>();
        /// <summary>
        /// An absent isLastBattle field reads back as false.
        /// </summary>
        [ProtoMember(8)] public bool isLastBattle { get; set; }
        [ProtoMember(9)] public NPCFall npcFall { get; set; }
        [ProtoMember(10)] public BattleResult.EWinResult outcomeResult { get; set; }
        [ProtoMember(11)] public C2GS_Battle_Req.SneakAttack sneakAttack { get; set; }
        [ProtoMember(12)] public List<WarShip_CurrentLife> warShipCurrentLife { get; set; } = new List<WarShip_CurrentLife>();
    }
}
