/*
 * Loads per-item strengthening rows from an "Items" element and groups them by ItemID.
 * GetStrengthenElement returns one entry per item, and that entry's CanStrengthenList holds every
 * row for the item, keyed by StrengthenID. Load relies on rows of the same item being adjacent. It
 * remembers the last ItemID seen and keeps appending to that item's group until the ID changes.
 * The group head is itself the item's first row, so its own stat fields carry that row's values,
 * and it also appears inside its own list.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;
using UnityEngine;

public class ItemStrengthenConfig : ConfigBase
{
    /// <summary>
    /// 新的数据格式 
    /// </summary>
    public class StrengthenElement
    {
        public int ItemID; //物品ID
        public int StrengthenID; //强化ID 
        public int StrengthenLevel; //强化等级 
        public int CostPrice; //强化消耗铜钱
        public int WarshipLife; //战舰生命 
        public int MaxSeaAttack; //海面伤害最大值 
        public int MinSeaAttack; //海面伤害最小值 
        public int MaxSubmarineAttack; //潜艇伤害最大值 
        public int MinSubmarineAttack; //潜艇伤害最小值 
        public int WarshipDefense; //战舰防御 
        public int SkillAttackAddition; // 技能伤害加成 
        public int BionicUp; //感应强化
        public int BuyPrice; // 购买价格
        public int SellPrice; // 出售价格

        public Dictionary<int, StrengthenElement> CanStrengthenList = new Dictionary<int, StrengthenElement>(); //该物品支持的强化列表  
    }
    public ItemStrengthenConfig()
    {
    }
    

    // key为 ItemID 
    protected Dictionary<int, StrengthenElement> _mStrengthenElementList = new Dictionary<int, StrengthenElement>();

    #region override functions

    /// <summary>
    /// Returns false for a root not tagged "Items" or with no children; non-"Item" children are
    /// skipped. The map is never cleared, so a repeated load adds to or replaces existing groups.
    /// </summary>
    public override bool Load(System.Security.SecurityElement element)
    {
        if (element.Tag != "Items")
        {
            return false;
        }
        if (element.Children != null)
        {
            // Holds the ItemID of the current run of adjacent rows. It starts at -1 so that the
            // first row opens a new group.
            int lastItemLogicID = -1;
            StrengthenElement strengthenElement;
            foreach (SecurityElement child in element.Children)
            {
                if (child.Tag == "Item")
                {
                    if (!LoadStrengthenElement(child, out strengthenElement))
                    {
                        continue;
                    }

                    // Same ItemID as the previous row, so the row is appended to the existing
                    // group head. Dictionary.Add throws ArgumentException if two rows of one item
                    // share a StrengthenID.
                    if (lastItemLogicID == strengthenElement.ItemID)
                    {
                        StrengthenElement ele = _mStrengthenElementList[lastItemLogicID];
                        ele.CanStrengthenList.Add(strengthenElement.StrengthenID, strengthenElement);
                    }
                    else
                    {
                        // A new ItemID makes this row the group head and the first member of its
                        // own list. If an ItemID reappears after a different one, the indexer
                        // replaces the earlier group. Example: rows with ItemIDs 5, 5, 7, 5 leave
                        // item 5 with only the fourth row in its list.
                        lastItemLogicID = strengthenElement.ItemID;
                        strengthenElement.CanStrengthenList.Add(strengthenElement.StrengthenID, strengthenElement);
                        _mStrengthenElementList[strengthenElement.ItemID] = strengthenElement;
                    }
                }
            }
            return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// 
    /// 读取新的数据格式 
    /// 每行可强化列表 
    /// </summary>
    public bool LoadStrengthenElement(SecurityElement element, out StrengthenElement strengthenElement)
    {
        // Always returns true with a new element. Attributes absent from the row leave their field
        // at 0, and present ones go through ParseDecInt with -1 as the default.
        strengthenElement = new StrengthenElement();

        string item;
        item = element.Attribute("Item_ID");
        if (item != null)
        {
            strengthenElement.ItemID = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Strengthen_ID");
        if (item != null)
        {
            strengthenElement.StrengthenID = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Stengthen_Level"); // q强化的策划敲错了 == ， 难怪美术都找不到强化等级 
        if (item != null)
        {
            strengthenElement.StrengthenLevel = StrParser.ParseDecInt(item, -1);
        }
        item = element.Attribute("Price");
        if (item != null)
        {
            strengthenElement.CostPrice = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("WarShip_Life");
        if (item != null)
        {
            strengthenElement.WarshipLife = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Max_Sea_Attack");
        if (item != null)
        {
            strengthenElement.MaxSeaAttack = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Min_Sea_Attack");
        if (item != null)
        {
            strengthenElement.MinSeaAttack = StrParser.ParseDecInt(item, -1);
        }
        item = element.Attribute("Max_Submarine_Attack");
        if (item != null)
        {
            strengthenElement.MaxSubmarineAttack = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Min_Submarine_Attack");
        if (item != null)
        {
            strengthenElement.MinSubmarineAttack = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("WarShip_Defense");
        if (item != null)
        {
            strengthenElement.WarshipDefense = StrParser.ParseDecInt(item, -1);
        }
        item = element.Attribute("Skill_Addition");
        if (item != null)
        {
            strengthenElement.SkillAttackAddition = StrParser.ParseDecInt(item, -1);
        }
        item = element.Attribute("Bionic_UP");
        if (item != null)
        {
            strengthenElement.BionicUp = StrParser.ParseDecInt(item, -1);
        }
        
        item = element.Attribute("Buy_Price");
        if (item != null)
        {
            strengthenElement.BuyPrice = StrParser.ParseDecInt(item, -1);
        }

        item = element.Attribute("Sell_Price");
        if (item != null)
        {
            strengthenElement.SellPrice = StrParser.ParseDecInt(item, -1);
        }

        return true;
    }

    
    /// <summary>
    /// Returns the group head for an item, or null for an unknown ID. The per-level rows for the
    /// item are in the head's CanStrengthenList, head included.
    /// </summary>
    public StrengthenElement GetStrengthenElement(int itemLogicID)
    {
        StrengthenElement element = null;
        if (_mStrengthenElementList.TryGetValue(itemLogicID, out element))
        {
            return element;
        }
        return null; 
    }
}
