/*
 * Builds a lookup of army soul rows keyed by item ID and then level from a parsed XML element, and
 * answers queries by both keys. Load reads each "Item" child's attributes through
 * StrParser.ParseDecInt, passing -1 for the two keys and 0 for the other columns.
 */
using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// Army soul (jun hun) table: one row per soul item and level, read from an "Items" root whose
/// "Item" children carry Item_ID, Level and the columns named like the fields below.
/// </summary>
public class ArmySoulConfig : ConfigBase
{
    public ArmySoulConfig()
    {
    }

    /// <summary>
    /// One table row: Item_ID and Level are its keys, and the rest are per-level values read from
    /// attributes of the same names.
    /// </summary>
    public class ArmySoulElement
    {
        public int Item_ID = 0;
        public int Level = 0;
        public int Exp = 0;
        public int Additional_Exp = 0;
        public int Max_Life_Modify = 0;
        public int Sea_Attack_Modify = 0;
        public int Submarine_Attack_Modify = 0;
        public int WarShip_Defense_Modify = 0;
        public int Skill_Addition_Modify = 0;
        public int WarShip_Range_Modify = 0;
        public int Power_Initial_Modify = 0;
    }

    // key: item ID, then level
    private Dictionary<int, Dictionary<int, ArmySoulElement>> _mArmySoulElementList = new Dictionary<int, Dictionary<int, ArmySoulElement>>();

    public override bool Load(SecurityElement element)
    {
        // Any other root tag rejects the element before anything is stored.
        if (element.Tag != "Items")
        {
            return false;
        }
        // A root without children returns false; rows from earlier Load calls stay, since the
        // table is never cleared.
        if (element.Children != null)
        {
            foreach (SecurityElement child in element.Children)
            {
                // Children with other tags are skipped silently.
                if (child.Tag != "Item")
                {
                    continue;
                }
                ArmySoulElement soul = new ArmySoulElement();
                // A row that lacks these attributes is still stored, under whatever keys the
                // parser yields.
                soul.Item_ID = StrParser.ParseDecInt(child.Attribute("Item_ID"), -1);
                soul.Level = StrParser.ParseDecInt(child.Attribute("Level"), -1);
                soul.Exp = StrParser.ParseDecInt(child.Attribute("Exp"), 0);
                soul.Additional_Exp = StrParser.ParseDecInt(child.Attribute("Additional_Exp"), 0);
                soul.Max_Life_Modify = StrParser.ParseDecInt(child.Attribute("Max_Life_Modify"), 0);
                soul.Sea_Attack_Modify = StrParser.ParseDecInt(child.Attribute("Sea_Attack_Modify"), 0);
                soul.Submarine_Attack_Modify = StrParser.ParseDecInt(child.Attribute("Submarine_Attack_Modify"), 0);
                soul.WarShip_Defense_Modify = StrParser.ParseDecInt(child.Attribute("WarShip_Defense_Modify"), 0);
                soul.Skill_Addition_Modify = StrParser.ParseDecInt(child.Attribute("Skill_Addition_Modify"), 0);
                soul.WarShip_Range_Modify = StrParser.ParseDecInt(child.Attribute("WarShip_Range_Modify"), 0);
                soul.Power_Initial_Modify = StrParser.ParseDecInt(child.Attribute("Power_Initial_Modify"), 0);

                Dictionary<int, ArmySoulElement> levels;
                // The first row of an item creates that item's level table.
                if (!_mArmySoulElementList.TryGetValue(soul.Item_ID, out levels))
                {
                    levels = new Dictionary<int, ArmySoulElement>();
                    _mArmySoulElementList[soul.Item_ID] = levels;
                }
                // This is assignment, not Add, so a repeated item and level pair replaces the
                // earlier row instead of throwing.
                levels[soul.Level] = soul;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// The row of that soul item at that level, or null.
    /// </summary>
    public ArmySoulElement GetArmySoulElement(int itemLogicID, int level)
    {
        Dictionary<int, ArmySoulElement> levels;
        ArmySoulElement soul;
        // A missing item and a missing level both give null.
        if (_mArmySoulElementList.TryGetValue(itemLogicID, out levels) && levels.TryGetValue(level, out soul))
        {
            return soul;
        }
        return null;
    }
}
