using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class BattleStep
    {
        [ProtoMember(1)] public int StepID;
        [ProtoMember(2)] public List<BattleShip> battleShip = new List<BattleShip>();

        [ProtoContract]
        public class BattleShip
        {
            [ProtoMember(1)] public int ShipID;
            [ProtoMember(2)] public int Current_Life;
            [ProtoMember(3)] public int Current_Power;
            [ProtoMember(4)] public int Current_Position;
            [ProtoMember(5)] public int moveState;
            [ProtoMember(6)] public int attackState;
            [ProtoMember(7)] public int skillID;
            [ProtoMember(8)] public List<AttackedTarget> attackedTarget = new List<AttackedTarget>();
        }

        [ProtoContract]
        public class AttackedTarget
        {
            [ProtoMember(1)] public int ShipID;
            [ProtoMember(2)] public int attackedState;
            [ProtoMember(3)] public int damage;
        }
    }
}
