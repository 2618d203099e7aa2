using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// Which drop group an item falls from, keyed by Item_ID, read from an "Items" root whose "Item"
/// children hold Item_ID and Group_ID.
/// </summary>
public class FallItemConfig : ConfigBase
{
    public FallItemConfig()
    {
    }

    private Dictionary<int, int> _mGroupIDList = new Dictionary<int, int>();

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
                    int itemID = StrParser.ParseDecInt(child.Attribute("Item_ID"), -1);
                    int groupID = StrParser.ParseDecInt(child.Attribute("Group_ID"), 0);
                    // The first group listed for an item is kept.
                    if (!_mGroupIDList.ContainsKey(itemID))
                    {
                        _mGroupIDList[itemID] = groupID;
                    }
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// The item's drop group, or 0 when it drops from none.
    /// </summary>
    public int GetGroupID(int itemLogicID)
    {
        int groupID;
        if (_mGroupIDList.TryGetValue(itemLogicID, out groupID))
        {
            return groupID;
        }
        return 0;
    }
}
