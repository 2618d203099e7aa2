using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace GameData.BattleGameData
{
    /// <summary>
    /// A battle's outcome as the game server reports it: the fleets and their ships, every step of
    /// the fight, the buffs of both sides, the NPC drops, each ship's life at the end and who won.
    /// ProtobufBuilder fills it from GS2C_Battle_Res; the first-enter tutorial reads it from a text
    /// resource (ReadFromStream).
    /// </summary>
    public partial class BattleResult
    {
        public enum EWinResult
        {
            OBSERVER_WIN,
        }

        private BattleType _battleType;
        private sg.C2GS_Battle_Req.SneakAttack _sneakAttackType;
        private Dictionary<int, BuffData> _attackerBuffDataList = new Dictionary<int, BuffData>();
        private Dictionary<int, BuffData> _attackedBuffDataList = new Dictionary<int, BuffData>();
        private List<Fleet> _fleets = new List<Fleet>();
        private int _totalBattleShipNum;
        private List<BattleStep> _battleSteps = new List<BattleStep>();
        private DropData _npcDropData;
        private List<WarshipBattleEndCurrLife> _listWarshipBattleEndCurrLife = new List<WarshipBattleEndCurrLife>();
        private EWinResult _battleWinResult;
        private bool _isFinalBattle;
        private int _errorCode;
        private int _chestID;

        public BattleType BattleType
        {
            get { return _battleType; }
            set { _battleType = value; }
        }

        public sg.C2GS_Battle_Req.SneakAttack SneakAttackType
        {
            get { return _sneakAttackType; }
            set { _sneakAttackType = value; }
        }

        /// <summary>
        /// The attacker's buffs (增益), keyed by buff ID.
        /// </summary>
        public Dictionary<int, BuffData> AttackerBuffDataList
        {
            get { return _attackerBuffDataList; }
        }

        /// <summary>
        /// The debuffs on the attacked side (减益), keyed by buff ID.
        /// </summary>
        public Dictionary<int, BuffData> AttackedBuffDataList
        {
            get { return _attackedBuffDataList; }
        }

        public List<Fleet> Fleets
        {
            get { return _fleets; }
            set { _fleets = value; }
        }

        /// <summary>
        /// How many ships all fleets together bring into the battle.
        /// </summary>
        public int TotalBattleShipNum
        {
            get { return _totalBattleShipNum; }
            set { _totalBattleShipNum = value; }
        }

        public List<BattleStep> BattleSteps
        {
            get { return _battleSteps; }
            set { _battleSteps = value; }
        }

        /// <summary>
        /// What the beaten NPCs dropped; null when the report had no drops.
        /// </summary>
        public DropData NPCDropData
        {
            get { return _npcDropData; }
            set { _npcDropData = value; }
        }

        public List<WarshipBattleEndCurrLife> ListWarshipBattleEndCurrLife
        {
            get { return _listWarshipBattleEndCurrLife; }
        }

        public EWinResult BattleWinResult
        {
            get { return _battleWinResult; }
            set { _battleWinResult = value; }
        }

        /// <summary>
        /// Whether this is the last battle of its stage.
        /// </summary>
        public bool IsFinalBattle
        {
            get { return _isFinalBattle; }
            set { _isFinalBattle = value; }
        }

        public int ErrorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        public int ChestID
        {
            get { return _chestID; }
            set { _chestID = value; }
        }

        /// <summary>
        /// Works out the buffs that take effect in the fight: a buff the buff table has no row for
        /// can neither act nor be shown, so it is taken out of both lists.
        /// </summary>
        public void CalcFireBuffer()
        {
            RemoveUnknownBuffs(_attackerBuffDataList);
            RemoveUnknownBuffs(_attackedBuffDataList);
        }

        private static void RemoveUnknownBuffs(Dictionary<int, BuffData> buffList)
        {
            List<int> unknownIDs = new List<int>();
            foreach (KeyValuePair<int, BuffData> pair in buffList)
            {
                if (pair.Value == null || pair.Value.Property == null)
                {
                    unknownIDs.Add(pair.Key);
                }
            }
            foreach (int id in unknownIDs)
            {
                buffList.Remove(id);
            }
        }

        /// <summary>
        /// Reads a recorded battle (the tutorial's TeachBattleData) from text. One record a line,
        /// fields separated by blanks; empty lines and lines starting with '#' are skipped. Each
        /// line starts with the name of what it holds:
        ///   BattleType TYPE                    (enum name or number, also for the others below)
        ///   SneakAttackType SNEAK
        ///   BattleWinResult RESULT
        ///   IsFinalBattle true|false
        ///   ErrorCode N
        ///   ChestID N
        ///   AttackerBuff BUFF_ID
        ///   AttackedBuff BUFF_ID
        ///   Fleet FLEET_ID IS_ATTACKER NPC_FLEET
        ///   Ship SHIP_ID LOGIC_SHIP_ID TYPE_ID GENERAL_ID INITIAL_LIFE MAX_LIFE POSITION IS_NPC AVATAR NAME...
        ///        (belongs to the last Fleet; AVATAR '-' for none; NAME is the rest of the line)
        ///   BattleStep STEP_ID
        ///   BattleShip SHIP_ID LIFE POWER POSITION MOVE_STATE ATTACK_STATE SKILL_ID   (in the last BattleStep)
        ///   AttackedTarget SHIP_ID ATTACKED_STATE DAMAGE                           (of the last BattleShip)
        ///   EndLife SHIP_ID LIFE
        /// This mirrors what ProtobufBuilder takes from GS2C_Battle_Res, so the same playback runs
        /// it. A malformed line throws FormatException naming its line number.
        /// </summary>
        public void ReadFromStream(StreamReader sr)
        {
            _attackerBuffDataList.Clear();
            _attackedBuffDataList.Clear();
            _fleets = new List<Fleet>();
            _battleSteps = new List<BattleStep>();
            _listWarshipBattleEndCurrLife.Clear();
            _totalBattleShipNum = 0;

            Fleet fleet = null;
            BattleStep step = null;
            BattleShip battleShip = null;
            int lineNumber = 0;
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                ++lineNumber;
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] fields = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    switch (fields[0])
                    {
                    case "BattleType":
                        _battleType = ParseEnum<BattleType>(fields[1]);
                        break;
                    case "SneakAttackType":
                        _sneakAttackType = ParseEnum<sg.C2GS_Battle_Req.SneakAttack>(fields[1]);
                        break;
                    case "BattleWinResult":
                        _battleWinResult = ParseEnum<EWinResult>(fields[1]);
                        break;
                    case "IsFinalBattle":
                        _isFinalBattle = bool.Parse(fields[1]);
                        break;
                    case "ErrorCode":
                        _errorCode = ParseInt(fields[1]);
                        break;
                    case "ChestID":
                        _chestID = ParseInt(fields[1]);
                        break;
                    case "AttackerBuff":
                        AddBuff(_attackerBuffDataList, ParseInt(fields[1]));
                        break;
                    case "AttackedBuff":
                        AddBuff(_attackedBuffDataList, ParseInt(fields[1]));
                        break;
                    case "Fleet":
                        fleet = new Fleet();
                        fleet.FleetID = ParseInt(fields[1]);
                        fleet.IsAttacker = bool.Parse(fields[2]);
                        fleet.NPCFleet = bool.Parse(fields[3]);
                        _fleets.Add(fleet);
                        break;
                    case "Ship":
                        {
                            if (fleet == null)
                            {
                                throw new FormatException("Ship before any Fleet");
                            }
                            Ship ship = new Ship();
                            ship.ShipID = ParseInt(fields[1]);
                            ship.LogicShipID = ParseInt(fields[2]);
                            ship.TypeID = ParseInt(fields[3]);
                            ship.GeneralLogicID = ParseInt(fields[4]);
                            ship.InitialCurrentLife = ParseInt(fields[5]);
                            ship.MaxLife = ParseInt(fields[6]);
                            ship.Position = ParseInt(fields[7]);
                            ship.IsNpc = bool.Parse(fields[8]);
                            ship.GeneralAvatar = fields[9] == "-" ? string.Empty : fields[9];
                            ship.ShipName = fields.Length > 10 ? string.Join(" ", fields, 10, fields.Length - 10) : string.Empty;
                            fleet.Ships.Add(ship);
                            ++_totalBattleShipNum;
                        }
                        break;
                    case "BattleStep":
                        step = new BattleStep();
                        step.StepID = ParseInt(fields[1]);
                        _battleSteps.Add(step);
                        battleShip = null;
                        break;
                    case "BattleShip":
                        if (step == null)
                        {
                            throw new FormatException("BattleShip before any BattleStep");
                        }
                        battleShip = new BattleShip();
                        battleShip.ShipID = ParseInt(fields[1]);
                        battleShip.CurrentLife = ParseInt(fields[2]);
                        battleShip.CurrentPower = ParseInt(fields[3]);
                        battleShip.CurrentPosition = ParseInt(fields[4]);
                        battleShip.MoveState = (MoveState)Enum.ToObject(typeof(MoveState), ParseInt(fields[5]));
                        battleShip.AttackState = ParseEnum<AttackState>(fields[6]);
                        battleShip.SkillLogicID = ParseInt(fields[7]);
                        step.BattleShips.Add(battleShip);
                        break;
                    case "AttackedTarget":
                        {
                            if (battleShip == null)
                            {
                                throw new FormatException("AttackedTarget before any BattleShip");
                            }
                            AttackedTarget target = new AttackedTarget();
                            target.ShipID = ParseInt(fields[1]);
                            target.AttackedState = (AttackedState)Enum.ToObject(typeof(AttackedState), ParseInt(fields[2]));
                            target.Damage = float.Parse(fields[3], CultureInfo.InvariantCulture);
                            battleShip.AttackedTargets.Add(target);
                        }
                        break;
                    case "EndLife":
                        {
                            WarshipBattleEndCurrLife curr = new WarshipBattleEndCurrLife();
                            curr.ShipID = ParseInt(fields[1]);
                            curr.ShipCurrLife = ParseInt(fields[2]);
                            _listWarshipBattleEndCurrLife.Add(curr);
                        }
                        break;
                    default:
                        throw new FormatException("unknown record " + fields[0]);
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    throw new FormatException("battle data line " + lineNumber + ": too few fields");
                }
                catch (FormatException e)
                {
                    throw new FormatException("battle data line " + lineNumber + ": " + e.Message);
                }
            }
        }

        private static void AddBuff(Dictionary<int, BuffData> buffList, int buffID)
        {
            BuffData buff = new BuffData();
            buff.ID = buffID;
            buff.FillDataFromConfig();
            buffList[buffID] = buff;
        }

        private static int ParseInt(string text)
        {
            return int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An enum value by name or by number.
        /// </summary>
        private static T ParseEnum<T>(string text)
        {
            int number;
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return (T)Enum.ToObject(typeof(T), number);
            }
            try
            {
                return (T)Enum.Parse(typeof(T), text, false);
            }
            catch (ArgumentException)
            {
                throw new FormatException("no " + typeof(T).Name + " named " + text);
            }
        }
    }
}

/// <summary>
/// What a battle was fought for.
/// </summary>
public enum BattleType
{
    COPY_BATTLE,
    ARENA_BATTLE,
    PORT_VIE_BATTLE,
    PROT_DEFENSE_BATTLE,
    TASK_BATTLE,
    EXPLORE_BATTLE,
    UNION_BATTLE,
    PVP,
}
