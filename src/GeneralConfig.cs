using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// General (commander) table, keyed by General_ID, read from an "Items" root whose "Item" children
/// each become one GeneralObject.
/// </summary>
public class GeneralConfig : ConfigBase
{
    public GeneralConfig()
    {
    }

    public class GeneralObject
    {
        public int GeneralID = 0;
        /// <summary>
        /// The name of the national flag animation.
        /// </summary>
        public string Nationality = "";
    }

    private Dictionary<int, GeneralObject> _mGeneralObjectList = new Dictionary<int, GeneralObject>();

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
                    GeneralObject general = new GeneralObject();
                    general.GeneralID = StrParser.ParseDecInt(child.Attribute("General_ID"), -1);
                    general.Nationality = StrParser.ParseStr(child.Attribute("Nationality"), string.Empty);
                    _mGeneralObjectList[general.GeneralID] = general;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// The general's row, or null.
    /// </summary>
    public GeneralObject GetConfigElement(int generalID)
    {
        GeneralObject general;
        if (_mGeneralObjectList.TryGetValue(generalID, out general))
        {
            return general;
        }
        return null;
    }
}
