/*
 * Declares protobuf-net contracts for ranks. One query per role returns rank, feat and skill ids,
 * and one query per rankType returns Rank_Detail rows. A further response reports whether a rank
 * package can be received.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Rank_Info_Req
    {
        [ProtoMember(1)] public int roleId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Rank_List_Req
    {
        [ProtoMember(1)] public int rankType { get; set; }
    }

    [ProtoContract]
    public class GS2C_Rank_Info_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int rank { get; set; }
        [ProtoMember(3)] public int currentFeat { get; set; }
        [ProtoMember(4)] public int rankFeat { get; set; }
        [ProtoMember(5)] public int skillId { get; set; }
        /// <summary>
        /// The skill id is followed by two more skill slots at tags 6 and 7.
        /// </summary>
        [ProtoMember(6)] public int skill_bak_1st { get; set; }
        [ProtoMember(7)] public int skill_bak_2nd { get; set; }
    }

    [ProtoContract]
    public class GS2C_Rank_List_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Returns a rankType alongside the rows, so the response itself states which ranking it
        /// holds.
        /// </summary>
        [ProtoMember(2)] public int rankType { get; set; }
        [ProtoMember(3)] public List<Rank_Detail> rankDetail { get; set; } = new List<Rank_Detail>();
    }

    [ProtoContract]
    public class GS2C_Rank_Package_Send_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public bool rankPackageCanReceive { get; set; }
    }

    /// <summary>
    /// One row of GS2C_Rank_List_Res.rankDetail.
    /// </summary>
    [ProtoContract]
    public class Rank_Detail
    {
        [ProtoMember(1)] public int rankID { get; set; }
        [ProtoMember(2)] public int roleID { get; set; }
        [ProtoMember(3)] public string admiralName { get; set; }
        [ProtoMember(4)] public int rankValue1 { get; set; }
        [ProtoMember(5)] public int rankValue2 { get; set; }
        [ProtoMember(6)] public int deviceModel { get; set; }
    }
}
