using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Technology_Accelerate_Req
    {
        [ProtoMember(1)] public int accelerateType;
        [ProtoMember(2)] public int consumeData;
        [ProtoMember(3)] public int technologyDegree;
        [ProtoMember(4)] public int technologyTypeId;
    }

    [ProtoContract]
    public class C2GS_Technology_GetTechnology_Req
    {
    }

    [ProtoContract]
    public class C2GS_Technology_Operate_Req
    {
        [ProtoMember(1)] public int operateType;
        [ProtoMember(2)] public int technologyTypeId;
    }

    [ProtoContract]
    public class C2GS_Technology_Recount_Req
    {
    }

    [ProtoContract]
    public class GS2C_Technology_Accelerate_Res
    {
        [ProtoMember(1)] public int accelerateType;
        [ProtoMember(2)] public int consumeData;
        [ProtoMember(3)] public int errorCode;
        [ProtoMember(4)] public int getData;
        [ProtoMember(5)] public bool isMaxDegree;
        [ProtoMember(6)] public int studyPoints;
        [ProtoMember(7)] public int studySpeedPoint;
        [ProtoMember(8)] public int studySpeedSecond;
        [ProtoMember(9)] public long studyStart;
        [ProtoMember(10)] public int technologyCurrentDegree;
        [ProtoMember(11)] public int technologyDegree;
        [ProtoMember(12)] public int technologyTypeId;
    }

    [ProtoContract]
    public class GS2C_Technology_GetTechnology_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<TechnologyInfo> formations = new List<TechnologyInfo>();
        [ProtoMember(3)] public List<TechnologyInfo> produces = new List<TechnologyInfo>();
        [ProtoMember(4)] public int studySpeedPoint;
        [ProtoMember(5)] public int studySpeedSecond;
        [ProtoMember(6)] public List<TechnologyInfo> wars = new List<TechnologyInfo>();

        [ProtoContract]
        public class TechnologyInfo
        {
            [ProtoMember(1)] public bool isMaxDegree;
            [ProtoMember(2)] public bool isResearch;
            [ProtoMember(3)] public bool isStudy;
            [ProtoMember(4)] public int studyPoints;
            [ProtoMember(5)] public long studyStart;
            [ProtoMember(6)] public int technologyDegree;
            [ProtoMember(7)] public int technologyTypeId;
        }
    }

    [ProtoContract]
    public class GS2C_Technology_Operate_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public bool isMaxDegree;
        [ProtoMember(3)] public int operateType;
        [ProtoMember(4)] public int studyPoints;
        [ProtoMember(5)] public int studySpeedPoint;
        [ProtoMember(6)] public int studySpeedSecond;
        [ProtoMember(7)] public long studyStart;
        [ProtoMember(8)] public int technologyDegree;
        [ProtoMember(9)] public int technologyTypeId;
    }

    [ProtoContract]
    public class GS2C_Technology_Recount_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<StudyTechnologyInfo> studyInfos = new List<StudyTechnologyInfo>();
        [ProtoMember(3)] public int studySpeedPoint;
        [ProtoMember(4)] public int studySpeedSecond;

        [ProtoContract]
        public class StudyTechnologyInfo
        {
            [ProtoMember(1)] public bool isMaxDegree;
            [ProtoMember(2)] public bool isResearch;
            [ProtoMember(3)] public int studyPoints;
            [ProtoMember(4)] public long studyStart;
            [ProtoMember(5)] public int technologyDegree;
            [ProtoMember(6)] public int technologyTypeId;
        }
    }
}
