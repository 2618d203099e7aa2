/*
 * Pairs a request carrying a new role fleet name string with a reply holding only an errorCode.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Update_Role_Fleet_Name_Req
    {
        [ProtoMember(1)] public string roleFleetName { get; set; }
    }

    [ProtoContract]
    public class GS2C_Update_Role_Fleet_Name_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
    }
}
