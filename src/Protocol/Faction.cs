using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Faction_Apply_Add_Req
    {
        [ProtoMember(1)] public int factionId;
    }

    [ProtoContract]
    public class Faction_Apply_Add_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class Faction_Casting_Guns_Daily_Info_Req
    {
    }

    [ProtoContract]
    public class Faction_Casting_Guns_Daily_Info_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int castingGunsDegree;
        [ProtoMember(3)] public int castingGunsMoney;
        [ProtoMember(4)] public int castingGunsIngot;
        [ProtoMember(5)] public int receiveMoney;
        [ProtoMember(6)] public int receiveFeat;
        [ProtoMember(7)] public int receiveFactionContribution;
        [ProtoMember(8)] public int receiveFactionExp;
        [ProtoMember(9)] public int receiveCastingGunsPoint;
        [ProtoMember(10)] public int resultDegree;
        [ProtoMember(11)] public int resultCastingGunsPointNowLevel;
        [ProtoMember(12)] public int nextLevelCastingGunsPoint;
    }

    [ProtoContract]
    public class Faction_Casting_Guns_Req
    {
    }

    [ProtoContract]
    public class Faction_Casting_Guns_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int castingGunsDegree;
        [ProtoMember(3)] public int resultDegree;
    }

    [ProtoContract]
    public class Faction_Casting_Guns_Result_Req
    {
    }

    [ProtoContract]
    public class Faction_Casting_Guns_Result_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int resultDegree;
        [ProtoMember(3)] public int receiveMoney;
        [ProtoMember(4)] public int receiveFactionContribution;
        [ProtoMember(5)] public int receiveFactionExp;
    }

    [ProtoContract]
    public class Faction_Create_Req
    {
        [ProtoMember(1)] public string factionName;
    }

    [ProtoContract]
    public class Faction_Create_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public Faction faction;
    }

    [ProtoContract]
    public class Faction_Dismiss_Req
    {
    }

    [ProtoContract]
    public class Faction_Dismiss_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class Faction_Donate_Daily_Info_Req
    {
    }

    [ProtoContract]
    public class Faction_Donate_Daily_Info_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int donateDegree;
        [ProtoMember(3)] public int donateMoney;
        [ProtoMember(4)] public int donateIngot;
        [ProtoMember(5)] public int receiveMoney;
        [ProtoMember(6)] public int receiveFeat;
        [ProtoMember(7)] public int receiveFactionContribution;
        [ProtoMember(8)] public int receiveFactionExp;
    }

    [ProtoContract]
    public class Faction_Donate_Req
    {
    }

    [ProtoContract]
    public class Faction_Donate_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int donateDegree;
    }

    [ProtoContract]
    public class Faction_Expel_Member_Req
    {
        [ProtoMember(1)] public int expelRoleId;
    }

    [ProtoContract]
    public class Faction_Expel_Member_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class Faction_Get_All_Apply_Req
    {
        [ProtoMember(1)] public int startRecordNO;
        [ProtoMember(2)] public int limitRecordNum;
    }

    [ProtoContract]
    public class Faction_Get_All_Apply_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Faction_Member> factionMember = new List<Faction_Member>();
    }

    [ProtoContract]
    public class Faction_Get_All_Faction_Req
    {
        [ProtoMember(1)] public string factionName;
        [ProtoMember(2)] public int startRecordNO;
        [ProtoMember(3)] public int limitRecordNum;
    }

    [ProtoContract]
    public class Faction_Get_All_Faction_Res
    {
        [ProtoMember(1)] public List<Faction> faction = new List<Faction>();
        [ProtoMember(2)] public List<int> factionId = new List<int>();
    }

    [ProtoContract]
    public class Faction_Get_All_Member_Req
    {
        [ProtoMember(1)] public int startRecordNO;
        [ProtoMember(2)] public int limitRecordNum;
    }

    [ProtoContract]
    public class Faction_Get_All_Member_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Faction_Member> factionMember = new List<Faction_Member>();
    }

    [ProtoContract]
    public class Faction_Is_Approve_Req
    {
        [ProtoMember(1)] public int roleId;
        [ProtoMember(2)] public bool isAgree;
    }

    [ProtoContract]
    public class Faction_Is_Approve_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class Faction_Member
    {
        [ProtoMember(1)] public int roleId;
        [ProtoMember(2)] public string roleName;
        [ProtoMember(3)] public int roleDegree;
        [ProtoMember(4)] public int factionContribution;
        [ProtoMember(5)] public long lastLoginTime;
        [ProtoMember(6)] public Faction faction;
    }

    [ProtoContract]
    public class Faction_Member_Info_Req
    {
    }

    [ProtoContract]
    public class Faction_Member_Info_Res
    {
        [ProtoMember(1)] public ErrorCode errorCode;
        [ProtoMember(2)] public Faction_Member factionMember;
    }

    [ProtoContract]
    public class Faction_Quit_Req
    {
    }

    [ProtoContract]
    public class Faction_Quit_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class Faction_Transfer_President_Req
    {
        [ProtoMember(1)] public int factionRoleId;
    }

    [ProtoContract]
    public class Faction_Transfer_President_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class Faction_View_Contribution_Logs_Req
    {
        [ProtoMember(1)] public int startRecordNO;
        [ProtoMember(2)] public int limitRecordNum;
    }

    [ProtoContract]
    public class Faction_View_Contribution_Logs_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Faction_Contribution> factionContribution = new List<Faction_Contribution>();

        [ProtoContract]
        public class Faction_Contribution
        {
            [ProtoMember(1)] public int roleId;
            [ProtoMember(2)] public string admiralName;
            [ProtoMember(3)] public long createTime;
            [ProtoMember(4)] public int receiveFeat;
            [ProtoMember(5)] public int receiveFactionContribution;
            [ProtoMember(6)] public int receiveFactionExp;
        }
    }

    [ProtoContract]
    public class Faction_Write_Bulletin_Req
    {
        [ProtoMember(1)] public string bulletinInfo;
    }

    [ProtoContract]
    public class Faction_Write_Bulletin_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class Faction
    {
        [ProtoMember(1)] public int factionId;
        [ProtoMember(2)] public int factionCurrentNumber;
        [ProtoMember(3)] public Faction_Base factionBase;
        [ProtoMember(4)] public Faction_Degree factionDegree;
        [ProtoMember(5)] public Faction_Bulletin factionBulletin;

        [ProtoContract]
        public class Faction_Base
        {
            [ProtoMember(1)] public string factionName;
            [ProtoMember(2)] public int factionRoleId;
            [ProtoMember(3)] public string factionRoleName;
        }

        [ProtoContract]
        public class Faction_Degree
        {
            [ProtoMember(1)] public int factionDegree;
            [ProtoMember(2)] public int factionExp;
            [ProtoMember(3)] public int nextLevelExp;
            [ProtoMember(4)] public int factionMaxNumber;
        }

        [ProtoContract]
        public class Faction_Bulletin
        {
            [ProtoMember(1)] public string factionBulletin;
        }
    }
}
