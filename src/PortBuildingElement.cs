/*
 * Groups a port's buildings into lists keyed by an int kind. GetBuildingElement scans every list
 * for a matching _buildingID and returns the first match, or null.
 */
using System.Collections.Generic;

public class PortBuildingElement
{
    public int _portID;
    public Dictionary<int, List<BuildingElement>> _buildingListByKind = new Dictionary<int, List<BuildingElement>>();

    public BuildingElement GetBuildingElement(int logicID)
    {
        foreach (var current in this._buildingListByKind.Values)
        {
            foreach (BuildingElement current2 in current)
            {
                if (current2._buildingID == logicID)
                {
                    return current2;
                }
            }
        }
        return null;
    }
}
