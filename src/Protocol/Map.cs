using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Map_Port_Info_Req
    {
        [ProtoMember(1)] public int roleId;
    }

    [ProtoContract]
    public class GS2C_Map_Port_Info_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Port_Info> portInfo = new List<Port_Info>();

        [ProtoContract]
        public class Port_Info
        {
            [ProtoMember(1)] public int seaId;
            [ProtoMember(2)] public bool isCanEnter;
            [ProtoMember(3)] public bool campChange;
            [ProtoMember(4)] public int campId;
            [ProtoMember(5)] public int levelRequire;
            [ProtoMember(6)] public int featRequire;
            [ProtoMember(7)] public int taskRequire;
            [ProtoMember(8)] public string maxFlourishMoneyName;
            [ProtoMember(9)] public string winnerPlayerName;
            [ProtoMember(10)] public int flourishLevel;
            [ProtoMember(11)] public long flourishValue;
        }
    }
}
