/*
 * Holds one battle step: its ID and the ships in it, a list that starts empty and can be replaced
 * through BattleShips.
 */
using System.Collections.Generic;
using GameData;

namespace GameData.BattleGameData
{
    public class BattleStep
    {
        private int _stepID;
        private List<BattleShip> _battleShip = new List<BattleShip>();

        public int StepID
        {
            get { return _stepID; }
            set { _stepID = value; }
        }

        public List<BattleShip> BattleShips
        {
            get { return _battleShip; }
            set { _battleShip = value; }
        }
    }

}
