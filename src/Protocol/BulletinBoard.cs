/*
 * An empty request and a reply holding a list of title/content bulletins plus an errorCode.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_BulletinBoard_Get_List_Req
    {
    }

    [ProtoContract]
    public class GS2C_BulletinBoard_Get_List_Res
    {
        /// <summary>
        /// The list is tag 1 and errorCode is tag 2. The list starts empty, so a reply with no
        /// bulletins decodes to an empty list.
        /// </summary>
        [ProtoMember(1)] public List<GS2C_BulletinBoard_Get_List_Res.BulletinBoardInfo> bulletins { get; set; } = new List<GS2C_BulletinBoard_Get_List_Res.BulletinBoardInfo>();
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoContract]
        public class BulletinBoardInfo
        {
            [ProtoMember(1)] public string content { get; set; }
            [ProtoMember(2)] public string title { get; set; }
        }
    }
}
