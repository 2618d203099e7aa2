using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Mail_Get_Content_Req
    {
        [ProtoMember(1)] public int mailId;
    }

    [ProtoContract]
    public class C2GS_Mail_Get_List_Req
    {
    }

    [ProtoContract]
    public class C2GS_Mail_Receive_Gift_Req
    {
        [ProtoMember(1)] public int mailId;
    }

    [ProtoContract]
    public class GS2C_Mail_Get_Content_Res
    {
        [ProtoMember(1)] public string content;
        [ProtoMember(2)] public int errorCode;
        [ProtoMember(3)] public string giftName;
        [ProtoMember(4)] public int mailId;
        [ProtoMember(5)] public int mailType;
        [ProtoMember(6)] public string subject;
    }

    [ProtoContract]
    public class GS2C_Mail_Get_List_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Mail> mails = new List<Mail>();

        [ProtoContract]
        public class Mail
        {
            [ProtoMember(1)] public bool isRead;
            [ProtoMember(2)] public int mailId;
            [ProtoMember(3)] public int mailType;
            [ProtoMember(4)] public string subject;
        }
    }

    [ProtoContract]
    public class GS2C_Mail_Receive_Gift_Res
    {
        [ProtoMember(1)] public int errorCode;
    }
}
