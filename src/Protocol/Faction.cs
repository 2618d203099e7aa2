/*
 * Faction messages: joining and approving applicants, expelling, quitting, transferring the
 * president, creating and dismissing, writing the bulletin, daily donation and gun casting, and
 * paged lists of factions, members, applicants and contribution logs. The shared types are
 * Faction, which nests Faction_Base, Faction_Degree and Faction_Bulletin, and Faction_Member,
 * which embeds a Faction. Faction_Member_Info_Res types errorCode as ErrorCode and
 * Faction_Get_All_Faction_Res has none; every other reply here puts an int errorCode at tag 1.
 * Nested message properties have no initializer and are null when absent, while list properties
 * start empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Faction_Apply_Add_Req
    {
        [ProtoMember(1)] public int factionId { get; set; }
    }

    [ProtoContract]
    public class Faction_Apply_Add_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class Faction_Casting_Guns_Daily_Info_Req
    {
    }

    /// <summary>
    /// Twelve ints, and protobuf-net writes none that are zero. Its first eight tags match
    /// Faction_Donate_Daily_Info_Res one for one, with castingGuns names in place of donate ones.
    /// Decoding these bytes as that class fills those eight fields and skips tags 9 to 12 as
    /// unknown.
    /// </summary>
    [ProtoContract]
    public class Faction_Casting_Guns_Daily_Info_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int castingGunsDegree { get; set; }
        [ProtoMember(3)] public int castingGunsMoney { get; set; }
        [ProtoMember(4)] public int castingGunsIngot { get; set; }
        [ProtoMember(5)] public int receiveMoney { get; set; }
        [ProtoMember(6)] public int receiveFeat { get; set; }
        [ProtoMember(7)] public int receiveFactionContribution { get; set; }
        [ProtoMember(8)] public int receiveFactionExp { get; set; }
        [ProtoMember(9)] public int receiveCastingGunsPoint { get; set; }
        [ProtoMember(10)] public int resultDegree { get; set; }
        [ProtoMember(11)] public int resultCastingGunsPointNowLevel { get; set; }
        [ProtoMember(12)] public int nextLevelCastingGunsPoint { get; set; }
    }

    [ProtoContract]
    public class Faction_Casting_Guns_Req
    {
    }

    /// <summary>
    /// castingGunsDegree is tag 2 as in the daily info reply, but resultDegree is tag 3 here and
    /// tag 10 there, so the same name has different tags across these classes.
    /// </summary>
    [ProtoContract]
    public class Faction_Casting_Guns_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int castingGunsDegree { get; set; }
        [ProtoMember(3)] public int resultDegree { get; set; }
    }

    [ProtoContract]
    public class Faction_Casting_Guns_Result_Req
    {
    }

    /// <summary>
    /// The receive fields match the daily info reply by name but not by tag. For example,
    /// receiveMoney is tag 3 here and tag 5 there.
    /// </summary>
    [ProtoContract]
    public class Faction_Casting_Guns_Result_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int resultDegree { get; set; }
        [ProtoMember(3)] public int receiveMoney { get; set; }
        [ProtoMember(4)] public int receiveFactionContribution { get; set; }
        [ProtoMember(5)] public int receiveFactionExp { get; set; }
    }

    [ProtoContract]
    public class Faction_Create_Req
    {
        [ProtoMember(1)] public string factionName { get; set; }
    }

    [ProtoContract]
    public class Faction_Create_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Null when the reply omits it.
        /// </summary>
        [ProtoMember(2)] public Faction faction { get; set; }
    }

    [ProtoContract]
    public class Faction_Dismiss_Req
    {
    }

    [ProtoContract]
    public class Faction_Dismiss_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class Faction_Donate_Daily_Info_Req
    {
    }

    [ProtoContract]
    public class Faction_Donate_Daily_Info_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int donateDegree { get; set; }
        [ProtoMember(3)] public int donateMoney { get; set; }
        [ProtoMember(4)] public int donateIngot { get; set; }
        [ProtoMember(5)] public int receiveMoney { get; set; }
        [ProtoMember(6)] public int receiveFeat { get; set; }
        [ProtoMember(7)] public int receiveFactionContribution { get; set; }
        [ProtoMember(8)] public int receiveFactionExp { get; set; }
    }

    [ProtoContract]
    public class Faction_Donate_Req
    {
    }

    /// <summary>
    /// donateDegree sits at tag 2, the same slot castingGunsDegree uses in
    /// Faction_Casting_Guns_Res.
    /// </summary>
    [ProtoContract]
    public class Faction_Donate_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int donateDegree { get; set; }
    }

    [ProtoContract]
    public class Faction_Expel_Member_Req
    {
        [ProtoMember(1)] public int expelRoleId { get; set; }
    }

    [ProtoContract]
    public class Faction_Expel_Member_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class Faction_Get_All_Apply_Req
    {
        /// <summary>
        /// startRecordNO and limitRecordNum are tags 1 and 2 here, in Faction_Get_All_Member_Req
        /// and in Faction_View_Contribution_Logs_Req, but tags 2 and 3 in
        /// Faction_Get_All_Faction_Req, which puts factionName first.
        /// </summary>
        [ProtoMember(1)] public int startRecordNO { get; set; }
        [ProtoMember(2)] public int limitRecordNum { get; set; }
    }

    [ProtoContract]
    public class Faction_Get_All_Apply_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Applicants use Faction_Member as their element type, the same type as the member list in
        /// Faction_Get_All_Member_Res.
        /// </summary>
        [ProtoMember(2)] public List<Faction_Member> factionMember { get; set; } = new List<Faction_Member>();
    }

    [ProtoContract]
    public class Faction_Get_All_Faction_Req
    {
        /// <summary>
        /// A null factionName isn't written, so the request then carries only the two ints.
        /// </summary>
        [ProtoMember(1)] public string factionName { get; set; }
        [ProtoMember(2)] public int startRecordNO { get; set; }
        [ProtoMember(3)] public int limitRecordNum { get; set; }
    }

    [ProtoContract]
    public class Faction_Get_All_Faction_Res
    {
        /// <summary>
        /// Two independent repeated fields. The contract doesn't tie the ints in factionId to
        /// entries in faction, and each Faction already carries its own factionId at tag 1.
        /// </summary>
        [ProtoMember(1)] public List<Faction> faction { get; set; } = new List<Faction>();
        [ProtoMember(2)] public List<int> factionId { get; set; } = new List<int>();
    }

    [ProtoContract]
    public class Faction_Get_All_Member_Req
    {
        [ProtoMember(1)] public int startRecordNO { get; set; }
        [ProtoMember(2)] public int limitRecordNum { get; set; }
    }

    [ProtoContract]
    public class Faction_Get_All_Member_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<Faction_Member> factionMember { get; set; } = new List<Faction_Member>();
    }

    [ProtoContract]
    public class Faction_Is_Approve_Req
    {
        [ProtoMember(1)] public int roleId { get; set; }
        /// <summary>
        /// isAgree is omitted when false, so a refusal carries only roleId on the wire.
        /// </summary>
        [ProtoMember(2)] public bool isAgree { get; set; }
    }

    [ProtoContract]
    public class Faction_Is_Approve_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    /// <summary>
    /// faction at tag 6 is written out in full inside each member entry that sets it; the contract
    /// doesn't share one Faction between list entries. lastLoginTime is a long with no unit fixed
    /// by the contract.
    /// </summary>
    [ProtoContract]
    public class Faction_Member
    {
        [ProtoMember(1)] public int roleId { get; set; }
        [ProtoMember(2)] public string roleName { get; set; }
        [ProtoMember(3)] public int roleDegree { get; set; }
        [ProtoMember(4)] public int factionContribution { get; set; }
        [ProtoMember(5)] public long lastLoginTime { get; set; }
        [ProtoMember(6)] public Faction faction { get; set; }
    }

    [ProtoContract]
    public class Faction_Member_Info_Req
    {
    }

    [ProtoContract]
    public class Faction_Member_Info_Res
    {
        /// <summary>
        /// Typed as ErrorCode while most faction replies use int; both encode as the same varint,
        /// so the numeric codes match on the wire.
        /// </summary>
        [ProtoMember(1)] public ErrorCode errorCode { get; set; }
        [ProtoMember(2)] public Faction_Member factionMember { get; set; }
    }

    [ProtoContract]
    public class Faction_Quit_Req
    {
    }

    [ProtoContract]
    public class Faction_Quit_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class Faction_Transfer_President_Req
    {
        [ProtoMember(1)] public int factionRoleId { get; set; }
    }

    [ProtoContract]
    public class Faction_Transfer_President_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class Faction_View_Contribution_Logs_Req
    {
        [ProtoMember(1)] public int startRecordNO { get; set; }
        [ProtoMember(2)] public int limitRecordNum { get; set; }
    }

    [ProtoContract]
    public class Faction_View_Contribution_Logs_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<Faction_Contribution> factionContribution { get; set; } = new List<Faction_Contribution>();
        /// <summary>
        /// One contribution log row. createTime is a long with no unit fixed by the contract, and
        /// admiralName is null when omitted.
        /// </summary>
        [ProtoContract]
        public class Faction_Contribution
        {
            [ProtoMember(1)] public int roleId { get; set; }
            [ProtoMember(2)] public string admiralName { get; set; }
            [ProtoMember(3)] public long createTime { get; set; }
            [ProtoMember(4)] public int receiveFeat { get; set; }
            [ProtoMember(5)] public int receiveFactionContribution { get; set; }
            [ProtoMember(6)] public int receiveFactionExp { get; set; }
        }
    }

    [ProtoContract]
    public class Faction_Write_Bulletin_Req
    {
        /// <summary>
        /// Sent as a plain string; the reply returns only an errorCode, not the stored bulletin.
        /// </summary>
        [ProtoMember(1)] public string bulletinInfo { get; set; }
    }

    [ProtoContract]
    public class Faction_Write_Bulletin_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    /// <summary>
    /// Used by the create reply, faction lists and members. Its three nested parts have no
    /// initializers, so any of factionBase, factionDegree and factionBulletin can be null after
    /// decoding if the sender left it out; check each before use.
    /// </summary>
    [ProtoContract]
    public class Faction
    {
        [ProtoMember(1)] public int factionId { get; set; }
        [ProtoMember(2)] public int factionCurrentNumber { get; set; }
        [ProtoMember(3)] public Faction_Base factionBase { get; set; }
        [ProtoMember(4)] public Faction_Degree factionDegree { get; set; }
        [ProtoMember(5)] public Faction_Bulletin factionBulletin { get; set; }
        [ProtoContract]
        public class Faction_Base
        {
            [ProtoMember(1)] public string factionName { get; set; }
            [ProtoMember(2)] public int factionRoleId { get; set; }
            [ProtoMember(3)] public string factionRoleName { get; set; }
        }

        [ProtoContract]
        public class Faction_Degree
        {
            /// <summary>
            /// Shares its name with Faction.factionDegree, so code reaches this int as
            /// faction.factionDegree.factionDegree.
            /// </summary>
            [ProtoMember(1)] public int factionDegree { get; set; }
            [ProtoMember(2)] public int factionExp { get; set; }
            [ProtoMember(3)] public int nextLevelExp { get; set; }
            [ProtoMember(4)] public int factionMaxNumber { get; set; }
        }

        [ProtoContract]
        public class Faction_Bulletin
        {
            /// <summary>
            /// Likewise reached as faction.factionBulletin.factionBulletin, and null when the text
            /// wasn't sent.
            /// </summary>
            [ProtoMember(1)] public string factionBulletin { get; set; }
        }
    }
}
