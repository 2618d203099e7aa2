/*
 * Plain holders for technology research data: Accelerate_Res and Operate_Res carry the fields of
 * an acceleration or an operation result, TechInfo mirrors one technology entry received from the
 * server, and StudyTechnologyInfo holds the state of a technology being studied. None of these
 * classes calls another or shares state with it. TechInfo is the only one with logic: its
 * constructor copies server fields and ToString formats them.
 */
using System.Text;

namespace GameData
{
    public class Accelerate_Res
    {
        public int technologyTypeId;
        public int technologyDegree;
        public int accelerateType;
        public int consumeData;
        public int getData;
        public bool isMaxDegree;
        public long studyStart;
        public int studySpeedPoint;
        public int studySpeedSecond;
        public int studyPoints;
        //技能当前等级
        public int technologyCurrentDegree;
    }

    public class Operate_Res
    {
        public int technologyTypeId;
        public int technologyDegree;
        public int operateType;
        public bool isMaxDegree;
        public long studyStart;
        public int studySpeedPoint;
        public int studySpeedSecond;
        public int studyPoints;
    }

    
}


namespace GameData
{
    /// <summary>
    /// Copy of one server technology entry plus client-side fields. Neither constructor sets
    /// TechnologyCategory, TechnologyName, TechnologyDesc or NeedAdmiralLevel, so they stay 0 or
    /// null until a caller assigns them.
    /// </summary>
    public class TechInfo
    {
        /// <summary>
        /// Leaves every property at its default, for callers that fill the fields themselves.
        /// </summary>
        public TechInfo()
        {
        }

        /// <summary>
        /// Copies seven fields one to one from the server record, with no conversion or range
        /// check, so out-of-range server values are stored as they arrive.
        /// </summary>
        public TechInfo(sg.GS2C_Technology_GetTechnology_Res.TechnologyInfo info)
        {
            this.TechnologyTypeId = info.technologyTypeId;
            this.TechnologyDegree = info.technologyDegree;
            this.IsStudy = info.isStudy;
            this.IsResearch = info.isResearch;
            this.IsMaxDegree = info.isMaxDegree;
            this.StudyStart = info.studyStart;
            this.StudyPoints = info.studyPoints;
        }

        /// <summary>
        /// Prints only the seven server-copied values. The client-side fields (category, name,
        /// description, admiral level) are not included.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("type:{0},degree{1},isStudy:{2},isResearch:{3},isMaxDegree:{4},studyStart:{5},studyPoint:{6}",
                this.TechnologyTypeId, this.TechnologyDegree, this.IsStudy, this.IsResearch,
                this.IsMaxDegree, this.StudyStart, this.StudyPoints);

            return sb.ToString();
        }
        
        public int TechnologyCategory
        {
            get;
            set;
        }
        
        public string TechnologyName
        {
            get;
            set;
        }
        
        public string TechnologyDesc
        {
            get;
            set;
        }
        
        public int TechnologyTypeId
        {
            get;
            set;
        }
        
        public int TechnologyDegree
        {
            get;
            set;
        }
        
        public bool IsStudy
        {
            get;
            set;
        }
        
        public bool IsResearch
        {
            get;
            set;
        }
        
        public bool IsMaxDegree
        {
            get;
            set;
        }
        
        public long StudyStart
        {
            get;
            set;
        }

        public int StudyPoints
        {
            get;
            set;
        }

        /// <summary>
        /// 技能树相关的数据，并不从后台传来
        /// </summary>
        public int NeedAdmiralLevel
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Same research fields as TechInfo, except that StudyPoints is a long here while
    /// TechInfo.StudyPoints is an int, so moving a value between the two needs an explicit
    /// narrowing cast.
    /// </summary>
    public class StudyTechnologyInfo
    {
        public StudyTechnologyInfo()
        {
        }

        public int TechnologyTypeId
        {
            get;
            set;
        }
        
        public int TechnologyDegree
        {
            get;
            set;
        }
        
        public bool IsResearch
        {
            get;
            set;
        }
        
        public bool IsMaxDegree
        {
            get;
            set;
        }
        
        public long StudyStart
        {
            get;
            set;
        }
        
        public long StudyPoints
        {
            get;
            set;
        }
    }
}
