using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// Which box item a key item opens, keyed by Key_ID, read from an "Items" root whose "Item"
/// children each become one BoxConvertKeyElement.
/// </summary>
public class BoxConvertKeyConfig : ConfigBase
{
    public BoxConvertKeyConfig()
    {
    }

    public class BoxConvertKeyElement
    {
        public int KeyId = 0;
        public int BoxId = 0;
    }

    private Dictionary<int, BoxConvertKeyElement> _mBoxConvertKeyElementList = new Dictionary<int, BoxConvertKeyElement>();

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
                    BoxConvertKeyElement elem = new BoxConvertKeyElement();
                    elem.KeyId = StrParser.ParseDecInt(child.Attribute("Key_ID"), -1);
                    elem.BoxId = StrParser.ParseDecInt(child.Attribute("Box_ID"), -1);
                    _mBoxConvertKeyElementList[elem.KeyId] = elem;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// The row of that key item, or null.
    /// </summary>
    public BoxConvertKeyElement GetBoxIdByKeyId(int keyId)
    {
        BoxConvertKeyElement elem;
        if (_mBoxConvertKeyElementList.TryGetValue(keyId, out elem))
        {
            return elem;
        }
        return null;
    }
}
