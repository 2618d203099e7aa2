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
        /// <summary>
        /// 1 for male.
        /// </summary>
        public int Gender = 0;
        /// <summary>
        /// Word ids of the biography and of the profession's name.
        /// </summary>
        public int Biography = 0;
        public int ProfessionName = 0;
        public int BaseValiant = 0;
        public int BaseCommand = 0;
        public int BaseIntelligence = 0;
        /// <summary>
        /// Half stars: 7 is three and a half stars.
        /// </summary>
        public int QualityStar = 0;
        public int RarityLevel = 0;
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
                    general.Gender = StrParser.ParseDecInt(child.Attribute("General_Gender"), 0);
                    general.Biography = StrParser.ParseDecInt(child.Attribute("General_Biography"), 0);
                    general.ProfessionName = StrParser.ParseDecInt(child.Attribute("General_Profession_Name"), 0);
                    general.BaseValiant = StrParser.ParseDecInt(child.Attribute("General_Valiant"), 0);
                    general.BaseCommand = StrParser.ParseDecInt(child.Attribute("General_Command"), 0);
                    general.BaseIntelligence = StrParser.ParseDecInt(child.Attribute("General_Intelligence"), 0);
                    general.QualityStar = StrParser.ParseDecInt(child.Attribute("General_Quality_Star"), 0);
                    general.RarityLevel = StrParser.ParseDecInt(child.Attribute("General_Rarity"), 0);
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
