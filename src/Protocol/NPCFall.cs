using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class NPCFall
    {
        [ProtoMember(1)] public int basicExp;
        [ProtoMember(2)] public int basicMoney;
        [ProtoMember(3)] public int basicContribution;
        [ProtoMember(4)] public int ingot;
        [ProtoMember(5)] public int feat;
        [ProtoMember(6)] public int oil;
        [ProtoMember(7)] public List<NPCFall.Items> items = new List<NPCFall.Items>();

        [ProtoContract]
        public class Items
        {
            [ProtoMember(1)] public int conyguretIONLD;
            [ProtoMember(2)] public int fallType;
            [ProtoMember(3)] public int itemId;
        }
    }
}
