/*
 * Loads the fleet-to-warship table from an "Items" element. Each child row links a fleet ID, a
 * formation slot number and a warship ID, and Load appends one NPCFleetWarshipObject per child in
 * document order.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;
public class NPCFleetWarshipConfig : ConfigBase
{
    /// <summary>
    /// 每个NPC舰队和战舰对应的对象
    /// </summary>
    protected class NPCFleetWarshipObject
    {
        #region 配置成员

        /// <summary>
        /// NPC舰队id
        /// </summary>
        protected int _nPCFleetId;

        /// <summary>
        /// NPC阵形排列编号
        /// </summary>
        protected int _nPCFormationLocationNo;

        /// <summary>
        /// NPC战舰id
        /// </summary>
        protected int _nPCWarshipId;

        #endregion

        public NPCFleetWarshipObject(int nPCFleetId, int nPCFormationLocationNo, int nPCWarshipId)
        {
            this.NPCFleetId = nPCFleetId;
            this.NPCFormationLocationNo = nPCFormationLocationNo;
            this.NPCWarshipId = nPCWarshipId;
        }

        /// <summary>
        /// NPC舰队id
        /// </summary>
        public int NPCFleetId
        {
            get { return _nPCFleetId; }
            set { _nPCFleetId = value; }
        }
        /// <summary>
        /// NPC阵形排列编号
        /// </summary>
        public int NPCFormationLocationNo
        {
            get { return _nPCFormationLocationNo; }
            set { _nPCFormationLocationNo = value; }
        }
        /// <summary>
        /// NPC战舰id
        /// </summary>
        public int NPCWarshipId
        {
            get { return _nPCWarshipId; }
            set { _nPCWarshipId = value; }
        }
	}
    /// <summary>
    /// One entry per child row. A fleet with several warships has several entries, and nothing
    /// groups or deduplicates them.
    /// </summary>
    protected List<NPCFleetWarshipObject> _nPCFleetWarshipObjectList = new List<NPCFleetWarshipObject>();

    /// <summary>
    /// Returns false for a wrong root tag or a root with no children, and true otherwise. Children
    /// are taken whatever their tag, and repeated loads append to the list.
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
                int nPCFleetId = StrParser.ParseDecInt(StrParser.ParseStr(child.Attribute("NPC_Fleet_ID"), string.Empty), -1);
                // Read by this exact attribute name. A column spelled any other way is not found,
                // and the slot number falls back to ParseDecInt's -1 default.
                int nPCFormationLocationNo = StrParser.ParseDecInt(StrParser.ParseStr(child.Attribute("NPC_Formation_Laction_No"), string.Empty), -1);
                int nPCWarshipId = StrParser.ParseDecInt(StrParser.ParseStr(child.Attribute("NPC_WarShip_ID"), string.Empty), -1);

                NPCFleetWarshipObject nPCFleetWarshipObject = new NPCFleetWarshipObject(nPCFleetId, nPCFormationLocationNo, nPCWarshipId);
                _nPCFleetWarshipObjectList.Add(nPCFleetWarshipObject);
            }
        }
        else
        {
            return false;
        }
        return true;
    }
}
