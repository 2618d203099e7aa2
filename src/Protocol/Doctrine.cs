/*
 * The request names master and slave doctrines by serial number and adds two bool options. The
 * reply reports an errorCode and isSuccessful.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Doctrine_Reinforce_Req
    {
        [ProtoMember(1)] public int masterDoctrineSerialNumber { get; set; }
        [ProtoMember(2)] public int slaveDoctrineSerialNumber { get; set; }
        /// <summary>
        /// Both bools are omitted from the wire when false, so a request with neither option set
        /// carries only the two serial numbers.
        /// </summary>
        [ProtoMember(3)] public bool protectMasterDoctrine { get; set; }
        [ProtoMember(4)] public bool useIngot { get; set; }
    }

    [ProtoContract]
    public class GS2C_Doctrine_Reinforce_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public bool isSuccessful { get; set; }
    }
}
