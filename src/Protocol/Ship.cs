using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Ship
    {
        [ProtoMember(1)] public string Admiral_Avatar;
        [ProtoMember(2)] public int General_ID;
        [ProtoMember(3)] public int Initial_Current_Life;
        [ProtoMember(4)] public bool isNpc;
        [ProtoMember(5)] public int LogicShipID;
        [ProtoMember(6)] public int MaxLife;
        [ProtoMember(7)] public int Position;
        [ProtoMember(8)] public int ShipID;
        [ProtoMember(9)] public string shipName;
        [ProtoMember(10)] public int WarShip_TypeId;
    }

    [ProtoContract]
    public class Ship_Blueprint_Engineer
    {
        [ProtoMember(1)] public int cdTime;
        [ProtoMember(2)] public int consumeHonour;
        [ProtoMember(3)] public int consumeIngot;
        [ProtoMember(4)] public bool hasFreeDraw;
        [ProtoMember(5)] public int shipBlueprintEngineerId;
    }

    [ProtoContract]
    public class Ship_Blueprint_Engineer_Draw_Req
    {
        [ProtoMember(1)] public int shipBlueprintEngineerId;
    }

    [ProtoContract]
    public class Ship_Blueprint_Engineer_Draw_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int itemId;
        [ProtoMember(3)] public Ship_Blueprint_Engineer shipBlueprintEngineer;
    }

    [ProtoContract]
    public class Ship_Blueprint_Engineer_Get_Cd_Time_Req
    {
        [ProtoMember(1)] public int seaId;
    }

    [ProtoContract]
    public class Ship_Blueprint_Engineer_Get_Cd_Time_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Player_Draw_Info> playerDrawInfoList = new List<Player_Draw_Info>();
        [ProtoMember(3)] public List<Ship_Blueprint_Engineer> shipBlueprintEngineerList = new List<Ship_Blueprint_Engineer>();

        [ProtoContract]
        public class Player_Draw_Info
        {
            [ProtoMember(1)] public string admiralName;
            [ProtoMember(2)] public int itemId;
        }
    }
}
