using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// Event (highlight) category table shown by the events window, keyed by ID (the gift catalog
/// type), read from an "Items" root whose "Item" children each become one ItemElement. Name and
/// explain are per-language texts: the Name_CN/Name_EN/Name_JP and Explain_CN/... columns of the
/// current language, falling back to the CN column.
/// </summary>
public class HighlightConfig : ConfigBase
{
    private static readonly string[] LanguageSuffixes = { "_CN", "_EN", "_JP" };

    public HighlightConfig()
    {
    }

    public class ItemElement
    {
        public int id = 0;
        public string name = "";
        public string explain = "";
    }

    private Dictionary<int, ItemElement> _mItemElementList = new Dictionary<int, ItemElement>();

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
                    ItemElement item = new ItemElement();
                    item.id = StrParser.ParseDecInt(child.Attribute("ID"), -1);
                    item.name = ReadText(child, "Name");
                    item.explain = ReadText(child, "Explain");
                    _mItemElementList[item.id] = item;
                }
            }
        }
        return true;
    }

    private static string ReadText(SecurityElement child, string column)
    {
        int language = Starter.Language;
        string suffix = (language >= 0 && language < LanguageSuffixes.Length) ? LanguageSuffixes[language] : "_CN";
        string text = child.Attribute(column + suffix);
        if (text == null)
        {
            text = child.Attribute(column + "_CN");
        }
        return StrParser.ParseStr(text, string.Empty);
    }

    /// <summary>
    /// Returns false with itemElement null when the ID is unknown.
    /// </summary>
    public bool GetItemElement(int id, out ItemElement itemElement)
    {
        return _mItemElementList.TryGetValue(id, out itemElement);
    }
}
