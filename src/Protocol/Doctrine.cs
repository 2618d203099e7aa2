using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Doctrine_Reinforce_Req
    {
        [ProtoMember(1)] public int masterDoctrineSerialNumber;
        [ProtoMember(2)] public int slaveDoctrineSerialNumber;
        [ProtoMember(3)] public bool protectMasterDoctrine;
        [ProtoMember(4)] public bool useIngot;
    }

    [ProtoContract]
    public class GS2C_Doctrine_Reinforce_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool isSuccessful;
    }
}
