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
        [ProtoMember(1)] public int battleLogID;
    }

    [ProtoContract]
    public class C2GS_Battle_Req
    {
        [ProtoMember(1)] public C2GS_Battle_Req.BattleType battleType;
        [ProtoMember(2)] public int RoleID_Attacked;
        [ProtoMember(3)] public int RoleID_Attacker;
        [ProtoMember(4)] public C2GS_Battle_Req.SneakAttack sneakAttack;

        [ProtoContract]
        public enum BattleType
        {
            PVP,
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
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_Battle_Log_View_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_Battle_Res
    {
        [ProtoMember(1)] public List<int> attackedBufferId = new List<int>();
        [ProtoMember(2)] public List<int> attackerBufferId = new List<int>();
        [ProtoMember(3)] public List<BattleStep> battleStep = new List<BattleStep>();
        [ProtoMember(4)] public BattleType battleType;
        [ProtoMember(5)] public int chestId;
        [ProtoMember(6)] public int errorCode;
        [ProtoMember(7)] public List<Fleet> fleet = new List<Fleet>();
        [ProtoMember(8)] public bool isLastBattle;
        [ProtoMember(9)] public NPCFall npcFall;
        [ProtoMember(10)] public BattleResult.EWinResult outcomeResult;
        [ProtoMember(11)] public C2GS_Battle_Req.SneakAttack sneakAttack;
        [ProtoMember(12)] public List<WarShip_CurrentLife> warShipCurrentLife = new List<WarShip_CurrentLife>();
    }
}
