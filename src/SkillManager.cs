using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The starter object's skill component; registered in Globals.MSkillManager. It keeps the skills
/// read from the skill table and fires them: a skill with a flying effect sends a missile (from
/// MissileManager's pools) along a straight track (LineTrack) at its fly speed, and its hit effect
/// plays where it lands; any other skill hits at once.
/// </summary>
public class SkillManager : MonoBehaviour
{
	private Dictionary<int, SkillData> _mSkillDatas = new Dictionary<int, SkillData>();

	/// <summary>
	/// The skill of that logic ID filled from the skill table (read once); null for one the table lacks.
	/// </summary>
	public SkillData GetSkillData(int skillLogicID)
	{
		SkillData skill;
		if (_mSkillDatas.TryGetValue(skillLogicID, out skill))
			return skill;
		SkillConfig.SkillObject row;
		SkillConfig config = Singleton<Globals>.Instance.MDataTableManager.GetConfig<SkillConfig>();
		if (null != config && config.GetSkillObject(skillLogicID, out row))
		{
			skill = new SkillData(skillLogicID);
			skill.FillDataFromConfig();
		}
		_mSkillDatas[skillLogicID] = skill;
		return skill;
	}

	/// <summary>
	/// The particle prefab of a skill effect (the skill effect table's), or null.
	/// </summary>
	public static string GetEffectAssetName(int effectID)
	{
		SkillEffectConfig.SkillEffectElement effect;
		SkillEffectConfig config = Singleton<Globals>.Instance.MDataTableManager.GetConfig<SkillEffectConfig>();
		if (null == config || !config.GetSkillEffectElement(effectID, out effect) || null == effect._skillParticleElement)
			return null;
		string name = effect._skillParticleElement._particleAssetName;
		return string.IsNullOrEmpty(name) ? null : name;
	}

	/// <summary>
	/// Fires skill from one point at another: returns the missile in flight, which calls onHit when
	/// it reaches the target, or null when the skill (none, or one without a flying effect or a fly
	/// speed) has hit at once and called onHit already.
	/// </summary>
	public MissileL Fire(SkillData skill, Vector3 from, Vector3 to, Action onHit)
	{
		string missileName = null != skill ? GetEffectAssetName(skill.BasicData.SkillFlyEffectID) : null;
		if (null == missileName || skill.BasicData.EffectFlySpeed <= 0f || from == to)
		{
			if (null != onHit)
				onHit();
			return null;
		}
		LineTrack track = new LineTrack(from, to, skill.BasicData.EffectFlySpeed, 0f);
		track.MRotation = Quaternion.LookRotation(to - from);
		return new MissileL(missileName, GetEffectAssetName(skill.BasicData.SkillHitEffectID), track, onHit);
	}
}
