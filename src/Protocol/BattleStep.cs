/*
 * One step of a battle: a StepID plus one BattleShip entry per ship. Each entry holds the ship's
 * life, power, position, move and attack states, its skillID, and an AttackedTarget list giving
 * each target's attackedState and damage.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class BattleStep
    {
        [ProtoMember(1)] public int StepID { get; set; }
        [ProtoMember(2)] public List<BattleShip> battleShip { get; set; } = new List<BattleShip>();
        [ProtoContract]
        public class BattleShip
        {
            [ProtoMember(1)] public int ShipID { get; set; }
            [ProtoMember(2)] public int Current_Life { get; set; }
            [ProtoMember(3)] public int Current_Power { get; set; }
            [ProtoMember(4)] public int Current_Position { get; set; }
            [ProtoMember(5)] public int moveState { get; set; }
            [ProtoMember(6)] public int attackState { get; set; }
            [ProtoMember(7)] public int skillID { get; set; }
            /// <summary>
            /// Nested lists start empty, so a ship with no targets reads back with an empty list
            /// rather than null.
            /// </summary>
            [ProtoMember(8)] public List<AttackedTarget> attackedTarget { get; set; } = new List<AttackedTarget>();
        }

        [ProtoContract]
        public class AttackedTarget
        {
            [ProtoMember(1)] public int ShipID { get; set; }
            [ProtoMember(2)] public int attackedState { get; set; }
            [ProtoMember(3)] public int damage { get; set; }
        }
    }
}
