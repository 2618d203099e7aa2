/*
 * Event message codes starting at 10000.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public enum EEvent_Message_Code
    {
        EMC_COMMON_SUCCESS = 10000,
        /// <summary>
        /// Implicitly 10001; the next member is 10002.
        /// </summary>
        ECM_PK_POINT_ENOUGH_ERROR,
        ECM_PK_RADAR_NOT_ENOUGH_ERROR,
    }
}
