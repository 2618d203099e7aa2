using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Activity_Get_Content_Req
    {
        [ProtoMember(1)] public int activityId;
    }

    [ProtoContract]
    public class C2GS_Activity_Get_List_Req
    {
    }

    [ProtoContract]
    public class C2GS_Activity_Receive_Req
    {
        [ProtoMember(1)] public int activityItemId;
    }

    [ProtoContract]
    public class GS2C_Activity_Get_Content_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int activityId;
        [ProtoMember(3)] public string beginTime;
        [ProtoMember(4)] public string endTime;
        [ProtoMember(5)] public List<ActivityDetail> details = new List<ActivityDetail>();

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
            [ProtoMember(1)] public int activityItemId;
            [ProtoMember(2)] public string title;
            [ProtoMember(3)] public string content;
            [ProtoMember(4)] public int itemNumber;
            [ProtoMember(5)] public int status;
        }
    }

    [ProtoContract]
    public class GS2C_Activity_Get_List_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Activity> activities = new List<Activity>();

        [ProtoContract]
        public class Activity
        {
            [ProtoMember(1)] public int activityId;
            [ProtoMember(2)] public string title;
        }
    }

    [ProtoContract]
    public class GS2C_Activity_Notify_Receive_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_Activity_Receive_Res
    {
        [ProtoMember(1)] public int errorCode;
    }
}
