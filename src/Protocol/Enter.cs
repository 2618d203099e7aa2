/*
 * Messages for entering the game, a port and a copy. Enter_Game_Res returns a Player_Role and an
 * isFirst flag, and Enter_Port_Res returns a Sea_Port. GS2C_Enter_Copy_Res returns chest ids plus
 * RoleCurrentLife entries that pair a roleWarShipId with a life value.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Enter_Copy_Req
    {
        [ProtoMember(1)] public int roleID { get; set; }
        [ProtoMember(2)] public int copyID { get; set; }
    }

    [ProtoContract]
    public class Enter_Game_Req
    {
        [ProtoMember(1)] public int roleId { get; set; }
        [ProtoMember(2)] public int deviceModel { get; set; }
    }

    [ProtoContract]
    public class Enter_Game_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// Null when the reply omits it; isFirst is omitted when false and reads back false.
        /// </summary>
        [ProtoMember(2)] public Player_Role playerRole { get; set; }
        [ProtoMember(3)] public bool isFirst { get; set; }
    }

    [ProtoContract]
    public class Enter_Port_Req
    {
        [ProtoMember(1)] public int seaId { get; set; }
    }

    [ProtoContract]
    public class Enter_Port_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// No initializer, so seaPort is null when absent on the wire.
        /// </summary>
        [ProtoMember(2)] public Sea_Port seaPort { get; set; }
    }

    [ProtoContract]
    public class GS2C_Enter_Copy_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public int copyId { get; set; }
        /// <summary>
        /// Starts empty, so a reply with no chests decodes to an empty list rather than null.
        /// </summary>
        [ProtoMember(3)] public List<int> chestIdList { get; set; } = new List<int>();
        /// <summary>
        /// Each element's property shares the list's name, so code reads entry.roleCurrentLife
        /// while iterating reply.roleCurrentLife.
        /// </summary>
        [ProtoMember(4)] public List<RoleCurrentLife> roleCurrentLife { get; set; } = new List<RoleCurrentLife>();
        [ProtoContract]
        public class RoleCurrentLife
        {
            [ProtoMember(1)] public int roleWarShipId { get; set; }
            [ProtoMember(2)] public int roleCurrentLife { get; set; }
        }
    }
}
