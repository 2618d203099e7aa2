/*
 * Builds a lookup of warship definitions from a SecurityElement tree and answers queries by
 * warship ID. The config-level Load expects an element tagged "Items" and passes each child to
 * WarshipObject.Load, which copies one attribute per property, parsing most as decimal integers
 * and three as hexadecimal. The parsed objects go into a dictionary keyed by WarshipID, with the
 * first entry for an ID kept. The Get methods read that dictionary after loading: most report a
 * miss through a false return and a default out value, while GetWarshipObjectByID returns null.
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

/// <summary>
/// Holds every warship definition loaded so far; the dictionary is never cleared, so repeated Load
/// calls add to it.
/// </summary>
public class WarshipConfig : ConfigBase
{
    /// <summary>
    /// One warship row from the config; each integer property is filled from the row attribute of
    /// the matching name.
    /// </summary>
    public class WarshipObject
    {
        /// <summary>
        /// Backing fields are protected so a subclass of WarshipObject can read them directly.
        /// </summary>
        protected int _warshipID;
        protected int _warshipTypeID;
        protected int _warshipName;
        protected int _warshipRare;
        protected string _warshipIntactModel;
        protected int _warshipNormalAttack;
        protected int _warshipIntactEffect;
        protected int _warshipDamageEffect;
        protected string _warshipIcon;
        protected int _sellPrice;
        protected int _warshipIntroduction;
        protected int _warshipTon;
        protected int _maxLife;
        protected int _maxSeaAttack;
        protected int _minSeaAttack;
        protected int _maxSubmarineAttack;
        protected int _minSubmarineAttack;
        protected int _warshipDefense;
        protected int _skillAddition;
        protected int _fillSpeed;
        protected int _powerTimeUp;
        protected int _powerAttackedUp;
        protected int _powerAttackUp;
        protected int _warshipRange;
        protected int _hitRate;
        protected int _critRate;
        protected int _dodgeRate;
        protected int _warshipMainGuns;
        protected int _gunsFirst;
        protected int _gunsSecond;
        protected int _hullArmorFirst;
        protected int _hullArmorSecond;
        protected int _hullArmorThird;
        protected int _shipboardArmorFirst;
        protected int _shipboardArmorSecond;
        protected int _assistantWeaponFirst;
        protected int _assistantWeaponSecond;
        /// <summary>
        /// Raw, unparsed text of the Warship_Level attribute. It has no setter, so only the object
        /// initializer in Load assigns it, and it stays null when the attribute is absent because
        /// SecurityElement.Attribute returns null for a missing name.
        /// </summary>
        protected string mWarshipLevel = null;

        public int WarshipID
        {
            get { return _warshipID; }
            set { _warshipID = value; }
        }

        public int TypeID
        {
            get { return _warshipTypeID; }
            set { _warshipTypeID = value; }
        }
    
        public int Name
        {
            get { return _warshipName; }
            set { _warshipName = value; }
        }
    
        public int WarshipRare
        {
            get { return _warshipRare; }
            set { _warshipRare = value; }
        }
    
        public string WarshipIntactModel
        {
            get { return _warshipIntactModel; }
            set { _warshipIntactModel = value; }
        }
    
        public int WarshipNormalAttack
        {
            get { return _warshipNormalAttack; }
            set { _warshipNormalAttack = value; }
        }
    
        public int WarshipIntactEffect
        {
            get { return _warshipIntactEffect; }
            set { _warshipIntactEffect = value; }
        }
    
        public int WarshipDamageEffect
        {
            get { return _warshipDamageEffect; }
            set { _warshipDamageEffect = value; }
        }
    
        public string WarshipIcon
        {
            get { return _warshipIcon; }
            set { _warshipIcon = value; }
        }
    
        public int SellPrice
        {
            get { return _sellPrice; }
            set { _sellPrice = value; }
        }
    
        public int WarshipIntroduction
        {
            get { return _warshipIntroduction; }
            set { _warshipIntroduction = value; }
        }
    
        public int WarshipTon
        {
            get { return _warshipTon; }
            set { _warshipTon = value; }
        }
    
        public int MaxLife
        {
            get { return _maxLife; }
            set { _maxLife = value; }
        }
    
        public int MaxSeaAttack
        {
            get { return _maxSeaAttack; }
            set { _maxSeaAttack = value; }
        }
    
        public int MinSeaAttack
        {
            get { return _minSeaAttack; }
            set { _minSeaAttack = value; }
        }
    
        public int MaxSubmarineAttack
        {
            get { return _maxSubmarineAttack; }
            set { _maxSubmarineAttack = value; }
        }
    
        public int MinSubmarineAttack
        {
            get { return _minSubmarineAttack; }
            set { _minSubmarineAttack = value; }
        }
    
        public int WarshipDefense
        {
            get { return _warshipDefense; }
            set { _warshipDefense = value; }
        }
    
        public int SkillAddition
        {
            get { return _skillAddition; }
            set { _skillAddition = value; }
        }
    
        public int FillSpeed
        {
            get { return _fillSpeed; }
            set { _fillSpeed = value; }
        }

        /// <summary>
        /// Recomputed from FillSpeed on every read rather than stored. For example FillSpeed 2
        /// gives 6 / 2 = 3. FillSpeed 0 makes the getter throw DivideByZeroException.
        /// </summary>
        public int ActualFillSpeed
        {
            get { return GetActualFillSpeed(_fillSpeed); }
        }
    
        public int PowerTimeUp
        {
            get { return _powerTimeUp; }
            set { _powerTimeUp = value; }
        }
    
        public int PowerAttackedUp
        {
            get { return _powerAttackedUp; }
            set { _powerAttackedUp = value; }
        }
    
        public int PowerAttackUp
        {
            get { return _powerAttackUp; }
            set { _powerAttackUp = value; }
        }
    
        public int WarshipRange
        {
            get { return _warshipRange; }
            set { _warshipRange = value; }
        }
    
        public int HitRate
        {
            get { return _hitRate; }
            set { _hitRate = value; }
        }
    
        public int CritRate
        {
            get { return _critRate; }
            set { _critRate = value; }
        }
    
        public int DodgeRate
        {
            get { return _dodgeRate; }
            set { _dodgeRate = value; }
        }
    
        public int WarshipMainGuns
        {
            get { return _warshipMainGuns; }
            set { _warshipMainGuns = value; }
        }
    
        public int GunsFirst
        {
            get { return _gunsFirst; }
            set { _gunsFirst = value; }
        }
    
        public int GunsSecond
        {
            get { return _gunsSecond; }
            set { _gunsSecond = value; }
        }
    
        public int HullArmorFirst
        {
            get { return _hullArmorFirst; }
            set { _hullArmorFirst = value; }
        }
    
        public int HullArmorSecond
        {
            get { return _hullArmorSecond; }
            set { _hullArmorSecond = value; }
        }
    
        public int HullArmorThird
        {
            get { return _hullArmorThird; }
            set { _hullArmorThird = value; }
        }
    
        public int ShipboardArmorFirst
        {
            get { return _shipboardArmorFirst; }
            set { _shipboardArmorFirst = value; }
        }
    
        public int ShipboardArmorSecond
        {
            get { return _shipboardArmorSecond; }
            set { _shipboardArmorSecond = value; }
        }
    
        public int AssistantWeaponFirst
        {
            get { return _assistantWeaponFirst; }
            set { _assistantWeaponFirst = value; }
        }
    
        public int AssistantWeaponSecond
        {
            get { return _assistantWeaponSecond; }
            set { _assistantWeaponSecond = value; }
        }

        /// <summary>
        /// Read-only view of the level text; callers must parse it themselves and handle null.
        /// </summary>
        public string WarshipLevelString
        {
            get { return mWarshipLevel; }   
        }

        /// <summary>
        /// Builds one warship from a single child element. Each attribute is read with ParseStr
        /// using an empty-string fallback, and the numeric ones are then parsed with -1 passed as
        /// the fallback argument.
        /// </summary>
        public static WarshipObject Load(SecurityElement element)
        {
            // WarShip_Attack, WarShip_Intact_Effect and WarShip_Damage_Effect go through
            // ParseHexInt, while every other integer goes through ParseDecInt. A config value
            // therefore has to be written in the base its column is parsed with.
            return new WarshipObject {
                WarshipID = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("WarShip"), string.Empty), -1), 
                TypeID = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("WarShip_Type_ID"), string.Empty), -1), 
                Name = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("WarShip_Name"), string.Empty), -1), 
                WarshipRare = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("WarShip_Rare"), string.Empty), -1), 
                WarshipIntactModel = StrParser.ParseStr(element.Attribute("WarShip_Intact_Model"), string.Empty), 
                WarshipNormalAttack = StrParser.ParseHexInt(StrParser.ParseStr(element.Attribute("WarShip_Attack"), string.Empty), -1), 
                WarshipIntactEffect = StrParser.ParseHexInt(StrParser.ParseStr(element.Attribute("WarShip_Intact_Effect"), string.Empty), -1), 
                WarshipDamageEffect = StrParser.ParseHexInt(StrParser.ParseStr(element.Attribute("WarShip_Damage_Effect"), string.Empty), -1), 
                WarshipIcon = StrParser.ParseStr(element.Attribute("WarShip_Icon"), string.Empty), 
                SellPrice = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Sell_Price"), string.Empty), -1), 
                WarshipIntroduction = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("WarShip_Introduction"), string.Empty), -1), 
                WarshipTon = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("WarShip_Ton"), string.Empty), -1), 
                MaxLife = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("WarShip_Max_Life"), string.Empty), -1), 
                MaxSeaAttack = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Max_Sea_Attack"), string.Empty), -1), 
                MinSeaAttack = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Min_Sea_Attack"), string.Empty), -1), 
                MaxSubmarineAttack = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Max_Submarine_Attack"), string.Empty), -1), 
                MinSubmarineAttack = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Min_Submarine_Attack"), string.Empty), -1), 
                WarshipDefense = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("WarShip_Defense"), string.Empty), -1), 
                SkillAddition = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Skill_Addition"), string.Empty), -1), 
                FillSpeed = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Fill_Speed"), string.Empty), -1), 
                PowerTimeUp = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Power_Time_Up"), string.Empty), -1), 
                PowerAttackedUp = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Power_Attacked_Up"), string.Empty), -1), 
                PowerAttackUp = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Power_Attack_Up"), string.Empty), -1), 
                WarshipRange = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("WarShip_Range"), string.Empty), -1), 
                HitRate = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Hit_Rate"), string.Empty), -1), 
                CritRate = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Crit_Rate"), string.Empty), -1), 
                DodgeRate = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Dodge_Rate"), string.Empty), -1), 
                WarshipMainGuns = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("WarShip_MainGuns"), string.Empty), -1), 
                GunsFirst = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Guns_First"), string.Empty), -1), 
                GunsSecond = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Guns_Second"), string.Empty), -1), 
                HullArmorFirst = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Hull_Armor_First"), string.Empty), -1), 
                HullArmorSecond = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Hull_Armor_Second"), string.Empty), -1), 
                HullArmorThird = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Hull_Armor_Third"), string.Empty), -1), 
                ShipboardArmorFirst = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Shipboard_Armor_First"), string.Empty), -1), 
                ShipboardArmorSecond = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Shipboard_Armor_Second"), string.Empty), -1), 
                AssistantWeaponFirst = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Assistant_Weapon_First"), string.Empty), -1), 
                AssistantWeaponSecond = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("Assistant_Weapon_Second"), string.Empty), -1),
                mWarshipLevel = element.Attribute("Warship_Level")
            };
        }
    }

    /// <summary>
    /// Keyed by WarshipID; Load writes to it, and every Get method reads from it.
    /// </summary>
    protected Dictionary<int, WarshipObject> _warshipObjectDict = new Dictionary<int, WarshipObject>();

    /// <summary>
    /// Upper bound of the multiplication loop in GetActualFillSpeed; with 3 the numerator is 2 × 3
    /// = 6.
    /// </summary>
    public readonly static int MaxFillSpeedAttr = 3;
    /// <summary>
    /// Turns the configured fill speed into a quotient of MaxFillSpeedAttr factorial. With the
    /// value 3 the results are 1 → 6, 2 → 3, 3 → 2, 4 → 1 and 7 → 0.
    /// </summary>
    public static int GetActualFillSpeed(int xmlFillSpeed)
    {
        // Starts at 1 so the loop below forms the product 1 × 2 × … × MaxFillSpeedAttr.
        int actualFillSpeed = 1;

        // Multiplies 2 through MaxFillSpeedAttr inclusive; if MaxFillSpeedAttr were below 2, the
        // loop would not run and the numerator would stay 1.
        for (int addMulti = 2; addMulti <= MaxFillSpeedAttr; addMulti++ )
        {  
            actualFillSpeed *= addMulti;
        }

        // Integer division truncates toward zero, so 6 / 4 gives 1, and a negative input such as
        // -1 gives -6. An input of 0 throws DivideByZeroException.
        return actualFillSpeed / xmlFillSpeed;
    }

    /// <summary>
    /// Returns false, adding nothing, when the root tag is wrong. It returns true otherwise, even
    /// if no children were present.
    /// </summary>
    public override bool Load(SecurityElement element)
    {
        // The tag comparison is exact and case-sensitive.
        if (element.Tag != "Items")
        {
            return false;
        }

        // Children is null for an element without child elements, so this guard makes an empty
        // "Items" element load as success with nothing added.
        if (element.Children != null)
        {
            foreach (SecurityElement child in element.Children)
            {
                WarshipObject WarshipElement = WarshipObject.Load(child);
                // A later row whose WarshipID already exists is dropped, so the first definition
                // read for an ID wins, including entries left by earlier Load calls.
                if (!(_warshipObjectDict.ContainsKey(WarshipElement.WarshipID)))
                    _warshipObjectDict[WarshipElement.WarshipID] = WarshipElement;
            }
        }

        return true;
    }

    /// <summary>
    /// Out-parameter lookup: element is the stored object on a hit, and null with a false return on
    /// a miss.
    /// </summary>
    public bool GetWarshipElement(int warshipID, out WarshipObject element)  
    {
        element = null;
        if (!_warshipObjectDict.TryGetValue(warshipID, out element))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns false with a null out value on a miss. On a hit the out value is the stored
    /// WarshipIntactModel string, which may itself be empty.
    /// </summary>
    public bool GetWarshipResourceID(int warshipID, out string warshipResource)
    {
        warshipResource = null;
        if (!_warshipObjectDict.ContainsKey(warshipID))
        {
            return false;
        }
        warshipResource = _warshipObjectDict[warshipID].WarshipIntactModel;
        return true;
    }

    /// <summary>
    /// On a miss the out value is 0 and the method returns false. The bool, not the number, tells a
    /// miss apart from a stored 0.
    /// </summary>
    public bool GetWarshipNormalAttackID(int warshipID, out int warshipNormalAttackID)
    {
        warshipNormalAttackID = 0;
        if (!_warshipObjectDict.ContainsKey(warshipID))
        {
            return false;
        }
        warshipNormalAttackID = _warshipObjectDict[warshipID].WarshipNormalAttack;
        return true;
    }

    /// <summary>
    /// Uses the same pattern as the normal-attack lookup: false with 0 on a miss, the stored
    /// hex-parsed value on a hit.
    /// </summary>
    public bool GetWarshipIntactEffectID(int warshipID, out int warshipIntactEffectID)
    {
        warshipIntactEffectID = 0;
        if (!_warshipObjectDict.ContainsKey(warshipID))
        {
            return false;
        }
        warshipIntactEffectID = _warshipObjectDict[warshipID].WarshipIntactEffect;
        return true;
    }

    /// <summary>
    /// Uses the same pattern for the damage effect: false with 0 on a miss, the stored hex-parsed
    /// value on a hit.
    /// </summary>
    public bool GetWarshipDamageEffectID(int warshipID, out int warshipDamageEffectID)
    {
        warshipDamageEffectID = 0;
        if (!_warshipObjectDict.ContainsKey(warshipID))
        {
            return false;
        }
        warshipDamageEffectID = _warshipObjectDict[warshipID].WarshipDamageEffect;
        return true;
    }

    /// <summary>
    /// Returns the stored object, or null when the ID was never loaded, so callers must null-check
    /// the result.
    /// </summary>
    public WarshipObject GetWarshipObjectByID(int _logicID)
    {
        if (!_warshipObjectDict.ContainsKey(_logicID))
        {
            return null;
        }
        return _warshipObjectDict[_logicID];
    }
}
