using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// Which copy (and its sea area) drops a drop group, per camp, read from an "Items" root whose
/// "Item" children hold Group_ID, Camp_ID, Copy_ID and Sea_ID.
/// </summary>
public class FallCopyConfig : ConfigBase
{
    public FallCopyConfig()
    {
    }

    private class FallCopyElement
    {
        public int GroupID = 0;
        public int CampID = 0;
        public int CopyID = 0;
        public int SeaID = 0;
    }

    private List<FallCopyElement> _mFallCopyElementList = new List<FallCopyElement>();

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
                    FallCopyElement fallCopy = new FallCopyElement();
                    fallCopy.GroupID = StrParser.ParseDecInt(child.Attribute("Group_ID"), -1);
                    fallCopy.CampID = StrParser.ParseDecInt(child.Attribute("Camp_ID"), -1);
                    fallCopy.CopyID = StrParser.ParseDecInt(child.Attribute("Copy_ID"), 0);
                    fallCopy.SeaID = StrParser.ParseDecInt(child.Attribute("Sea_ID"), 0);
                    _mFallCopyElementList.Add(fallCopy);
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// The first row for the group and camp, or null.
    /// </summary>
    private FallCopyElement Find(int groupID, int campID)
    {
        foreach (FallCopyElement fallCopy in _mFallCopyElementList)
        {
            if (fallCopy.GroupID == groupID && fallCopy.CampID == campID)
            {
                return fallCopy;
            }
        }
        return null;
    }

    /// <summary>
    /// The copy that drops the group for the camp, or 0.
    /// </summary>
    public int GetCopyID(int groupID, int campID)
    {
        FallCopyElement fallCopy = Find(groupID, campID);
        return fallCopy == null ? 0 : fallCopy.CopyID;
    }

    /// <summary>
    /// The sea area of that copy, or 0.
    /// </summary>
    public int GetSeaID(int groupID, int campID)
    {
        FallCopyElement fallCopy = Find(groupID, campID);
        return fallCopy == null ? 0 : fallCopy.SeaID;
    }
}
