/*
 * Builds a lookup of NPC warship stat records from an "Items" element, keyed by NPC_WarShip_ID,
 * with the first record kept when an ID repeats. NPCWarshipConfig.Load walks the children and
 * hands each one to the static NPCWarshipObject.Load, which reads every stat from a fixed
 * attribute name through StrParser. GetWarshipElement then answers lookups by ID against the same
 * dictionary, so Load must run before any lookup can succeed. Records are mutable objects shared
 * by reference with every caller of the lookup.
 */
using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// Config section for NPC warships. Load returns false for a wrong root tag or for a root with no
/// children, and true otherwise, even when every child repeats an ID already stored.
/// </summary>
public class NPCWarshipConfig : ConfigBase
{
    /// <summary>
    /// Maps NPC_WarShip_ID to its record. Nothing clears it, so calling Load again adds new IDs to
    /// those already present instead of replacing them.
    /// </summary>
    protected Dictionary<int, NPCWarshipObject> _nPCWarshipObjectDict = new Dictionary<int, NPCWarshipObject>();
    public NPCWarshipConfig()
    {
    }

    /// <summary>
    /// Expects the root tag to be exactly "Items". Children are not checked for tag, so every child
    /// element is parsed as a warship record.
    /// </summary>
    public override bool Load(SecurityElement element)
    {
        if (element.Tag != "Items")
        {
            return false;
        }
        // A root with no child list counts as a failed load, even though its tag was right.
        if (element.Children != null)
        {
            foreach (SecurityElement securityElement in element.Children)
            {
                // Parsing never rejects a child. Missing or unparsable attributes still produce a
                // record, holding whatever StrParser returns for its -1 or empty-string arguments.
                NPCWarshipConfig.NPCWarshipObject item = NPCWarshipConfig.NPCWarshipObject.Load(securityElement);
                // The first record for an ID wins. With two rows that both carry NPC_WarShip_ID 7,
                // the second is skipped, with no error and no change to the return value.
                if (!_nPCWarshipObjectDict.ContainsKey(item.NPCWarshipID))
                {
                    _nPCWarshipObjectDict[item.NPCWarshipID] = item;
                }
            }
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Looks up a record by the same ID that Load uses as the dictionary key. On a miss, element
    /// ends up null and the method returns false.
    /// </summary>
    public bool GetWarshipElement(int logicID, out NPCWarshipConfig.NPCWarshipObject element)
    {
        // The out parameter must be assigned before use, and TryGetValue also leaves it null when
        // the key is absent.
        element = null;
        if (this._nPCWarshipObjectDict.TryGetValue(logicID, out element))
        {
            // The returned object is the stored instance, not a copy, so setting its properties
            // changes what later lookups of this ID see.
            return true;
        }
        return false;
    }

    /// <summary>
    /// One NPC warship's stat record. The static Load fills every property from the attributes of
    /// one element.
    /// </summary>
    public class NPCWarshipObject
    {
        /// <summary>
        /// Backing fields for the properties below. Each one is an int except the intact model,
        /// which is a string.
        /// </summary>
        protected int _nPCWarshipID;
        protected int _nPCWarshipTypeID;
        protected int _nPCWarshipName;
        protected int _nPCWarshipRare;
        protected string _nPCWarshipIntactModel;
        protected int _nPCWarshipAttack;
        protected int _nPCWarshipIntactEffect;
        protected int _nPCWarshipDamageEffect;
        protected int _nPCWarshipDegree;
        protected int _nPCWarshipTon;
        /// <summary>
        /// Current and max life are read from separate attributes, and nothing here relates one to
        /// the other.
        /// </summary>
        protected int _nPCCurrentLife;
        protected int _nPCMaxLife;
        /// <summary>
        /// Each max and min attack pair comes from its own pair of attributes, and Load neither
        /// compares nor swaps them.
        /// </summary>
        protected int _nPCMaxSeaAttack;
        protected int _nPCMinSeaAttack;
        protected int _nPCMaxSubmarineAttack;
        protected int _nPCMinSubmarineAttack;
        protected int _nPCSeaDefense;
        protected int _nPCSkillAddition;
        protected int _nPCFillSpeed;
        protected int _nPCCurrentPower;
        protected int _nPCPowerTimeUp;
        protected int _nPCPowerAttackedUp;
        protected int _nPCPowerAttackUp;
        protected int _nPCWarshipRange;
        protected int _nPCHitRate;
        protected int _nPCCritRate;
        protected int _nPCDodgeRate;
        protected int _skillLogicID;

        public NPCWarshipObject()
        {
        }
        /// <summary>
        /// This property and every one after it only reads or writes its backing field, with no
        /// range or null checks. Values set by callers therefore replace the loaded ones directly.
        /// </summary>
        public int NPCWarshipID
        {
            get
            {
                return this._nPCWarshipID;
            }
            set
            {
                this._nPCWarshipID = value;
            }
        }
        public int NPCWarshipTypeID
        {
            get
            {
                return this._nPCWarshipTypeID;
            }
            set
            {
                this._nPCWarshipTypeID = value;
            }
        }
        public int NPCWarshipName
        {
            get
            {
                return this._nPCWarshipName;
            }
            set
            {
                this._nPCWarshipName = value;
            }
        }
        public int NPCWarshipRare
        {
            get
            {
                return this._nPCWarshipRare;
            }
            set
            {
                this._nPCWarshipRare = value;
            }
        }
        public string NPCWarshipIntactModel
        {
            get
            {
                return this._nPCWarshipIntactModel;
            }
            set
            {
                this._nPCWarshipIntactModel = value;
            }
        }
        public int NPCWarshipAttack
        {
            get
            {
                return this._nPCWarshipAttack;
            }
            set
            {
                this._nPCWarshipAttack = value;
            }
        }
        public int NPCWarshipIntactEffect
        {
            get
            {
                return this._nPCWarshipIntactEffect;
            }
            set
            {
                this._nPCWarshipIntactEffect = value;
            }
        }
        public int NPCWarshipDamageEffect
        {
            get
            {
                return this._nPCWarshipDamageEffect;
            }
            set
            {
                this._nPCWarshipDamageEffect = value;
            }
        }
        public int NPCWarshipDegree
        {
            get
            {
                return this._nPCWarshipDegree;
            }
            set
            {
                this._nPCWarshipDegree = value;
            }
        }
        public int NPCWarshipTon
        {
            get
            {
                return this._nPCWarshipTon;
            }
            set
            {
                this._nPCWarshipTon = value;
            }
        }
        public int NPCCurrentLife
        {
            get
            {
                return this._nPCCurrentLife;
            }
            set
            {
                this._nPCCurrentLife = value;
            }
        }
        public int NPCMaxLife
        {
            get
            {
                return this._nPCMaxLife;
            }
            set
            {
                this._nPCMaxLife = value;
            }
        }
        public int NPCMaxSeaAttack
        {
            get
            {
                return this._nPCMaxSeaAttack;
            }
            set
            {
                this._nPCMaxSeaAttack = value;
            }
        }
        public int NPCMinSeaAttack
        {
            get
            {
                return this._nPCMinSeaAttack;
            }
            set
            {
                this._nPCMinSeaAttack = value;
            }
        }
        public int NPCMaxSubmarineAttack
        {
            get
            {
                return this._nPCMaxSubmarineAttack;
            }
            set
            {
                this._nPCMaxSubmarineAttack = value;
            }
        }
        public int NPCMinSubmarineAttack
        {
            get
            {
                return this._nPCMinSubmarineAttack;
            }
            set
            {
                this._nPCMinSubmarineAttack = value;
            }
        }
        public int NPCSeaDefense
        {
            get
            {
                return this._nPCSeaDefense;
            }
            set
            {
                this._nPCSeaDefense = value;
            }
        }
        public int NPCSkillAddition
        {
            get
            {
                return this._nPCSkillAddition;
            }
            set
            {
                this._nPCSkillAddition = value;
            }
        }
        public int NPCFillSpeed
        {
            get
            {
                return this._nPCFillSpeed;
            }
            set
            {
                this._nPCFillSpeed = value;
            }
        }
        public int NPCCurrentPower
        {
            get
            {
                return this._nPCCurrentPower;
            }
            set
            {
                this._nPCCurrentPower = value;
            }
        }
        public int NPCPowerTimeUp
        {
            get
            {
                return this._nPCPowerTimeUp;
            }
            set
            {
                this._nPCPowerTimeUp = value;
            }
        }
        public int NPCPowerAttackedUp
        {
            get
            {
                return this._nPCPowerAttackedUp;
            }
            set
            {
                this._nPCPowerAttackedUp = value;
            }
        }
        public int NPCPowerAttackUp
        {
            get
            {
                return this._nPCPowerAttackUp;
            }
            set
            {
                this._nPCPowerAttackUp = value;
            }
        }
        public int NPCWarshipRange
        {
            get
            {
                return this._nPCWarshipRange;
            }
            set
            {
                this._nPCWarshipRange = value;
            }
        }
        public int NPCHitRate
        {
            get
            {
                return this._nPCHitRate;
            }
            set
            {
                this._nPCHitRate = value;
            }
        }
        public int NPCCritRate
        {
            get
            {
                return this._nPCCritRate;
            }
            set
            {
                this._nPCCritRate = value;
            }
        }
        public int NPCDodgeRate
        {
            get
            {
                return this._nPCDodgeRate;
            }
            set
            {
                this._nPCDodgeRate = value;
            }
        }
        public int SkillLogicID
        {
            get
            {
                return this._skillLogicID;
            }
            set
            {
                this._skillLogicID = value;
            }
        }

        /// <summary>
        /// Creates a record from one element. Attribute names are matched exactly and none is
        /// required. Each read starts from element.Attribute, which yields null for a missing name,
        /// before StrParser turns the text into a value.
        /// </summary>
        public static NPCWarshipConfig.NPCWarshipObject Load(SecurityElement element)
        {
            NPCWarshipConfig.NPCWarshipObject nPCWarshipObject = new NPCWarshipConfig.NPCWarshipObject();
            // Most ints follow one pattern: ParseStr with string.Empty as its second argument,
            // then ParseDecInt with -1 as its second argument. This ID is the key that
            // NPCWarshipConfig.Load files the record under.
            nPCWarshipObject.NPCWarshipID = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_WarShip_ID"), string.Empty), -1);
            nPCWarshipObject.NPCWarshipTypeID = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("WarShip_Type_ID"), string.Empty), -1);
            // The name is held as an int and is parsed the same way as the numeric stats.
            nPCWarshipObject.NPCWarshipName = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_WarShip_Name"), string.Empty), -1);
            nPCWarshipObject.NPCWarshipRare = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_WarShip_Rare"), string.Empty), -1);
            // The model is the only value kept as text. It passes through ParseStr alone, with
            // string.Empty as its second argument.
            nPCWarshipObject.NPCWarshipIntactModel = StrParser.ParseStr(element.Attribute("NPC_WarShip_Intact_Model"), string.Empty);
            // These three values go through ParseHexInt rather than ParseDecInt, so their
            // attributes are read by a different parser from the rest. Config text for these
            // columns must suit that parser.
            nPCWarshipObject.NPCWarshipAttack = StrParser.ParseHexInt(StrParser.ParseStr(element.Attribute("NPC_WarShip_Attack"), string.Empty), -1);
            nPCWarshipObject.NPCWarshipIntactEffect = StrParser.ParseHexInt(StrParser.ParseStr(element.Attribute("NPC_WarShip_Intact_Effect"), string.Empty), -1);
            nPCWarshipObject.NPCWarshipDamageEffect = StrParser.ParseHexInt(StrParser.ParseStr(element.Attribute("NPC_WarShip_Damage_Effect"), string.Empty), -1);
            nPCWarshipObject.NPCWarshipDegree = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_WarShip_Degree"), string.Empty), -1);
            nPCWarshipObject.NPCWarshipTon = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_WarShip_Ton"), string.Empty), -1);
            // The life, attack, defense and rate values below all use the decimal pattern, each
            // read from its own attribute name.
            nPCWarshipObject.NPCCurrentLife = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_Current_Life"), string.Empty), -1);
            nPCWarshipObject.NPCMaxLife = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_Max_Life"), string.Empty), -1);
            nPCWarshipObject.NPCMaxSeaAttack = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_Max_Sea_Attack"), string.Empty), -1);
            nPCWarshipObject.NPCMinSeaAttack = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_Min_Sea_Attack"), string.Empty), -1);
            nPCWarshipObject.NPCMaxSubmarineAttack = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_Max_Submarine_Attack"), string.Empty), -1);
            nPCWarshipObject.NPCMinSubmarineAttack = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_Min_Submarine_Attack"), string.Empty), -1);
            nPCWarshipObject.NPCSeaDefense = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_Sea_Defense"), string.Empty), -1);
            nPCWarshipObject.NPCSkillAddition = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_Skill_Addition"), string.Empty), -1);
            nPCWarshipObject.NPCFillSpeed = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_Fill_Speed"), string.Empty), -1);
            nPCWarshipObject.NPCCurrentPower = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_Current_Power"), string.Empty), -1);
            nPCWarshipObject.NPCPowerTimeUp = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_Power_Time_Up"), string.Empty), -1);
            // The attribute name here is exactly NPC_Power_Attacked_U, so a config column must use
            // that spelling to be read.
            nPCWarshipObject.NPCPowerAttackedUp = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_Power_Attacked_U"), string.Empty), -1);
            nPCWarshipObject.NPCPowerAttackUp = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_Power_Attack_Up"), string.Empty), -1);
            nPCWarshipObject.NPCWarshipRange = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_WarShip_Range"), string.Empty), -1);
            nPCWarshipObject.NPCHitRate = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_Hit_Rate"), string.Empty), -1);
            nPCWarshipObject.NPCCritRate = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_Crit_Rate"), string.Empty), -1);
            nPCWarshipObject.NPCDodgeRate = StrParser.ParseDecInt(StrParser.ParseStr(element.Attribute("NPC_Dodge_Rate"), string.Empty), -1);
            // Skil_ID is the only int passed to ParseDecInt without ParseStr in front of it.
            // ParseDecInt therefore sees the raw attribute, which is null when Skil_ID is absent.
            nPCWarshipObject.SkillLogicID = StrParser.ParseDecInt(element.Attribute("Skil_ID"), -1);
            return nPCWarshipObject;
        }
    }
}
