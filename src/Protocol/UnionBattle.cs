using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class BI_UnionBattle_Knockout_Against_Mes
    {
        [ProtoMember(1)] public int againstId;
        [ProtoMember(2)] public int unionId1;
        [ProtoMember(3)] public int unionId2;
        [ProtoMember(4)] public string unionName1;
        [ProtoMember(5)] public string unionName2;
        [ProtoMember(6)] public int unionSeatsNumber1;
        [ProtoMember(7)] public int unionSeatsNumber2;
    }

    [ProtoContract]
    public class BI_UnionBattle_Knockout_Seats_Mes
    {
        [ProtoMember(1)] public int battleLeaderArenaTop;
        [ProtoMember(2)] public int battleLeaderDegree;
        [ProtoMember(3)] public int battleLeaderId;
        [ProtoMember(4)] public string battleLeaderImage;
        [ProtoMember(5)] public string battleLeaderName;
        [ProtoMember(6)] public int belongsUnionId;
        [ProtoMember(7)] public int seatsId;
        [ProtoMember(8)] public int winNumber;
    }

    [ProtoContract]
    public class BI_UnionBattle_Seas_Mes
    {
        [ProtoMember(1)] public int battleLeaderId;
        [ProtoMember(2)] public string battleLeaderName;
        [ProtoMember(3)] public int belongsUnionId;
        [ProtoMember(4)] public string belongsUnionName;
        [ProtoMember(5)] public int seasId;
        [ProtoMember(6)] public string seasName;
    }

    [ProtoContract]
    public class BI_UnionBattle_Union_Top_Mes
    {
        [ProtoMember(1)] public string seasName;
        [ProtoMember(2)] public int unionId;
        [ProtoMember(3)] public string unionName;
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Contend_Req
    {
        [ProtoMember(1)] public int seasId;
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Get_History_Player_Top_Req
    {
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Get_History_Union_Top_Req
    {
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Get_Reward_Req
    {
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Get_Seas_List_Req
    {
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Get_Seas_Req
    {
        [ProtoMember(1)] public int seasId;
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Get_Union_Top_Req
    {
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Info_Req
    {
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Knockout_Contend_Req
    {
        [ProtoMember(1)] public int againstId;
        [ProtoMember(2)] public int seatId;
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Knockout_Get_Against_Req
    {
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Knockout_Get_Fighting_Req
    {
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Quit_Req
    {
        [ProtoMember(1)] public int quitType;
    }

    [ProtoContract]
    public class C2GS_UnionBattle_Receive_Reward_Req
    {
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Contend_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool isHaveBattleAnimation;
        [ProtoMember(3)] public bool isProtection;
        [ProtoMember(4)] public bool isWin;
        [ProtoMember(5)] public string oldLeaderName;
        [ProtoMember(6)] public string oldUnionName;
        [ProtoMember(7)] public string protectionLeaderName;
        [ProtoMember(8)] public int protectionRemainderSecond;
        [ProtoMember(9)] public int seasId;
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Get_History_Player_Top_Res
    {
        [ProtoMember(1)] public List<GS2C_UnionBattle_Get_History_Player_Top_Res.PlayerTop> tops = new List<GS2C_UnionBattle_Get_History_Player_Top_Res.PlayerTop>();

        [ProtoContract]
        public class PlayerTop
        {
            [ProtoMember(1)] public string roleName;
            [ProtoMember(2)] public int record;
            [ProtoMember(3)] public int rewardMoney;
            [ProtoMember(4)] public int rewardFeat;
            [ProtoMember(5)] public int rewardHonor;
        }
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Get_History_Union_Top_Res
    {
        [ProtoMember(1)] public List<GS2C_UnionBattle_Get_History_Union_Top_Res.UnionTop> tops = new List<GS2C_UnionBattle_Get_History_Union_Top_Res.UnionTop>();

        [ProtoContract]
        public class UnionTop
        {
            [ProtoMember(1)] public int top;
            [ProtoMember(2)] public string unionName;
            [ProtoMember(3)] public int unionDegree;
            [ProtoMember(4)] public int totalRecord;
        }
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Get_Reward_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int record;
        [ProtoMember(3)] public int rewardFeat;
        [ProtoMember(4)] public int rewardHonor;
        [ProtoMember(5)] public int rewardMoney;
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Get_Seas_List_Res
    {
        [ProtoMember(1)] public List<BI_UnionBattle_Seas_Mes> seas = new List<BI_UnionBattle_Seas_Mes>();
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Get_Seas_Res
    {
        [ProtoMember(1)] public int battleLeaderArenaTop;
        [ProtoMember(2)] public int battleLeaderDegree;
        [ProtoMember(3)] public string battleLeaderImage;
        [ProtoMember(4)] public string battleLeaderName;
        [ProtoMember(5)] public string belongsUnionName;
        [ProtoMember(6)] public int errorCode;
        [ProtoMember(7)] public string seasName;
        [ProtoMember(8)] public int winNumber;
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Get_Union_Top_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<BI_UnionBattle_Union_Top_Mes> tops = new List<BI_UnionBattle_Union_Top_Mes>();
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Info_Res
    {
        [ProtoMember(1)] public int continueSecond;
        [ProtoMember(2)] public int errorCode;
        [ProtoMember(3)] public bool isOpen;
        [ProtoMember(4)] public int nextStatusRemainderSecond;
        [ProtoMember(5)] public int status;
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Knockout_Contend_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool isHaveBattleAnimation;
        [ProtoMember(3)] public bool isProtection;
        [ProtoMember(4)] public bool isWin;
        [ProtoMember(5)] public string oldLeaderName;
        [ProtoMember(6)] public int oldunionId;
        [ProtoMember(7)] public int protectionRemainderSecond;
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Knockout_Get_Against_Res
    {
        [ProtoMember(1)] public int againstId;
        [ProtoMember(2)] public int errorCode;
        [ProtoMember(3)] public List<BI_UnionBattle_Knockout_Seats_Mes> seats = new List<BI_UnionBattle_Knockout_Seats_Mes>();
        [ProtoMember(4)] public int unionId1;
        [ProtoMember(5)] public int unionId2;
        [ProtoMember(6)] public string unionName1;
        [ProtoMember(7)] public string unionName2;
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Knockout_Get_Fighting_Res
    {
        [ProtoMember(1)] public List<BI_UnionBattle_Knockout_Against_Mes> againsts = new List<BI_UnionBattle_Knockout_Against_Mes>();
        [ProtoMember(2)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Notify_End_Res
    {
        [ProtoMember(1)] public int continueSecond;
        [ProtoMember(2)] public int errorCode;
        [ProtoMember(3)] public int nextStatusRemainderSecond;
        [ProtoMember(4)] public List<BI_UnionBattle_Union_Top_Mes> tops = new List<BI_UnionBattle_Union_Top_Mes>();
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Notify_Knockout_End_Res
    {
        [ProtoMember(1)] public List<BI_UnionBattle_Knockout_Against_Mes> againsts = new List<BI_UnionBattle_Knockout_Against_Mes>();
        [ProtoMember(2)] public int continueSecond;
        [ProtoMember(3)] public int errorCode;
        [ProtoMember(4)] public int nextStatusRemainderSecond;
        [ProtoMember(5)] public int status;
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Notify_Knockout_Fighting_Res
    {
        [ProtoMember(1)] public List<BI_UnionBattle_Knockout_Against_Mes> againsts = new List<BI_UnionBattle_Knockout_Against_Mes>();
        [ProtoMember(2)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Notify_Knockout_Seats_Change_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public BI_UnionBattle_Knockout_Seats_Mes seats;
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Notify_Knockout_Start_Res
    {
        [ProtoMember(1)] public List<BI_UnionBattle_Knockout_Against_Mes> againsts = new List<BI_UnionBattle_Knockout_Against_Mes>();
        [ProtoMember(2)] public int continueSecond;
        [ProtoMember(3)] public int errorCode;
        [ProtoMember(4)] public int nextStatusRemainderSecond;
        [ProtoMember(5)] public int status;
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Notify_Seas_Change_Res
    {
        [ProtoMember(1)] public int battleLeaderId;
        [ProtoMember(2)] public string battleLeaderName;
        [ProtoMember(3)] public int belongsUnionId;
        [ProtoMember(4)] public string belongsUnionName;
        [ProtoMember(5)] public int errorCode;
        [ProtoMember(6)] public int seasId;
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Notify_Start_Res
    {
        [ProtoMember(1)] public int continueSecond;
        [ProtoMember(2)] public int errorCode;
        [ProtoMember(3)] public int nextStatusRemainderSecond;
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Quit_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_UnionBattle_Receive_Reward_Res
    {
        [ProtoMember(1)] public int errorCode;
    }
}
