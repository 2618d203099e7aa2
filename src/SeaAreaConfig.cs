using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// Sea area (port) table, keyed by Sea_Area_ID, read from an "Items" root whose "Item" children
/// each become one SeaAreaObject. A sea area and its port share the ID.
/// </summary>
public class SeaAreaConfig : ConfigBase
{
    public SeaAreaConfig()
    {
    }

    public class SeaAreaObject
    {
        public int SeaAreaID = 0;
        public int SeaAreaNameID = 0;
        public int PortNameID = 0;
        public string SceneName = "";
        public int CountryID = 0;
        public string CountryFlagIcon = "";
        public int LevelRequire = 0;
        public int FeatRequire = 0;
        public int TaskRequire = 0;
        public int CampRequire = 0;
        /// <summary>
        /// The port's place on the world map as "x,y", read with StrParser.ParseVec2.
        /// </summary>
        public string PortPosition = "";
        /// <summary>
        /// Nonzero when the port has a shipyard (designer building) that builds blueprints; the
        /// value orders such ports.
        /// </summary>
        public int BlueprintSort = 0;
    }

    private Dictionary<int, SeaAreaObject> _mSeaAreaObjectList = new Dictionary<int, SeaAreaObject>();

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
                    SeaAreaObject obj = new SeaAreaObject();
                    obj.SeaAreaID = StrParser.ParseDecInt(child.Attribute("Sea_Area_ID"), -1);
                    obj.SeaAreaNameID = StrParser.ParseDecInt(child.Attribute("Sea_Area_Name"), -1);
                    obj.PortNameID = StrParser.ParseDecInt(child.Attribute("Port_Name"), -1);
                    obj.SceneName = StrParser.ParseStr(child.Attribute("Scene_Name"), string.Empty);
                    obj.CountryID = StrParser.ParseDecInt(child.Attribute("Country_ID"), -1);
                    obj.CountryFlagIcon = StrParser.ParseStr(child.Attribute("Country_Flag_Icon"), string.Empty);
                    obj.LevelRequire = StrParser.ParseDecInt(child.Attribute("Level_Require"), 0);
                    obj.FeatRequire = StrParser.ParseDecInt(child.Attribute("Feat_Require"), 0);
                    obj.TaskRequire = StrParser.ParseDecInt(child.Attribute("Task_Require"), 0);
                    obj.CampRequire = StrParser.ParseDecInt(child.Attribute("Camp_Require"), 0);
                    obj.PortPosition = StrParser.ParseStr(child.Attribute("Port_Position"), string.Empty);
                    obj.BlueprintSort = StrParser.ParseDecInt(child.Attribute("Blueprint_Sort"), 0);
                    _mSeaAreaObjectList[obj.SeaAreaID] = obj;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false with seaAreaObject null when the ID is unknown.
    /// </summary>
    public bool GetSeaAreaElement(int seaAreaID, out SeaAreaObject seaAreaObject)
    {
        return _mSeaAreaObjectList.TryGetValue(seaAreaID, out seaAreaObject);
    }

    /// <summary>
    /// The live table, keyed by sea area ID.
    /// </summary>
    public Dictionary<int, SeaAreaObject> GetSeaAreaMap()
    {
        return _mSeaAreaObjectList;
    }

    /// <summary>
    /// The sea areas with a shipyard (nonzero Blueprint_Sort) open to the camp, either by their
    /// Camp_Require or because they require none (0), ordered by Blueprint_Sort.
    /// </summary>
    public List<SeaAreaObject> GetSeaAreaHasDesignerBuilding(int campID)
    {
        List<SeaAreaObject> list = new List<SeaAreaObject>();
        foreach (SeaAreaObject obj in _mSeaAreaObjectList.Values)
        {
            if (obj.BlueprintSort != 0 && (obj.CampRequire == 0 || obj.CampRequire == campID))
            {
                list.Add(obj);
            }
        }
        list.Sort(delegate(SeaAreaObject a, SeaAreaObject b) { return a.BlueprintSort.CompareTo(b.BlueprintSort); });
        return list;
    }
}
