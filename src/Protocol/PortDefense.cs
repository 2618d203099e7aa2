using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class BI_PortDefense_Team_Member_Mes
    {
        [ProtoMember(1)] public string admiralAvatar;
        [ProtoMember(2)] public int admiralDegree;
        [ProtoMember(3)] public string admiralName;
        [ProtoMember(4)] public bool isTeamLeader;
        [ProtoMember(5)] public int memberID;
        [ProtoMember(6)] public int roleID;
    }

    [ProtoContract]
    public class BI_PortDefense_Team_Mes
    {
        [ProtoMember(1)] public int attackAddition;
        [ProtoMember(2)] public int fortDegree;
        [ProtoMember(3)] public int portID;
        [ProtoMember(4)] public int teamID;
        [ProtoMember(5)] public string teamLeaderName;
        [ProtoMember(6)] public int teamMemberNumber;
        [ProtoMember(7)] public int teamStatus;
    }

    [ProtoContract]
    public class C2GS_PortDefense_Battle_Team_Req
    {
        [ProtoMember(1)] public int teamID;
    }

    [ProtoContract]
    public class C2GS_PortDefense_Buy_Inspire_Req
    {
        [ProtoMember(1)] public int buyType;
    }

    [ProtoContract]
    public class C2GS_PortDefense_Create_Team_Req
    {
        [ProtoMember(1)] public int portID;
    }

    [ProtoContract]
    public class C2GS_PortDefense_Delete_Member_Req
    {
        [ProtoMember(1)] public int memberID;
        [ProtoMember(2)] public int teamID;
    }

    [ProtoContract]
    public class C2GS_PortDefense_Enter_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortDefense_Enter_Team_Req
    {
        [ProtoMember(1)] public int teamID;
    }

    [ProtoContract]
    public class C2GS_PortDefense_Exit_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortDefense_Exit_Team_Req
    {
        [ProtoMember(1)] public int memberID;
        [ProtoMember(2)] public int teamID;
    }

    [ProtoContract]
    public class C2GS_PortDefense_Get_Ports_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortDefense_Get_Teams_Req
    {
        [ProtoMember(1)] public int beginIndex;
        [ProtoMember(2)] public int upOrDown;
    }

    [ProtoContract]
    public class C2GS_PortDefense_IsBegin_Req
    {
    }

    [ProtoContract]
    public class GS2C_PortDefense_Battle_Team_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_PortDefense_Buy_Inspire_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int totalInspire;
    }

    [ProtoContract]
    public class GS2C_PortDefense_Create_Team_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public BI_PortDefense_Team_Member_Mes member;
        [ProtoMember(3)] public BI_PortDefense_Team_Mes team;
    }

    [ProtoContract]
    public class GS2C_PortDefense_Delete_Member_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_PortDefense_Enter_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int inspire;
        [ProtoMember(3)] public List<BI_PortDefense_Team_Mes> teams = new List<BI_PortDefense_Team_Mes>();
    }

    [ProtoContract]
    public class GS2C_PortDefense_Enter_Team_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<BI_PortDefense_Team_Member_Mes> teamMembers = new List<BI_PortDefense_Team_Member_Mes>();
    }

    [ProtoContract]
    public class GS2C_PortDefense_Exit_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_PortDefense_Exit_Team_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_PortDefense_Get_Ports_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<GS2C_PortDefense_Get_Ports_Res.Port_Info> ports = new List<GS2C_PortDefense_Get_Ports_Res.Port_Info>();

        [ProtoContract]
        public class Port_Info
        {
            [ProtoMember(1)] public int flourish;
            [ProtoMember(2)] public int portID;
        }
    }

    [ProtoContract]
    public class GS2C_PortDefense_Get_Teams_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<BI_PortDefense_Team_Mes> teams = new List<BI_PortDefense_Team_Mes>();
    }

    [ProtoContract]
    public class GS2C_PortDefense_IsBegin_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool isOpen;
    }

    [ProtoContract]
    public class GS2C_PortDefense_Notify_Battle_Open_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_PortDefense_Notify_Battle_Result_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_PortDefense_Notify_Close_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_PortDefense_Notify_Member_Status_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int status;
        [ProtoMember(3)] public int teamLeaderRoleId;
        [ProtoMember(4)] public BI_PortDefense_Team_Member_Mes teamMember;
    }

    [ProtoContract]
    public class GS2C_PortDefense_Notify_Open_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_PortDefense_Notify_Team_Status_Res
    {
        [ProtoMember(1)] public int errorCode;
    }
}
