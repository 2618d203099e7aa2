using System.Collections.Generic;

namespace GameData.BattleGameData
{
    /// <summary>
    /// One side's fleet taking part in a battle, with its ships as the battle report lists them.
    /// </summary>
    public class Fleet
    {
        private int _fleetID;
        private bool _isAttacker;
        private bool _npcFleet;
        private List<Ship> _ships = new List<Ship>();

        /// <summary>
        /// The owner's role ID (the player's own fleet carries the player's ID).
        /// </summary>
        public int FleetID
        {
            get { return _fleetID; }
            set { _fleetID = value; }
        }

        public bool IsAttacker
        {
            get { return _isAttacker; }
            set { _isAttacker = value; }
        }

        public bool NPCFleet
        {
            get { return _npcFleet; }
            set { _npcFleet = value; }
        }

        public List<Ship> Ships
        {
            get { return _ships; }
            set { _ships = value; }
        }
    }
}
