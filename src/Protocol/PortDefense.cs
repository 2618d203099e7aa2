/*
 * Declares protobuf-net contracts for port defense teams: requests to enter, list ports and teams,
 * create, join and leave teams, remove members and battle, plus the matching responses and notify
 * messages. Two shared records are reused across them: BI_PortDefense_Team_Mes describes a team
 * and BI_PortDefense_Team_Member_Mes describes a member. They appear singly in the create and
 * member-status messages, and as lists in the enter, team-list and enter-team responses. Teams are
 * addressed by teamID and members by memberID.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class BI_PortDefense_Team_Member_Mes
    {
        [ProtoMember(1)] public string admiralAvatar { get; set; }
        [ProtoMember(2)] public int admiralDegree { get; set; }
        [ProtoMember(3)] public string admiralName { get; set; }
        [ProtoMember(4)] public bool isTeamLeader { get; set; }
        /// <summary>
        /// memberID and roleID are separate ints. The delete and exit-team requests address members
        /// by memberID, while teamLeaderRoleId in the member-status notify is a role id.
        /// </summary>
        [ProtoMember(5)] public int memberID { get; set; }
        [ProtoMember(6)] public int roleID { get; set; }
    }

    [ProtoContract]
    public class BI_PortDefense_Team_Mes
    {
        [ProtoMember(1)] public int attackAddition { get; set; }
        [ProtoMember(2)] public int fortDegree { get; set; }
        [ProtoMember(3)] public int portID { get; set; }
        [ProtoMember(4)] public int teamID { get; set; }
        [ProtoMember(5)] public string teamLeaderName { get; set; }
        /// <summary>
        /// teamMemberNumber is sent as its own int and is not derived from a member list, because
        /// this record holds no members.
        /// </summary>
        [ProtoMember(6)] public int teamMemberNumber { get; set; }
        /// <summary>
        /// teamStatus is a bare int. Like other ints here, it is not written when 0.
        /// </summary>
        [ProtoMember(7)] public int teamStatus { get; set; }
    }

    [ProtoContract]
    public class C2GS_PortDefense_Battle_Team_Req
    {
        [ProtoMember(1)] public int teamID { get; set; }
    }

    [ProtoContract]
    public class C2GS_PortDefense_Buy_Inspire_Req
    {
        [ProtoMember(1)] public int buyType { get; set; }
    }

    [ProtoContract]
    public class C2GS_PortDefense_Create_Team_Req
    {
        [ProtoMember(1)] public int portID { get; set; }
    }

    [ProtoContract]
    public class C2GS_PortDefense_Delete_Member_Req
    {
        /// <summary>
        /// Carries the same memberID and teamID pair as the exit-team request, at the same tags 1
        /// and 2.
        /// </summary>
        [ProtoMember(1)] public int memberID { get; set; }
        [ProtoMember(2)] public int teamID { get; set; }
    }

    [ProtoContract]
    public class C2GS_PortDefense_Enter_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortDefense_Enter_Team_Req
    {
        [ProtoMember(1)] public int teamID { get; set; }
    }

    [ProtoContract]
    public class C2GS_PortDefense_Exit_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortDefense_Exit_Team_Req
    {
        [ProtoMember(1)] public int memberID { get; set; }
        [ProtoMember(2)] public int teamID { get; set; }
    }

    [ProtoContract]
    public class C2GS_PortDefense_Get_Ports_Req
    {
    }

    [ProtoContract]
    public class C2GS_PortDefense_Get_Teams_Req
    {
        /// <summary>
        /// beginIndex and upOrDown are plain ints, and the contract enforces no range on them. An
        /// upOrDown of 0 is omitted on the wire and reads back as 0.
        /// </summary>
        [ProtoMember(1)] public int beginIndex { get; set; }
        [ProtoMember(2)] public int upOrDown { get; set; }
    }

    [ProtoContract]
    public class C2GS_PortDefense_IsBegin_Req
    {
    }

    [ProtoContract]
    public class GS2C_PortDefense_Battle_Team_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortDefense_Buy_Inspire_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int totalInspire { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortDefense_Create_Team_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// member and team are nested messages that stay null if omitted, so readers should check
        /// both for null.
        /// </summary>
        [ProtoMember(2)] public BI_PortDefense_Team_Member_Mes member { get; set; }
        [ProtoMember(3)] public BI_PortDefense_Team_Mes team { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortDefense_Delete_Member_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortDefense_Enter_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int inspire { get; set; }
        /// <summary>
        /// teams decodes to an empty list when absent. The team-list response uses the same
        /// BI_PortDefense_Team_Mes element type.
        /// </summary>
        [ProtoMember(3)] public List<BI_PortDefense_Team_Mes> teams { get; set; } = new List<BI_PortDefense_Team_Mes>();
    }

    [ProtoContract]
    public class GS2C_PortDefense_Enter_Team_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<BI_PortDefense_Team_Member_Mes> teamMembers { get; set; } = new List<BI_PortDefense_Team_Member_Mes>();
    }

    [ProtoContract]
    public class GS2C_PortDefense_Exit_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortDefense_Exit_Team_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortDefense_Get_Ports_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<GS2C_PortDefense_Get_Ports_Res.Port_Info> ports { get; set; } = new List<GS2C_PortDefense_Get_Ports_Res.Port_Info>();
        /// <summary>
        /// Nested only for scoping. Each port is a sub-message made of flourish and portID.
        /// </summary>
        [ProtoContract]
        public class Port_Info
        {
            [ProtoMember(1)] public int flourish { get; set; }
            [ProtoMember(2)] public int portID { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_PortDefense_Get_Teams_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<BI_PortDefense_Team_Mes> teams { get; set; } = new List<BI_PortDefense_Team_Mes>();
    }

    [ProtoContract]
    public class GS2C_PortDefense_IsBegin_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public bool isOpen { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortDefense_Notify_Battle_Open_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortDefense_Notify_Battle_Result_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortDefense_Notify_Close_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortDefense_Notify_Member_Status_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// status is a bare int with no enum here. teamMember stays null if the sender leaves it
        /// out.
        /// </summary>
        [ProtoMember(2)] public int status { get; set; }
        [ProtoMember(3)] public int teamLeaderRoleId { get; set; }
        [ProtoMember(4)] public BI_PortDefense_Team_Member_Mes teamMember { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortDefense_Notify_Open_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_PortDefense_Notify_Team_Status_Res
    {
        /// <summary>
        /// Like the open, close and battle notify contracts, it holds only errorCode.
        /// </summary>
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
