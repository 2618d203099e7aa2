namespace GameData.BattleGameData
{
    /// <summary>
    /// A warship of a battle fleet as it enters the battle.
    /// </summary>
    public class Ship
    {
        private int _shipID;
        private int _logicShipID;
        private int _typeID;
        private string _shipName;
        private int _generalLogicID;
        private string _generalAvatar;
        private int _initialCurrentLife;
        private int _maxLife;
        private int _position;
        private bool _isNpc;

        /// <summary>
        /// The ship's ID within the battle; the battle steps name ships by it.
        /// </summary>
        public int ShipID
        {
            get { return _shipID; }
            set { _shipID = value; }
        }

        public int LogicShipID
        {
            get { return _logicShipID; }
            set { _logicShipID = value; }
        }

        /// <summary>
        /// The warship type (row of the warship table).
        /// </summary>
        public int TypeID
        {
            get { return _typeID; }
            set { _typeID = value; }
        }

        public string ShipName
        {
            get { return _shipName; }
            set { _shipName = value; }
        }

        public int GeneralLogicID
        {
            get { return _generalLogicID; }
            set { _generalLogicID = value; }
        }

        public string GeneralAvatar
        {
            get { return _generalAvatar; }
            set { _generalAvatar = value; }
        }

        /// <summary>
        /// Life when the battle starts.
        /// </summary>
        public int InitialCurrentLife
        {
            get { return _initialCurrentLife; }
            set { _initialCurrentLife = value; }
        }

        public int MaxLife
        {
            get { return _maxLife; }
            set { _maxLife = value; }
        }

        /// <summary>
        /// The ship's place in its fleet's formation.
        /// </summary>
        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public bool IsNpc
        {
            get { return _isNpc; }
            set { _isNpc = value; }
        }
    }
}
