/*
 * Loads technology entries from an XML node tagged Items into a list and finds one by type ID and
 * degree. The nested TechnologyObject holds one entry behind plain get/set properties and builds
 * itself from a single element in its static Load. The outer Load calls that builder for every
 * child, in order.
 */
using System.Collections.Generic;
using System.Security;

public class TechnologyConfig : ConfigBase
{

    /// <summary>
    /// Any caller holding an object from GetObject can change it through the setters, and later
    /// lookups see the change because the list holds the same instance.
    /// </summary>
    public class TechnologyObject
    {
        private int _technologyCategory;
        private int _technologyTypeID;
        private int _technologyDegree;
        private int _learnGeneralLevel;
        private int _showTechnology;
        private int _technologyTypeName;
        private int _technologyDesc;
        private string _technologyIcon;
        private int _consumeStudyPoints;

        public int TechnologyCategory
        {
            get { return _technologyCategory; }
            set { _technologyCategory = value; }
        }

        public int TechnologyTypeID
        {
            get { return _technologyTypeID; }
            set { _technologyTypeID = value; }
        }

        public int TechnologyDegree
        {
            get { return _technologyDegree; }
            set { _technologyDegree = value; }
        }

        public int LearnGeneralLevel
        {
            get { return _learnGeneralLevel; }
            set { _learnGeneralLevel = value; }
        }

        public int ShowTechnology
        {
            get { return _showTechnology; }
            set { _showTechnology = value; }
        }

        public int TechnologyTypeName
        {
            get { return _technologyTypeName; }
            set { _technologyTypeName = value; }
        }

        public int TechnologyDesc
        {
            get { return _technologyDesc; }
            set { _technologyDesc = value; }
        }

        public string TechnologyIcon
        {
            get { return _technologyIcon; }
            set { _technologyIcon = value; }
        }

        public int ConsumeStudyPoints
        {
            get { return _consumeStudyPoints; }
            set { _consumeStudyPoints = value; }
        }

        /// <summary>
        /// Builds a fresh object from any element without checking its tag. Numeric attributes use
        /// -1 as the ParseDecInt fallback, and the icon stays a string.
        /// </summary>
        public static TechnologyObject Load(SecurityElement element)
        {
            TechnologyObject outObj = new TechnologyObject();
            outObj.TechnologyCategory = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Technology_Category"), string.Empty), -1);
            outObj.TechnologyTypeID = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Technology_Type_ID"), string.Empty), -1);
            outObj.TechnologyDegree = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Technology_Degree"), string.Empty), -1);
            outObj.LearnGeneralLevel = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Learn_General_Level"), string.Empty), -1);
            outObj.ShowTechnology = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Show_Technology"), string.Empty), -1);
            outObj.TechnologyTypeName = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Technology_Type_Name"), string.Empty), -1);
            outObj.TechnologyDesc = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Technology_Desc"), string.Empty), -1);
            outObj.TechnologyIcon = StrParser.ParseStr(element.Attribute("Technology_Icon"), string.Empty);
            outObj.ConsumeStudyPoints = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Consume_Study_Points"), string.Empty), -1);

            return outObj;
        }
    }

    /// <summary>
    /// Every Load call appends to this list and nothing clears it, so loading twice keeps both
    /// sets, and GetObject then finds the copy loaded first.
    /// </summary>
    protected List<TechnologyObject> _techList = new List<TechnologyObject>();

    public TechnologyConfig()
    {

    }

    public override bool Load(SecurityElement element)
    {
        // Any root tag other than Items is rejected before the list is touched. A matching node
        // with no children also returns false.
        if (element.Tag != "Items")
        {
            return false;
        }
        if (element.Children != null)
        {

            foreach (SecurityElement childEle in element.Children)
            {
                // Each child is added unconditionally, so an element with missing attributes still
                // becomes an entry holding fallback values.
                TechnologyObject checkType = TechnologyObject.Load(childEle);

                _techList.Add(checkType);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Scans in load order and returns true with the first entry that matches both typeId and
    /// degree. If none matches, outObj is null and the result is false.
    /// </summary>
    public bool GetObject(int typeId, int degree, out TechnologyObject outObj)
    {

        foreach (TechnologyObject o in _techList)
        {
            if (o.TechnologyTypeID == typeId && o.TechnologyDegree == degree)
            {
                outObj = o;
                return true;
            }
        }

        outObj = null;
        return false;
    }
}
