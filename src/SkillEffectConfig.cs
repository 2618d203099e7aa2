using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// Skill and interaction effect table, read from a "SkillEffects" root. Each "SkillEffect" child
/// (attribute ID) may hold one "Particle" child (Asset, Duration in seconds) and one "Sound" child
/// (Asset).
/// </summary>
public class SkillEffectConfig : ConfigBase
{
    public SkillEffectConfig()
    {
    }

    public class SkillParticleElement
    {
        public string _particleAssetName = null;
        public float _particleDurationTime = 0f;
    }

    public class SkillSoundElement
    {
        public string _soundAssetName = null;
    }

    /// <summary>
    /// An effect; a part its row does not hold stays null.
    /// </summary>
    public class SkillEffectElement
    {
        public int _effectID = 0;
        public SkillParticleElement _skillParticleElement = null;
        public SkillSoundElement _skillSoundElement = null;
    }

    private Dictionary<int, SkillEffectElement> _mSkillEffectElementList = new Dictionary<int, SkillEffectElement>();

    public override bool Load(SecurityElement element)
    {
        if (element.Tag != "SkillEffects")
        {
            return false;
        }
        if (element.Children != null)
        {
            foreach (SecurityElement child in element.Children)
            {
                if (child.Tag != "SkillEffect")
                {
                    continue;
                }
                SkillEffectElement effect = new SkillEffectElement();
                effect._effectID = StrParser.ParseDecInt(child.Attribute("ID"), -1);
                if (child.Children != null)
                {
                    foreach (SecurityElement part in child.Children)
                    {
                        if (part.Tag == "Particle")
                        {
                            effect._skillParticleElement = new SkillParticleElement();
                            effect._skillParticleElement._particleAssetName = part.Attribute("Asset");
                            effect._skillParticleElement._particleDurationTime = StrParser.ParseFloat(part.Attribute("Duration"), 0f);
                        }
                        else if (part.Tag == "Sound")
                        {
                            effect._skillSoundElement = new SkillSoundElement();
                            effect._skillSoundElement._soundAssetName = part.Attribute("Asset");
                        }
                    }
                }
                _mSkillEffectElementList[effect._effectID] = effect;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns false with skillEffectElement null when the ID is unknown.
    /// </summary>
    public bool GetSkillEffectElement(int effectID, out SkillEffectElement skillEffectElement)
    {
        return _mSkillEffectElementList.TryGetValue(effectID, out skillEffectElement);
    }
}
