using System.Collections.Generic;

namespace GameData.BattleGameData
{
    /// <summary>
    /// What one ship does in one battle step: where it is, its life and power after the step, how
    /// it moves, how it attacks (with which skill) and whom it hits.
    /// </summary>
    public class BattleShip
    {
        private int _shipID;
        private int _currentLife;
        private int _currentPower;
        private int _currentPosition;
        private MoveState _moveState;
        private AttackState _attackState;
        private int _skillLogicID;
        private List<AttackedTarget> _attackedTargets = new List<AttackedTarget>();

        public int ShipID
        {
            get { return _shipID; }
            set { _shipID = value; }
        }

        public int CurrentLife
        {
            get { return _currentLife; }
            set { _currentLife = value; }
        }

        public int CurrentPower
        {
            get { return _currentPower; }
            set { _currentPower = value; }
        }

        public int CurrentPosition
        {
            get { return _currentPosition; }
            set { _currentPosition = value; }
        }

        public MoveState MoveState
        {
            get { return _moveState; }
            set { _moveState = value; }
        }

        public AttackState AttackState
        {
            get { return _attackState; }
            set { _attackState = value; }
        }

        public int SkillLogicID
        {
            get { return _skillLogicID; }
            set { _skillLogicID = value; }
        }

        public List<AttackedTarget> AttackedTargets
        {
            get { return _attackedTargets; }
            set { _attackedTargets = value; }
        }
    }

    /// <summary>
    /// A ship hit by an attack, and the life it lost (negative for a heal or a damage reduction).
    /// </summary>
    public class AttackedTarget
    {
        private int _shipID;
        private AttackedState _attackedState;
        private float _damage;

        public int ShipID
        {
            get { return _shipID; }
            set { _shipID = value; }
        }

        public AttackedState AttackedState
        {
            get { return _attackedState; }
            set { _attackedState = value; }
        }

        public float Damage
        {
            get { return _damage; }
            set { _damage = value; }
        }
    }

    /// <summary>
    /// A ship's life when the battle ended.
    /// </summary>
    public class WarshipBattleEndCurrLife
    {
        private int _shipID;
        private int _shipCurrLife;

        public int ShipID
        {
            get { return _shipID; }
            set { _shipID = value; }
        }

        public int ShipCurrLife
        {
            get { return _shipCurrLife; }
            set { _shipCurrLife = value; }
        }
    }

    /// <summary>
    /// How a ship moves in a step; the values are the server's codes.
    /// </summary>
    public enum MoveState
    {
    }

    /// <summary>
    /// How a ship attacks in a step; the values are the server's codes. 0 (a field the server
    /// leaves out) is an ordinary attack, whose damage keeps its sign.
    /// </summary>
    public enum AttackState
    {
        REDUCE_DAMAGE_SKILL_ATTACKED = 1,
        TREAT_SKILL_ATTACKED = 2,
    }

    /// <summary>
    /// How a target takes a hit; the values are the server's codes.
    /// </summary>
    public enum AttackedState
    {
    }
}
