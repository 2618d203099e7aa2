/*
 * Declares protobuf-net messages for technology research: four requests, four replies that each
 * carry an errorCode, and two nested record types that describe one technology each.
 * GetTechnology_Res sorts its records into three lists of the same TechnologyInfo type, while
 * Recount_Res uses StudyTechnologyInfo, which has no isStudy and so shifts its later tags. The
 * study speed pair studySpeedPoint and studySpeedSecond appears in every reply, and studyStart is
 * the one long field in each type that has it.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Technology_Accelerate_Req
    {
        /// <summary>
        /// The request and GS2C_Technology_Accelerate_Res share accelerateType, consumeData,
        /// technologyDegree and technologyTypeId, but under tags 1 to 4 here and 1, 2, 11 and 12
        /// there, so values must be matched by name, not by number.
        /// </summary>
        [ProtoMember(1)] public int accelerateType { get; set; }
        [ProtoMember(2)] public int consumeData { get; set; }
        [ProtoMember(3)] public int technologyDegree { get; set; }
        [ProtoMember(4)] public int technologyTypeId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Technology_GetTechnology_Req
    {
    }

    [ProtoContract]
    public class C2GS_Technology_Operate_Req
    {
        [ProtoMember(1)] public int operateType { get; set; }
        [ProtoMember(2)] public int technologyTypeId { get; set; }
    }

    [ProtoContract]
    public class C2GS_Technology_Recount_Req
    {
    }

    [ProtoContract]
    public class GS2C_Technology_Accelerate_Res
    {
        [ProtoMember(1)] public int accelerateType { get; set; }
        [ProtoMember(2)] public int consumeData { get; set; }
        [ProtoMember(3)] public int errorCode { get; set; }
        [ProtoMember(4)] public int getData { get; set; }
        [ProtoMember(5)] public bool isMaxDegree { get; set; }
        [ProtoMember(6)] public int studyPoints { get; set; }
        [ProtoMember(7)] public int studySpeedPoint { get; set; }
        [ProtoMember(8)] public int studySpeedSecond { get; set; }
        /// <summary>
        /// A long, so values beyond the int range of about 2.1 billion survive; on the wire it is a
        /// varint of up to ten bytes.
        /// </summary>
        [ProtoMember(9)] public long studyStart { get; set; }
        [ProtoMember(10)] public int technologyCurrentDegree { get; set; }
        [ProtoMember(11)] public int technologyDegree { get; set; }
        [ProtoMember(12)] public int technologyTypeId { get; set; }
    }

    [ProtoContract]
    public class GS2C_Technology_GetTechnology_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        /// <summary>
        /// All three lists hold TechnologyInfo, so a record can move between them unchanged; each
        /// starts empty, so a list that was not sent reads back as empty rather than null.
        /// </summary>
        [ProtoMember(2)] public List<TechnologyInfo> formations { get; set; } = new List<TechnologyInfo>();
        [ProtoMember(3)] public List<TechnologyInfo> produces { get; set; } = new List<TechnologyInfo>();
        [ProtoMember(4)] public int studySpeedPoint { get; set; }
        [ProtoMember(5)] public int studySpeedSecond { get; set; }
        [ProtoMember(6)] public List<TechnologyInfo> wars { get; set; } = new List<TechnologyInfo>();
        [ProtoContract]
        public class TechnologyInfo
        {
            [ProtoMember(1)] public bool isMaxDegree { get; set; }
            [ProtoMember(2)] public bool isResearch { get; set; }
            [ProtoMember(3)] public bool isStudy { get; set; }
            [ProtoMember(4)] public int studyPoints { get; set; }
            [ProtoMember(5)] public long studyStart { get; set; }
            [ProtoMember(6)] public int technologyDegree { get; set; }
            [ProtoMember(7)] public int technologyTypeId { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_Technology_Operate_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public bool isMaxDegree { get; set; }
        [ProtoMember(3)] public int operateType { get; set; }
        [ProtoMember(4)] public int studyPoints { get; set; }
        [ProtoMember(5)] public int studySpeedPoint { get; set; }
        [ProtoMember(6)] public int studySpeedSecond { get; set; }
        /// <summary>
        /// Same long type as studyStart in the other replies, so the value passes between them
        /// without narrowing.
        /// </summary>
        [ProtoMember(7)] public long studyStart { get; set; }
        [ProtoMember(8)] public int technologyDegree { get; set; }
        [ProtoMember(9)] public int technologyTypeId { get; set; }
    }

    [ProtoContract]
    public class GS2C_Technology_Recount_Res
    {
        [ProtoMember(1)] public int errorCode { get; set; }
        [ProtoMember(2)] public List<StudyTechnologyInfo> studyInfos { get; set; } = new List<StudyTechnologyInfo>();
        [ProtoMember(3)] public int studySpeedPoint { get; set; }
        [ProtoMember(4)] public int studySpeedSecond { get; set; }
        /// <summary>
        /// Tag 3 is studyPoints here but isStudy in TechnologyInfo, and each later tag is one
        /// lower, so the two record types cannot be parsed as each other despite their shared
        /// fields.
        /// </summary>
        [ProtoContract]
        public class StudyTechnologyInfo
        {
            [ProtoMember(1)] public bool isMaxDegree { get; set; }
            [ProtoMember(2)] public bool isResearch { get; set; }
            [ProtoMember(3)] public int studyPoints { get; set; }
            [ProtoMember(4)] public long studyStart { get; set; }
            [ProtoMember(5)] public int technologyDegree { get; set; }
            [ProtoMember(6)] public int technologyTypeId { get; set; }
        }
    }
}
