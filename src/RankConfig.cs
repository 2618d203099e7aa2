using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// Military rank table, keyed by Rank_Level, read from an "Items" root whose "Item" children each
/// become one RankElement. A rank shows as three icon animations.
/// </summary>
public class RankConfig : ConfigBase
{
    public RankConfig()
    {
    }

    public class RankElement
    {
        public int RankLevel = 0;
        public int RankNameID = 0;
        public string RankIcon1 = "";
        public string RankIcon2 = "";
        public string RankIcon3 = "";
    }

    /// <summary>
    /// Keyed by rank level; read directly by GUIMainTank.
    /// </summary>
    public Dictionary<int, RankElement> _mRankElementList = new Dictionary<int, RankElement>();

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
                if (child.Tag == "Item")
                {
                    RankElement rankElement = new RankElement();
                    rankElement.RankLevel = StrParser.ParseDecInt(child.Attribute("Rank_Level"), -1);
                    rankElement.RankNameID = StrParser.ParseDecInt(child.Attribute("Rank_Name"), -1);
                    rankElement.RankIcon1 = StrParser.ParseStr(child.Attribute("Rank_Icon1"), string.Empty);
                    rankElement.RankIcon2 = StrParser.ParseStr(child.Attribute("Rank_Icon2"), string.Empty);
                    rankElement.RankIcon3 = StrParser.ParseStr(child.Attribute("Rank_Icon3"), string.Empty);
                    _mRankElementList[rankElement.RankLevel] = rankElement;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns null for an unknown level.
    /// </summary>
    public RankElement GetRankElement(int rankLevel)
    {
        RankElement rankElement;
        if (_mRankElementList.TryGetValue(rankLevel, out rankElement))
        {
            return rankElement;
        }
        return null;
    }
}
