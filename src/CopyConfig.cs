using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// One copy (instance dungeon) row.
/// </summary>
public class CopyElement
{
    public int _copyID = 0;
    public int _copyNameID = 0;
}

/// <summary>
/// Copy table, keyed by Copy_ID, read from an "Items" root whose "Item" children each become one
/// CopyElement.
/// </summary>
public class CopyConfig : ConfigBase
{
    public CopyConfig()
    {
    }

    private Dictionary<int, CopyElement> _mCopyElementList = new Dictionary<int, CopyElement>();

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
                    CopyElement copyElement = new CopyElement();
                    copyElement._copyID = StrParser.ParseDecInt(child.Attribute("Copy_ID"), -1);
                    copyElement._copyNameID = StrParser.ParseDecInt(child.Attribute("Copy_Name"), -1);
                    _mCopyElementList[copyElement._copyID] = copyElement;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false with copyElement null when the ID is unknown.
    /// </summary>
    public bool GetCopyElement(int copyID, out CopyElement copyElement)
    {
        return _mCopyElementList.TryGetValue(copyID, out copyElement);
    }
}
