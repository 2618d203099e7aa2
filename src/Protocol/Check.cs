/*
 * The request carries admiralName; the reply holds only an errorCode.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Check_Player_Name_Req
    {
        [ProtoMember(1)] public string admiralName { get; set; }
    }

    [ProtoContract]
    public class Check_Player_Name_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
