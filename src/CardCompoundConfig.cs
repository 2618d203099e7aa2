using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// Card compounding success rates by the rarities of the two main materials, read from an "Items"
/// root whose "Item" children hold Rarity_1, Rarity_2 and Percent (the rate as shown, e.g. "50%").
/// </summary>
public class CardCompoundConfig : ConfigBase
{
    public CardCompoundConfig()
    {
    }

    // key: rarity of the first material, then of the second
    private Dictionary<int, Dictionary<int, string>> _mPercentList = new Dictionary<int, Dictionary<int, string>>();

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
                if (child.Tag != "Item")
                {
                    continue;
                }
                int rarity1 = StrParser.ParseDecInt(child.Attribute("Rarity_1"), -1);
                int rarity2 = StrParser.ParseDecInt(child.Attribute("Rarity_2"), -1);
                string percent = StrParser.ParseStr(child.Attribute("Percent"), string.Empty);
                Dictionary<int, string> seconds;
                if (!_mPercentList.TryGetValue(rarity1, out seconds))
                {
                    seconds = new Dictionary<int, string>();
                    _mPercentList[rarity1] = seconds;
                }
                seconds[rarity2] = percent;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// The rate for the pair, looked up in the order given and then the other way round; empty when
    /// the table has neither.
    /// </summary>
    public string GetPercent(int rarity1, int rarity2)
    {
        string percent = Find(rarity1, rarity2);
        if (percent == null)
        {
            percent = Find(rarity2, rarity1);
        }
        return percent == null ? string.Empty : percent;
    }

    private string Find(int rarity1, int rarity2)
    {
        Dictionary<int, string> seconds;
        string percent;
        if (_mPercentList.TryGetValue(rarity1, out seconds) && seconds.TryGetValue(rarity2, out percent))
        {
            return percent;
        }
        return null;
    }
}
