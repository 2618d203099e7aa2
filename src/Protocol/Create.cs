/*
 * The request carries avatar, name, country, device model and sex. The reply returns an errorCode
 * and a Player_Role.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Create_Player_Req
    {
        [ProtoMember(1)] public string admiralAvatar { get; set; }
        [ProtoMember(2)] public string admiralName { get; set; }
        [ProtoMember(3)] public int countryId { get; set; }
        [ProtoMember(4)] public int deviceModel { get; set; }
        [ProtoMember(5)] public int generalSex { get; set; }
    }

    [ProtoContract]
    public class Create_Player_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Null after decoding whenever the reply omits it.
        /// </summary>
        [ProtoMember(2)] public Player_Role playerRole { get; set; }
    }
}
