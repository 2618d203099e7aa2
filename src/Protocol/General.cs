/*
 * Declares protobuf-net contracts for managing generals: listing harbor generals for a sea,
 * recruiting, leaving and recalling them, opening equipment packs, using pharmacy items, and
 * fostering attributes. Most responses echo both generalId and generalListId, so a result can be
 * matched on either identifier. Two foster responses share an identical layout of mod and total
 * values for three attributes. Each ProtoMember number is the wire tag; renaming a property keeps
 * the wire format, renumbering breaks it.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_General_Foster_Modify_Req
    {
        [ProtoMember(1)] public int generalId { get; set; }
        [ProtoMember(2)] public int roleId { get; set; }
        [ProtoMember(3)] public int type { get; set; }
    }

    [ProtoContract]
    public class C2GS_General_Foster_Save_Req
    {
        [ProtoMember(1)] public int generalId { get; set; }
        [ProtoMember(2)] public int roleId { get; set; }
    }

    [ProtoContract]
    public class General_GetHarborGeneral_Req
    {
        [ProtoMember(1)] public int seaId { get; set; }
    }

    /// <summary>
    /// Harbor generals arrive split into three lists, aircraftCarriers, artilleries and submarines,
    /// each of HarborGeneralItem; all start empty, so a missing category reads as an empty list.
    /// </summary>
    [ProtoContract]
    public class General_GetHarborGeneral_Res
    {
        [ProtoMember(1)] public List<General_GetHarborGeneral_Res.HarborGeneralItem> aircraftCarriers { get; set; } = new List<General_GetHarborGeneral_Res.HarborGeneralItem>();
        [ProtoMember(2)] public List<General_GetHarborGeneral_Res.HarborGeneralItem> artilleries { get; set; } = new List<General_GetHarborGeneral_Res.HarborGeneralItem>();
        [ProtoMember(3)] public int errorCode { get; set; }
        /// <summary>
        /// maxGeneralNumber and recruitGeneralNumber are independent ints; the contract itself does
        /// not enforce that one stays at or below the other.
        /// </summary>
        [ProtoMember(4)] public int maxGeneralNumber { get; set; }
        [ProtoMember(5)] public int recruitGeneralNumber { get; set; }
        [ProtoMember(6)] public List<General_GetHarborGeneral_Res.HarborGeneralItem> submarines { get; set; } = new List<General_GetHarborGeneral_Res.HarborGeneralItem>();
        /// <summary>
        /// Each entry bundles identifiers (generalId, generalListId, avatar), three attribute
        /// scores, a skill id list, three need values and a status code.
        /// </summary>
        [ProtoContract]
        public class HarborGeneralItem
        {
            [ProtoMember(1)] public string generalAvatar { get; set; }
            [ProtoMember(2)] public int generalChivalrous { get; set; }
            [ProtoMember(3)] public int generalCommand { get; set; }
            [ProtoMember(4)] public int generalDegree { get; set; }
            [ProtoMember(5)] public int generalId { get; set; }
            [ProtoMember(6)] public int generalIntelligence { get; set; }
            [ProtoMember(7)] public int generalListId { get; set; }
            /// <summary>
            /// A repeated int field that starts empty; protobuf-net appends decoded values to an
            /// existing list, so merging into a reused instance accumulates skills.
            /// </summary>
            [ProtoMember(8)] public List<int> generalSkill { get; set; } = new List<int>();
            [ProtoMember(9)] public int needIngot { get; set; }
            [ProtoMember(10)] public int needMoney { get; set; }
            [ProtoMember(11)] public int needRank { get; set; }
            [ProtoMember(12)] public int status { get; set; }
        }
    }

    /// <summary>
    /// No members, so the request encodes to zero bytes; the answer carries Role_General entries in
    /// General_Info_Res.
    /// </summary>
    [ProtoContract]
    public class General_Info_Req
    {
    }

    [ProtoContract]
    public class General_Info_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<Role_General> roleGeneral { get; set; } = new List<Role_General>();
    }

    /// <summary>
    /// Leave and recall requests name the general by generalListId, while the recruit request uses
    /// generalId plus seaId.
    /// </summary>
    [ProtoContract]
    public class General_Leave_Req
    {
        [ProtoMember(1)] public int generalListId { get; set; }
    }

    [ProtoContract]
    public class General_Leave_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int generalId { get; set; }
        [ProtoMember(3)] public int generalListId { get; set; }
    }

    /// <summary>
    /// Names the general by generalListId and the pack slot by serialNumber, the same field name
    /// Item_Pack uses for a slot.
    /// </summary>
    [ProtoContract]
    public class General_Open_Equipment_Pack_Req
    {
        [ProtoMember(1)] public int generalListId { get; set; }
        [ProtoMember(2)] public int serialNumber { get; set; }
    }

    [ProtoContract]
    public class General_Open_Equipment_Pack_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class General_Recall_Req
    {
        [ProtoMember(1)] public int generalListId { get; set; }
    }

    [ProtoContract]
    public class General_Recall_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int generalId { get; set; }
        [ProtoMember(3)] public int generalListId { get; set; }
    }

    [ProtoContract]
    public class General_Recruit_Req
    {
        [ProtoMember(1)] public int generalId { get; set; }
        [ProtoMember(2)] public int seaId { get; set; }
    }

    [ProtoContract]
    public class General_Recruit_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int generalId { get; set; }
        [ProtoMember(3)] public int generalListId { get; set; }
    }

    [ProtoContract]
    public class General_Use_Pharmacy_Req
    {
        [ProtoMember(1)] public int generalListId { get; set; }
        [ProtoMember(2)] public int itemId { get; set; }
    }

    [ProtoContract]
    public class General_Use_Pharmacy_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    /// <summary>
    /// This and the saved response below use the same tags 1 to 8 for errorCode, generalId and the
    /// mod and total values of chivalrous, command and intelligence, so their layouts are
    /// interchangeable.
    /// </summary>
    [ProtoContract]
    public class GS2C_General_Foster_Next_Mod_Attibute_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int generalId { get; set; }
        [ProtoMember(3)] public int modChivalrous { get; set; }
        [ProtoMember(4)] public int modCommand { get; set; }
        [ProtoMember(5)] public int modIntelligence { get; set; }
        [ProtoMember(6)] public int totalChivalrous { get; set; }
        [ProtoMember(7)] public int totalCommand { get; set; }
        [ProtoMember(8)] public int totalIntelligence { get; set; }
    }

    [ProtoContract]
    public class GS2C_General_Foster_Saved_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int generalId { get; set; }
        [ProtoMember(3)] public int modChivalrous { get; set; }
        [ProtoMember(4)] public int modCommand { get; set; }
        [ProtoMember(5)] public int modIntelligence { get; set; }
        [ProtoMember(6)] public int totalChivalrous { get; set; }
        [ProtoMember(7)] public int totalCommand { get; set; }
        [ProtoMember(8)] public int totalIntelligence { get; set; }
    }
}
