/*
 * Contracts for listing copies by sea and for requesting a copy's fall. GS2C_Copy_List_Res returns
 * a list of Copy_Res entries, each with ingot, money and oil consumes, a score and two flags.
 * GS2C_Copy_Fall_Res wraps a nested CopyFall with contribution, money and technology, plus a
 * copyScore.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Copy_Fall_Req
    {
        [ProtoMember(1)] public int copyId { get; set; }
        [ProtoMember(2)] public int roleId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Copy_List_Req
    {
        /// <summary>
        /// roleID here and roleId in C2GS_Copy_Fall_Req differ only in casing. The wire uses tags,
        /// not names, so the bytes are unaffected.
        /// </summary>
        [ProtoMember(1)] public int roleID { get; set; }
        [ProtoMember(2)] public int seaID { get; set; }
    }

    [ProtoContract]
    public class Copy_Res
    {
        [ProtoMember(1)] public int copyID { get; set; }
        [ProtoMember(2)] public int copyIngotConsume { get; set; }
        [ProtoMember(3)] public int copyMoneyConsume { get; set; }
        [ProtoMember(4)] public int copyOilConsume { get; set; }
        [ProtoMember(5)] public int copyScore { get; set; }
        /// <summary>
        /// protobuf-net omits false bools, so an entry whose isEnter and isRaids are both false
        /// carries neither field.
        /// </summary>
        [ProtoMember(6)] public bool isEnter { get; set; }
        [ProtoMember(7)] public bool isRaids { get; set; }
    }

    [ProtoContract]
    public class GS2C_Copy_Fall_Res
    {
        /// <summary>
        /// Has no initializer, so copyFall is null when the sender omits it; check it before
        /// reading contribution, money or technology.
        /// </summary>
        [ProtoMember(1)] public GS2C_Copy_Fall_Res.CopyFall copyFall { get; set; }
        [ProtoMember(2)] public int copyScore { get; set; }
        [ProtoMember(3)] public int errorCode { get; set; }
        [ProtoContract]
        public class CopyFall
        {
            [ProtoMember(1)] public int contribution { get; set; }
            [ProtoMember(2)] public int money { get; set; }
            [ProtoMember(3)] public int technology { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_Copy_List_Res
    {
        /// <summary>
        /// Starts empty, so a reply with no copies decodes to an empty list, not null.
        /// </summary>
        [ProtoMember(1)] public List<Copy_Res> copyRes { get; set; } = new List<Copy_Res>();
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public int seaID { get; set; }
    }
}
