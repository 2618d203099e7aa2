/*
 * Parses the NPC fleet table from an "Items" element into NPCFleetObject records kept in a list in
 * document order. Load reads nine attributes from each child and passes them positionally to the
 * NPCFleetObject constructor, which stores them through the matching properties.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;

public class NPCFleetConfig : ConfigBase
{
    /// <summary>
    /// 每个NPC舰队的对象
    /// </summary>
    protected class NPCFleetObject
    {
        #region ceonfg成员

        /// <summary>
        /// NPC舰队ID
        /// </summary>
        protected int _nPCFleetId;

        /// <summary>
        /// AI逻辑id
        /// </summary>
        protected int _aiTacticsId;

        /// <summary>
        /// 阵形类型
        /// </summary>
        protected int _formationTypeId;

        /// <summary>
        /// 阵形品质
        /// </summary>
        protected int _formationDegree;

        /// <summary>
        /// NPC舰队的名字
        /// </summary>
        protected int _nPCFleetNameId;

        /// <summary>
        /// NPC舰队的吨位
        /// </summary>
        protected int _nPCFleetTon;

        /// <summary>
        /// NPC舰队的基础移动速度
        /// </summary>
        protected int _nPCFleetSpeed;

        /// <summary>
        /// 基础经验
        /// </summary>
        protected int _basicExp;

        /// <summary>
        /// NPC舰队基础金钱掉落
        /// </summary>
        protected int _basicMoney;

        #endregion


        /// <summary>
        /// The parameter order must match the argument order in Load. All nine are plain ints, so
        /// swapping two would still compile and silently store values in the wrong fields.
        /// </summary>
        public NPCFleetObject(int nPCFleetId, int aiTacticsId, int formationTypeId, int formationDegree, int nPCFleetNameId, int nPCFleetTon,
            int nPCFleetSpeed, int basicExp, int basicMoney)
        {
            this.NPCFleetId = nPCFleetId;
            this.AiTacticsId = aiTacticsId;
            this.FormationTypeId = formationTypeId;
            this.FormationDegree = formationDegree;
            this.NPCFleetNameId = nPCFleetNameId;
            this.NPCFleetTon = nPCFleetTon;
            this.NPCFleetSpeed = nPCFleetSpeed;
            this.BasicExp = basicExp;
            this.BasicMoney = basicMoney;

        }

        /// <summary>
        /// NPC舰队ID
        /// </summary>
        public int NPCFleetId
        {
            get { return _nPCFleetId; }
            set { _nPCFleetId = value; }
        }
        /// <summary>
        /// AI逻辑id
        /// </summary>
        public int AiTacticsId
        {
            get { return _aiTacticsId; }
            set { _aiTacticsId = value; }
        }
        /// <summary>
        /// 阵形类型
        /// </summary>
        public int FormationTypeId
        {
            get { return _formationTypeId; }
            set { _formationTypeId = value; }
        }
        /// <summary>
        /// 阵形品质
        /// </summary>
        public int FormationDegree
        {
            get { return _formationDegree; }
            set { _formationDegree = value; }
        }
        /// <summary>
        /// NPC舰队的名字
        /// </summary>
        public int NPCFleetNameId
        {
            get { return _nPCFleetNameId; }
            set { _nPCFleetNameId = value; }
        }
        /// <summary>
        /// NPC舰队的吨位
        /// </summary>
        public int NPCFleetTon
        {
            get { return _nPCFleetTon; }
            set { _nPCFleetTon = value; }
        }
        /// <summary>
        /// NPC舰队的基础移动速度
        /// </summary>
        public int NPCFleetSpeed
        {
            get { return _nPCFleetSpeed; }
            set { _nPCFleetSpeed = value; }
        }
        /// <summary>
        /// 基础经验
        /// </summary>
        public int BasicExp
        {
            get { return _basicExp; }
            set { _basicExp = value; }
        }
        /// <summary>
        /// NPC舰队基础金钱掉落
        /// </summary>
        public int BasicMoney
        {
            get { return _basicMoney; }
            set { _basicMoney = value; }
        }
	}
    /// <summary>
    /// Holds every loaded fleet in child order. Entries with the same NPC_Fleet_ID are all kept.
    /// Load never clears the list, so a second load appends to it.
    /// </summary>
    protected List<NPCFleetObject> _nPCFleetObjectList = new List<NPCFleetObject>();

    #region override functions


    /// <summary>
    /// Returns false for a root not tagged "Items" or with no children, and true otherwise.
    /// Children are not filtered by tag, so every child becomes a fleet entry, whatever its tag.
    /// </summary>
    public override bool Load(SecurityElement element)
    {
        if (element.Tag != "Items")
        {
            return false;
        }
        if (element.Children != null)
        {
            foreach (SecurityElement child in element.Children)
            {
                // Each attribute first passes through ParseStr, so a missing one becomes an empty
                // string, and then through ParseDecInt with -1 as the default. The nine reads are
                // independent, so a bad value in one column does not stop the rest of the row.
                int nPCFleetId = StrParser.ParseDecInt(StrParser.ParseStr(child.Attribute("NPC_Fleet_ID"), string.Empty), -1);
                int aiTacticsId = StrParser.ParseDecInt(StrParser.ParseStr(child.Attribute("AI_Tactics_ID"), string.Empty), -1);
                int formationTypeId = StrParser.ParseDecInt(StrParser.ParseStr(child.Attribute("Formation_Type_ID"), string.Empty), -1);
                int formationDegree = StrParser.ParseDecInt(StrParser.ParseStr(child.Attribute("Formation_Degree"), string.Empty), -1);
                // NPC_Fleet_Name is parsed as an integer, so the stored name is a numeric ID
                // rather than text.
                int nPCFleetNameId = StrParser.ParseDecInt(StrParser.ParseStr(child.Attribute("NPC_Fleet_Name"), string.Empty), -1);
                int nPCFleetTon = StrParser.ParseDecInt(StrParser.ParseStr(child.Attribute("NPC_Fleet_Ton"), string.Empty), -1);
                int nPCFleetSpeed = StrParser.ParseDecInt(StrParser.ParseStr(child.Attribute("NPC_Fleet_Speed"), string.Empty), -1);
                int basicExp = StrParser.ParseDecInt(StrParser.ParseStr(child.Attribute("Basic_Exp"), string.Empty), -1);
                int basicMoney = StrParser.ParseDecInt(StrParser.ParseStr(child.Attribute("Basic_Money"), string.Empty), -1);
                // The arguments are positional and must follow the constructor's parameter order
                // exactly.
                NPCFleetObject nPCFleetObject = new NPCFleetObject(nPCFleetId, aiTacticsId, formationTypeId,
                    formationDegree, nPCFleetNameId, nPCFleetTon, nPCFleetSpeed, basicExp, 
                    basicMoney);
                // No check for duplicates or for -1 values is made before adding, so every child
                // produces exactly one entry.
                _nPCFleetObjectList.Add(nPCFleetObject);
            }
        }
        else
        {
            // A root with no children adds nothing, and the load reports failure.
            return false;
        }
        return true;
    }
    #endregion
}
