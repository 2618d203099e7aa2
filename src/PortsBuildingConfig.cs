using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// One building of a port, a row of the port building table.
/// </summary>
public class BuildingElement
{
    public int _buildingID = 0;
    /// <summary>
    /// The kind of building, cast to EBuildingType.
    /// </summary>
    public int _buildingType = 0;
    public int buildingNameID = 0;
    public int _buildingNpcNameID = 0;
    public string _buildIcon = "";
    public string _buildingNpcIcon = "";
    public int _flourishRequire = 0;
    public int _defenseRequire = 0;
    public int _campID = 0;
    public string _buildingModelName = "";
    public string _buildingTextureName = "";
    public string _buildingParticleName = "";
    public int _functionID = 0;
    public int _buffID = 0;
}

/// <summary>
/// Port building table read from an "Items" root: each "Item" child is one building of the port
/// named by Port_ID. A port's buildings are grouped by kind (Building_Type), each kind's list in
/// file order, so that a port may list several levels of one kind by flourish requirement.
/// </summary>
public class PortsBuildingConfig : ConfigBase
{
    public PortsBuildingConfig()
    {
    }

    private Dictionary<int, PortBuildingElement> _mPortBuildingElementList = new Dictionary<int, PortBuildingElement>();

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
                if (child.Tag != "Item")
                {
                    continue;
                }
                int portID = StrParser.ParseDecInt(child.Attribute("Port_ID"), -1);
                BuildingElement building = new BuildingElement();
                building._buildingID = StrParser.ParseDecInt(child.Attribute("Building_ID"), -1);
                building._buildingType = StrParser.ParseDecInt(child.Attribute("Building_Type"), -1);
                building.buildingNameID = StrParser.ParseDecInt(child.Attribute("Building_Name"), -1);
                building._buildingNpcNameID = StrParser.ParseDecInt(child.Attribute("NPC_Name"), -1);
                building._buildIcon = StrParser.ParseStr(child.Attribute("Building_Icon"), string.Empty);
                building._buildingNpcIcon = StrParser.ParseStr(child.Attribute("NPC_Icon"), string.Empty);
                building._flourishRequire = StrParser.ParseDecInt(child.Attribute("Flourish_Require"), 0);
                building._defenseRequire = StrParser.ParseDecInt(child.Attribute("Defense_Require"), 0);
                building._campID = StrParser.ParseDecInt(child.Attribute("Camp_ID"), 0);
                building._buildingModelName = StrParser.ParseStr(child.Attribute("Model"), string.Empty);
                building._buildingTextureName = StrParser.ParseStr(child.Attribute("Texture"), string.Empty);
                building._buildingParticleName = StrParser.ParseStr(child.Attribute("Particle"), string.Empty);
                building._functionID = StrParser.ParseDecInt(child.Attribute("Function_ID"), 0);
                building._buffID = StrParser.ParseDecInt(child.Attribute("Buff_ID"), 0);

                PortBuildingElement port;
                if (!_mPortBuildingElementList.TryGetValue(portID, out port))
                {
                    port = new PortBuildingElement();
                    port._portID = portID;
                    _mPortBuildingElementList[portID] = port;
                }
                List<BuildingElement> kindList;
                if (!port._buildingListByKind.TryGetValue(building._buildingType, out kindList))
                {
                    kindList = new List<BuildingElement>();
                    port._buildingListByKind[building._buildingType] = kindList;
                }
                kindList.Add(building);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false with portBuildingElement null when the port has no buildings.
    /// </summary>
    public bool GetPortBuildingElement(int portID, out PortBuildingElement portBuildingElement)
    {
        return _mPortBuildingElementList.TryGetValue(portID, out portBuildingElement);
    }
}
