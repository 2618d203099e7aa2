/*
 * Declares protobuf-net contracts for a nearby-friend list: the request sends an offset and the
 * response returns entries, an error code and an offset.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Nearby_Friend_List_Req
    {
        [ProtoMember(1)] public int offset { get; set; }
    }

    [ProtoContract]
    public class GS2C_Nearby_Friend_List_Res
    {
        [ProtoMember(1)] public ErrorCode errorCode { get; set; }
        [ProtoMember(2)] public List<Nearby_Friend_Res> friendRes { get; set; } = new List<Nearby_Friend_Res>();
        [ProtoMember(3)] public int offset { get; set; }
    }

    /// <summary>
    /// Same fields as Friend_Res but under different tag numbers, so the two cannot be decoded as
    /// each other.
    /// </summary>
    [ProtoContract]
    public class Nearby_Friend_Res
    {
        [ProtoMember(1)] public int roleId { get; set; }
        [ProtoMember(2)] public string Admiral_Name { get; set; }
        [ProtoMember(3)] public string Admiral_Avatar { get; set; }
        [ProtoMember(4)] public int level { get; set; }
        [ProtoMember(5)] public int Arena_Ranking { get; set; }
        [ProtoMember(6)] public string location { get; set; }
    }
}
