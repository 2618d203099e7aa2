/*
 * Contracts for exploring: auto, manual, refresh, skip, skip cost and start. Four replies, manual,
 * refresh, skip and start, put currentExploreId at tag 1, errorCode at 2, an Explore_Fall at 3 and
 * farthestExploreId at 4. Explore_Auto_Res instead has errorCode at 1 and a list of falls at 2.
 * Explore_Fall declares no members.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Explore_Auto_Req
    {
        [ProtoMember(1)] public int endExploreId { get; set; }
        [ProtoMember(2)] public int startExploreId { get; set; }
    }

    [ProtoContract]
    public class Explore_Auto_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Each element is still written as a zero-length sub-message even though Explore_Fall is
        /// empty, so the number of falls survives the trip.
        /// </summary>
        [ProtoMember(2)] public List<Explore_Fall> exploreFall { get; set; } = new List<Explore_Fall>();
    }

    /// <summary>
    /// No members, so an instance serializes to zero bytes. As a field it is still written as an
    /// empty sub-message, so a set value decodes non-null and an unset one stays null.
    /// </summary>
    [ProtoContract]
    public class Explore_Fall
    {
    }

    [ProtoContract]
    public class Explore_Manual_Req
    {
    }

    [ProtoContract]
    public class Explore_Manual_Res
    {
        [ProtoMember(1)] public int currentExploreId { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public Explore_Fall exploreFall { get; set; }
        [ProtoMember(4)] public int farthestExploreId { get; set; }
        /// <summary>
        /// Manual replies add isBattle and isBattleWin at tags 5 and 6; both are omitted when
        /// false.
        /// </summary>
        [ProtoMember(5)] public bool isBattle { get; set; }
        [ProtoMember(6)] public bool isBattleWin { get; set; }
    }

    [ProtoContract]
    public class Explore_Refresh_Req
    {
    }

    [ProtoContract]
    public class Explore_Refresh_Res
    {
        [ProtoMember(1)] public int currentExploreId { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public Explore_Fall exploreFall { get; set; }
        [ProtoMember(4)] public int farthestExploreId { get; set; }
    }

    [ProtoContract]
    public class Explore_Skip_Cost_Req
    {
    }

    [ProtoContract]
    public class Explore_Skip_Cost_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int skipCost { get; set; }
    }

    [ProtoContract]
    public class Explore_Skip_Req
    {
    }

    /// <summary>
    /// Same layout as Explore_Refresh_Res, and Explore_Start_Res adds refreshCount at tag 5 on top
    /// of it.
    /// </summary>
    [ProtoContract]
    public class Explore_Skip_Res
    {
        [ProtoMember(1)] public int currentExploreId { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public Explore_Fall exploreFall { get; set; }
        [ProtoMember(4)] public int farthestExploreId { get; set; }
    }

    [ProtoContract]
    public class Explore_Start_Req
    {
    }

    [ProtoContract]
    public class Explore_Start_Res
    {
        [ProtoMember(1)] public int currentExploreId { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public Explore_Fall exploreFall { get; set; }
        [ProtoMember(4)] public int farthestExploreId { get; set; }
        [ProtoMember(5)] public int refreshCount { get; set; }
    }
}
