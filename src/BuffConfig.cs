using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// Buff table, keyed by Buff_ID, read from an "Items" root whose "Item" children each become one
/// BuffObject.
/// </summary>
public class BuffConfig : ConfigBase
{
    public BuffConfig()
    {
    }

    public class BuffObject
    {
        public int BuffID = 0;
        /// <summary>
        /// Word ID of the description, a format with {0} for the camp name.
        /// </summary>
        public int DescID = 0;
    }

    private Dictionary<int, BuffObject> _mBuffObjectList = new Dictionary<int, BuffObject>();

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
                    BuffObject buff = new BuffObject();
                    buff.BuffID = StrParser.ParseDecInt(child.Attribute("Buff_ID"), -1);
                    buff.DescID = StrParser.ParseDecInt(child.Attribute("Buff_Des"), -1);
                    _mBuffObjectList[buff.BuffID] = buff;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// The buff's row, or null.
    /// </summary>
    public BuffObject GetBuffObject(int buffID)
    {
        BuffObject buff;
        if (_mBuffObjectList.TryGetValue(buffID, out buff))
        {
            return buff;
        }
        return null;
    }
}
