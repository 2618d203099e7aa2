/*
 * Reads ship blueprint engineer rows from an XML element into a dictionary keyed by engineer ID,
 * then hands back single rows by that ID. Load must run before GetShipItem; both use the same
 * dictionary, and Load never clears it, so a second Load adds to or overwrites earlier rows.
 */
using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// Ship blueprint engineer table, keyed by Ship_Blueprint_Engineer_ID, read from an "Items" root
/// whose "Item" children each become one ShipItem.
/// </summary>
public class BlueprintConfig : ConfigBase
{
    public BlueprintConfig()
    {
    }

    public class ShipItem
    {
        public int Ship_Blueprint_Engineer_ID = 0;
        public int Ship_Blueprint_Engineer_Name = 0;
        public int Ship_Blueprint_Engineer_Des = 0;
        public string Blueprint_Icon = "";
    }

    private Dictionary<int, ShipItem> _mShipItemList = new Dictionary<int, ShipItem>();

    public override bool Load(SecurityElement element)
    {
        // A root of the wrong tag returns false before any row is read.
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
                    ShipItem shipItem = new ShipItem();
                    // -1 is passed as the fallback for each numeric attribute.
                    shipItem.Ship_Blueprint_Engineer_ID = StrParser.ParseDecInt(child.Attribute("Ship_Blueprint_Engineer_ID"), -1);
                    shipItem.Ship_Blueprint_Engineer_Name = StrParser.ParseDecInt(child.Attribute("Ship_Blueprint_Engineer_Name"), -1);
                    shipItem.Ship_Blueprint_Engineer_Des = StrParser.ParseDecInt(child.Attribute("Ship_Blueprint_Engineer_Des"), -1);
                    shipItem.Blueprint_Icon = StrParser.ParseStr(child.Attribute("Blueprint_Icon"), string.Empty);
                    // An ID that repeats overwrites the earlier row, so the last one in the file
                    // wins.
                    _mShipItemList[shipItem.Ship_Blueprint_Engineer_ID] = shipItem;
                }
            }
            // True whenever the root has children, even if none is tagged "Item"; a root without
            // children gives false.
            return true;
        }
        return false;
    }

    /// <summary>
    /// The engineer's row, or null.
    /// </summary>
    public ShipItem GetShipItem(int engineerID)
    {
        ShipItem shipItem;
        if (_mShipItemList.TryGetValue(engineerID, out shipItem))
        {
            return shipItem;
        }
        return null;
    }
}
