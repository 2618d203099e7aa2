/*
 * Reads the skill table into a dictionary keyed by skill ID, then answers lookups by ID or hands
 * out the whole map. Load accepts only an "Items" root with children and returns false otherwise,
 * leaving the table as it was. Each "Item" row becomes one SkillObject; a later row with the same
 * ID replaces the earlier one. Load never clears the table, so calling it again adds to or
 * overwrites the existing entries. Lookups see only what Load has stored so far.
 */
using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// Skill table, keyed by Skill_ID, read from an "Items" root whose "Item" children each become one
/// SkillObject.
/// </summary>
public class SkillConfig : ConfigBase
{
    public SkillConfig()
    {
    }

    public class SkillObject
    {
        /// <summary>
        /// Parsed with a fallback of -1, so rows whose Skill_ID falls back share the single key -1.
        /// </summary>
        public int SkillID = 0;
        /// <summary>
        /// Cast to ESkillType by SkillData; 1 marks the skills a boss battle fires.
        /// </summary>
        public int SkillType = 0;
        public int SkillNameID = 0;
        public int SkillDescID = 0;
        public string SkillIconID = "";
        public int SkillLegendID = 0;
        /// <summary>
        /// Kept as the raw attribute text; this class does not parse it.
        /// </summary>
        public string DamageRange = "";
        public int DamagePercent = 0;
        public int SkillDamage = 0;
        public int PowerUsed = 0;
        public int SkillReleaseEffectID = 0;
        public int SkillFlyEffectID = 0;
        public int SkillHitEffectID = 0;
        /// <summary>
        /// The only float field, read with ParseFloat and a fallback of 0.
        /// </summary>
        public float EffectFlySpeed = 0f;
        public int SkillWord = 0;
    }

    /// <summary>
    /// Filled only by Load; the map handed out by GetSkillObjectDict is this same object.
    /// </summary>
    private Dictionary<int, SkillObject> _mSkillObjectDict = new Dictionary<int, SkillObject>();

    public override bool Load(SecurityElement element)
    {
        // A wrong root tag is rejected before any row is read.
        if (element.Tag != "Items")
        {
            return false;
        }
        // A root with no children adds nothing and returns false.
        if (element.Children != null)
        {
            foreach (SecurityElement child in element.Children)
            {
                if (child.Tag == "Item")
                {
                    SkillObject obj = new SkillObject();
                    // The ID, name, description, legend, effect and word fields fall back to -1,
                    // while the damage and power amounts fall back to 0.
                    obj.SkillID = StrParser.ParseDecInt(child.Attribute("Skill_ID"), -1);
                    obj.SkillType = StrParser.ParseDecInt(child.Attribute("Skill_Type"), -1);
                    obj.SkillNameID = StrParser.ParseDecInt(child.Attribute("Skill_Name"), -1);
                    obj.SkillDescID = StrParser.ParseDecInt(child.Attribute("Skill_Des"), -1);
                    obj.SkillIconID = StrParser.ParseStr(child.Attribute("Skill_Icon"), string.Empty);
                    obj.SkillLegendID = StrParser.ParseDecInt(child.Attribute("Skill_Legend"), -1);
                    obj.DamageRange = StrParser.ParseStr(child.Attribute("Damage_Range"), string.Empty);
                    obj.DamagePercent = StrParser.ParseDecInt(child.Attribute("Damage_Percent"), 0);
                    obj.SkillDamage = StrParser.ParseDecInt(child.Attribute("Skill_Damage"), 0);
                    obj.PowerUsed = StrParser.ParseDecInt(child.Attribute("Power_Used"), 0);
                    obj.SkillReleaseEffectID = StrParser.ParseDecInt(child.Attribute("Release_Effect"), -1);
                    obj.SkillFlyEffectID = StrParser.ParseDecInt(child.Attribute("Fly_Effect"), -1);
                    obj.SkillHitEffectID = StrParser.ParseDecInt(child.Attribute("Hit_Effect"), -1);
                    obj.EffectFlySpeed = StrParser.ParseFloat(child.Attribute("Fly_Speed"), 0f);
                    obj.SkillWord = StrParser.ParseDecInt(child.Attribute("Skill_Word"), -1);
                    // Indexer assignment lets a duplicate ID overwrite the earlier row instead of
                    // throwing.
                    _mSkillObjectDict[obj.SkillID] = obj;
                }
            }
            // The result is true even if no child was tagged "Item".
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false with skillObject null when the ID is unknown.
    /// </summary>
    public bool GetSkillObject(int skillID, out SkillObject skillObject)
    {
        // The out value is null whenever the ID is unknown.
        return _mSkillObjectDict.TryGetValue(skillID, out skillObject);
    }

    /// <summary>
    /// The live table, keyed by skill ID.
    /// </summary>
    public Dictionary<int, SkillObject> GetSkillObjectDict()
    {
        // Changes that callers make to the returned map change later lookups.
        return _mSkillObjectDict;
    }
}
