/*
 * Contracts for listing activities, fetching one activity's content and claiming an item within
 * it. The list reply gives activityId and title pairs, a content request sends one activityId
 * back, and a receive request sends an activityItemId taken from the details of the content reply.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Activity_Get_Content_Req
    {
        [ProtoMember(1)] public int activityId { get; set; }
    }

    /// <summary>
    /// Has no members, so it serializes to zero bytes.
    /// </summary>
    [ProtoContract]
    public class C2GS_Activity_Get_List_Req
    {
    }

    [ProtoContract]
    public class C2GS_Activity_Receive_Req
    {
        [ProtoMember(1)] public int activityItemId { get; set; }
    }

    [ProtoContract]
    public class GS2C_Activity_Get_Content_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int activityId { get; set; }
        /// <summary>
        /// beginTime and endTime are plain strings, and this contract fixes no format for them.
        /// </summary>
        [ProtoMember(3)] public string beginTime { get; set; }
        [ProtoMember(4)] public string endTime { get; set; }
        /// <summary>
        /// The list starts out empty, so a reply with no details reads back as an empty list rather
        /// than null.
        /// </summary>
        [ProtoMember(5)] public List<ActivityDetail> details { get; set; } = new List<ActivityDetail>();
        [ProtoContract]
        public enum Status
        {
            ReceiveType = 0,
            CanreceiveType = 1,
            ReceivedType = 2,
        }

        [ProtoContract]
        public class ActivityDetail
        {
            [ProtoMember(1)] public int activityItemId { get; set; }
            [ProtoMember(2)] public string title { get; set; }
            [ProtoMember(3)] public string content { get; set; }
            [ProtoMember(4)] public int itemNumber { get; set; }
            /// <summary>
            /// Declared as int, not as the Status enum above, so comparing it with ReceiveType (0),
            /// CanreceiveType (1) or ReceivedType (2) needs a cast.
            /// </summary>
            [ProtoMember(5)] public int status { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_Activity_Get_List_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<Activity> activities { get; set; } = new List<Activity>();
        [ProtoContract]
        public class Activity
        {
            [ProtoMember(1)] public int activityId { get; set; }
            [ProtoMember(2)] public string title { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_Activity_Notify_Receive_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_Activity_Receive_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
