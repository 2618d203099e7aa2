/*
 * Declares protobuf-net contracts for mail: listing mails, fetching one mail's content and
 * receiving a mail's gift. The list response gives each mail's read flag, id, type and subject,
 * while the content response adds body text and a gift name for the requested mailId.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Mail_Get_Content_Req
    {
        [ProtoMember(1)] public int mailId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Mail_Get_List_Req
    {
    }

    [ProtoContract]
    public class C2GS_Mail_Receive_Gift_Req
    {
        [ProtoMember(1)] public int mailId { get; set; }
    }

    [ProtoContract]
    public class GS2C_Mail_Get_Content_Res
    {
        [ProtoMember(1)] public string content { get; set; }
        [ProtoMember(2)] public int errorCode { get; set; }
        [ProtoMember(3)] public string giftName { get; set; }
        [ProtoMember(4)] public int mailId { get; set; }
        [ProtoMember(5)] public int mailType { get; set; }
        [ProtoMember(6)] public string subject { get; set; }
    }

    [ProtoContract]
    public class GS2C_Mail_Get_List_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// List&lt;Mail&gt; resolves to the nested GS2C_Mail_Get_List_Res.Mail class and starts
        /// empty, so an empty mailbox reads as zero entries.
        /// </summary>
        [ProtoMember(2)] public List<Mail> mails { get; set; } = new List<Mail>();
        [ProtoContract]
        public class Mail
        {
            [ProtoMember(1)] public bool isRead { get; set; }
            [ProtoMember(2)] public int mailId { get; set; }
            [ProtoMember(3)] public int mailType { get; set; }
            [ProtoMember(4)] public string subject { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_Mail_Receive_Gift_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
