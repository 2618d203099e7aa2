/*
 * Declares a protobuf-net contract for what an NPC yields: basic experience, money and
 * contribution, ingot, feat and oil as ints, plus a list of item entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class NPCFall
    {
        [ProtoMember(1)] public int basicExp { get; set; }
        [ProtoMember(2)] public int basicMoney { get; set; }
        [ProtoMember(3)] public int basicContribution { get; set; }
        [ProtoMember(4)] public int ingot { get; set; }
        [ProtoMember(5)] public int feat { get; set; }
        [ProtoMember(6)] public int oil { get; set; }
        [ProtoMember(7)] public List<NPCFall.Items> items { get; set; } = new List<NPCFall.Items>();
        [ProtoContract]
        public class Items
        {
            /// <summary>
            /// Each entry holds conyguretIONLD, fallType and itemId, all ints.
            /// </summary>
            [ProtoMember(1)] public int conyguretIONLD { get; set; }
            [ProtoMember(2)] public int fallType { get; set; }
            [ProtoMember(3)] public int itemId { get; set; }
        }
    }
}
