/*
 * Reads the item table from an "Items" XML element into ItemElement records keyed by their
 * Item_ID, and answers lookups by that ID. Load walks each "Item" child and hands it to
 * LoadItemElement, which copies the row's attributes onto a new record. Load then stores the
 * record under its LogicID, so Load must run before either lookup can find anything. An attribute
 * missing from a row leaves its field at the initializer: numbers read as 0, Icon, ModelName,
 * GiftPackage and the formula strings as null, and PictureBlueprint and TmpName as empty strings.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;
using UnityEngine;

public class ItemConfig : ConfigBase
{
    public ItemConfig()
    {
    }
    /// <summary>
    /// One parsed row of the item table. Every field is public and writable, and lookups hand back
    /// the instance stored in the dictionary, so a caller's edit to a returned record is seen by
    /// every later lookup of that ID.
    /// </summary>
    public class ItemElement
    {
        public ItemElement()
        {
        }
        public string PictureBlueprint = "";
        public string TmpName = "";
        /// <summary>
        /// Used by Load as the dictionary key. Rows that share it overwrite each other, and the
        /// last one read wins.
        /// </summary>
        public int LogicID = 0;
        public int NameID = 0;
        public int ItemCategory = 0;
        public int ItemSmallCategory = 0;
        public int TypeNameID = 0;
        public int TypePosID = 0;
        public string Icon = null;
        public int DescriptionID = 0;
        public string ModelName = null;
        public int UseLevelLimit = 0;
        public int RarityLevel = 0;
        /// <summary>
        /// Filled from the DurationTime attribute in LoadItemElement, not from an attribute whose
        /// name mentions strengthening.
        /// </summary>
        public int StrengthenLevel = 0;
        public int BuyPrice = 0;
        public int SellPrice = 0;
        public int StackCountLimit = 0;
        public bool IsPermitSell = false;
        public bool IsPermitDiscard = false;
        public bool IsPermitStrengthen = false;
        public bool IsUsedDirectly = false;
        /// <summary>
        /// Written twice in LoadItemElement: first from Buffer_ID, then from War_Buffer_ID. A row
        /// with both attributes keeps the War_Buffer_ID value.
        /// </summary>
        public int TakeBuffID = 0;
        public string GiftPackage = null;
        public string FormulaUseItem = null;
        public string FormulaProduct = null;
        public int Valiant = 0; 
        public int Command = 0; 
        public int Intelligence = 0; 
        public int ShipLife = 0; 
        public int ShipSeaAttackMin = 0; 
        public int ShipSeaAttackMax = 0; 
        public int ShipSubmarineAttackMin = 0; 
        public int ShipSubmarineAttackMax = 0; 
        public int ShipSkillAttack = 0; 
        public int ShipDefense = 0; 
        public int ShipCrit = 0; 
        public int ShipDodge = 0; 
        public int ShipHit = 0; 
        public int ShipFillSpeed = 0; 
        public int ShipRange = 0; 
        public int PowerIncrease = 0; 
        public int PowerAttackIncrease = 0; 
        public int PowerBeAttackedIncrease = 0; 

    }
    /// <summary>
    /// Items keyed by LogicID and filled only by Load. Load never clears the map, so a second load
    /// merges its rows over the existing ones.
    /// </summary>
    private Dictionary<int, ItemElement> _mItemElementList = new Dictionary<int, ItemElement>();

    #region override functions

    /// <summary>
    /// Returns false when the root tag is not "Items" or the root has no children. Otherwise it
    /// returns true, even if no child was tagged "Item"; children with other tags are skipped
    /// without notice.
    /// </summary>
    public override bool Load(System.Security.SecurityElement element) 
    {
        if (element.Tag != "Items")
        {
            return false;
        }
        if (element.Children != null)
        {
            ItemElement itemElement;
            foreach (SecurityElement child in element.Children)
            {
                if (child.Tag == "Item")
                {
                    if (LoadItemElement(child, out itemElement))
                    {
                        // Uses indexer assignment rather than Add, so a repeated Item_ID replaces
                        // the earlier record instead of throwing.
                        _mItemElementList[itemElement.LogicID] = itemElement; 
                    }
                }
            }
            return true;
        }
        return false;
    }
    #endregion 
    
    /// <summary>
    /// Always creates a new record and returns true, so the success check in Load never skips a
    /// row. Each attribute is read only when present. Numeric ones go through StrParser.ParseDecInt
    /// with -1 passed as the default, or 0 for the boolean flags.
    /// </summary>
    private bool LoadItemElement(SecurityElement element, out ItemElement itemElement)
    {
        itemElement = new ItemElement();

        string item;
        // A row without Item_ID keeps LogicID 0, so Load files all such rows under key 0 and only
        // the last of them remains.
        item = element.Attribute("Item_ID");
        if (item != null)
        {
            itemElement.LogicID = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Item_Name");
        if (item != null)
        {
            itemElement.NameID = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Item_Type");
        if (item != null)
        {
            itemElement.ItemCategory = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Is_Strengthen");
        if (item != null)
        {
            // Any nonzero parse counts as permitted here, while Is_Sell and Is_Discard below need
            // the value to be exactly 1.
            itemElement.IsPermitStrengthen = StrParser.ParseDecInt(item, 0) != 0; 
        }

        item = element.Attribute("Type_Name_ID");
        if (item != null)
        {
            itemElement.TypeNameID = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Type_Pos_ID");
        if (item != null)
        {
            itemElement.TypePosID = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Item_Type_Small");
        if (item != null)
        {
            itemElement.ItemSmallCategory = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Item_Des");
        if (item != null)
        {
            itemElement.DescriptionID = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Icon");
        if (item != null)
        {
            itemElement.Icon = item;
        }

        item = element.Attribute("Model");
        if (item != null)
        {
            itemElement.ModelName = item;
        }

        item = element.Attribute("Rarity_Level");
        if (item != null)
        {
            itemElement.RarityLevel = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Use_Level");
        if (item != null)
        {
            itemElement.UseLevelLimit = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Buy_Price");
        if (item != null)
        {
            itemElement.BuyPrice = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Sell_Price");
        if (item != null)
        {
            itemElement.SellPrice = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Stack_Number");
        if (item != null)
        {
            itemElement.StackCountLimit = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("DurationTime");
        if (item != null)
        {
            // The DurationTime column is what sets StrengthenLevel.
            itemElement.StrengthenLevel = StrParser.ParseDecInt(item, -1);
        }
        item = element.Attribute("Is_Sell");
        if (item != null)
        {
            itemElement.IsPermitSell = StrParser.ParseDecInt(item, 0) == 1;
        }
        item = element.Attribute("Is_Discard");
        if (item != null)
        {
            itemElement.IsPermitDiscard = StrParser.ParseDecInt(item, 0) == 1;
        }

        item = element.Attribute("General_Chivalrous");
        if (item != null)
        {
            itemElement.Valiant = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("General_Command");
        if (item != null)
        {
            itemElement.Command = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("General_Intelligence");
        if (item != null)
        {
            itemElement.Intelligence = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("WarShip_Life");
        if (item != null)
        {
            itemElement.ShipLife = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Min_Sea_Attack");
        if (item != null)
        {
            itemElement.ShipSeaAttackMin = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Max_Sea_Attack");
        if (item != null)
        {
            itemElement.ShipSeaAttackMax = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Min_Submarine_Attack");
        if (item != null)
        {
            itemElement.ShipSubmarineAttackMin = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Max_Submarine_Attack");
        if (item != null)
        {
            itemElement.ShipSubmarineAttackMax = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Skill_Addition");
        if (item != null)
        {
            itemElement.ShipSkillAttack = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("WarShip_Defense");
        if (item != null)
        {
            itemElement.ShipDefense = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Crit_Rate");
        if (item != null)
        {
            itemElement.ShipCrit = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Dodge_Rate");
        if (item != null)
        {
            itemElement.ShipDodge = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Hit_Rate");
        if (item != null)
        {
            itemElement.ShipHit = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Fill_Speed");
        if (item != null)
        {
            itemElement.ShipFillSpeed = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Buffer_ID");
        if (item != null)
        {
            itemElement.TakeBuffID = StrParser.ParseDecInt(item, -1);
        }
        // Runs after Buffer_ID and writes the same field, so when both attributes are present this
        // one decides TakeBuffID.
        item = element.Attribute("War_Buffer_ID");
        if (item != null)
        {
            itemElement.TakeBuffID = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("WarShip_Range");
        if (item != null)
        {
            itemElement.ShipRange = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Power_Time_Up");
        if (item != null)
        {
            itemElement.PowerIncrease = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Power_Attack_Up");
        if (item != null)
        {
            itemElement.PowerAttackIncrease = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Power_Attacked_Up");
        if (item != null)
        {
            itemElement.PowerBeAttackedIncrease = StrParser.ParseDecInt(item, -1);
        }
        item = element.Attribute("Package_Info");
        if (item != null)
        {
            itemElement.GiftPackage = item;
        }
        item = element.Attribute("Is_Use");
        if (item != null)
        {
            // Compares the raw text rather than a parsed number, so only the exact string "1" sets
            // the flag; a value such as "01" leaves it false.
            itemElement.IsUsedDirectly = item.Equals("1");
        }

        item = element.Attribute("Consume_Info");
        if (item != null)
        {
            itemElement.FormulaUseItem = item;
        }

        item = element.Attribute("Produce_Info");
        if (item != null)
        {
            itemElement.FormulaProduct = item;
        }

        item = element.Attribute("Picture");
        if (item != null)
        {
            itemElement.PictureBlueprint = item;
        }

        item = element.Attribute("Tmp_Name");
        if ( item != null )
        {
            itemElement.TmpName = item;
        }
        // No attribute is required, so even a row with no recognised attributes yields a valid
        // record.
        return true;
    }
    
    /// <summary>
    /// Try-style lookup. For an unknown ID it returns false and sets itemElement to null; otherwise
    /// it returns true and the stored, shared instance.
    /// </summary>
    public bool GetItemElement(int itemLogicID, out ItemElement itemElement)
    {
        itemElement = null;
        if (!_mItemElementList.TryGetValue(itemLogicID, out itemElement))
        {
            return false;
        }
        return true; 
    }

    // 根据物品ID获取物品数据
    public ItemElement GetItemElementById(int itemLogicID)
    {
        // Checks ContainsKey and then reads through the indexer, so an unknown ID yields null
        // instead of a KeyNotFoundException.
        if (!_mItemElementList.ContainsKey(itemLogicID))
        {
            return null;
        }
        return _mItemElementList[itemLogicID];
    }
}
