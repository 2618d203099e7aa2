/*
 * Declares protobuf-net contracts for the map's port list: a request naming a role and a response
 * with one Port_Info per sea giving an entry flag, camp details, three requirement values, two
 * player names and flourish figures.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Map_Port_Info_Req
    {
        [ProtoMember(1)] public int roleId { get; set; }
    }

    [ProtoContract]
    public class GS2C_Map_Port_Info_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<Port_Info> portInfo { get; set; } = new List<Port_Info>();
        [ProtoContract]
        public class Port_Info
        {
            [ProtoMember(1)] public int seaId { get; set; }
            [ProtoMember(2)] public bool isCanEnter { get; set; }
            [ProtoMember(3)] public bool campChange { get; set; }
            [ProtoMember(4)] public int campId { get; set; }
            [ProtoMember(5)] public int levelRequire { get; set; }
            [ProtoMember(6)] public int featRequire { get; set; }
            [ProtoMember(7)] public int taskRequire { get; set; }
            [ProtoMember(8)] public string maxFlourishMoneyName { get; set; }
            [ProtoMember(9)] public string winnerPlayerName { get; set; }
            [ProtoMember(10)] public int flourishLevel { get; set; }
            /// <summary>
            /// flourishValue is a long while flourishLevel is an int, matching the flourish fields
            /// of the fight port response.
            /// </summary>
            [ProtoMember(11)] public long flourishValue { get; set; }
        }
    }
}
