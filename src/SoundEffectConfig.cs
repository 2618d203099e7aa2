/*
 * Parses a SoundEffects element into two lists of sound entries, and picks a random asset name
 * from them at play time. Load sends each child by its Type attribute. TankAttack children go to
 * LoadTankAttackSoundEffect, which makes one entry per grandchild, keyed by warship small type,
 * attack type and skill effect type. All other types go to LoadCommonSoundEffect, which makes one
 * entry per child. Both loaders build their leaf nodes through LoadSingleSoundElement. The getters
 * scan the lists in order and return from the first match, so before Load runs every lookup
 * returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

public class SoundEffectConfig : ConfigBase
{
	public override bool Load(SecurityElement element)
	{
		if(element.Tag != "SoundEffects")
			return false;
		
		if(element.Children != null)
		{
			foreach(SecurityElement e in element.Children)
			{
				// Type is parsed here only to choose a branch; each loader reads it again from the
				// same attribute.
				ESoundEffectType type = (ESoundEffectType)StrParser.ParseDecInt(e.Attribute("Type"));
				
				//战舰攻击音效 走下面这个分支
				if(type == ESoundEffectType.TankAttack)
				{
					LoadTankAttackSoundEffect(e);
				}
				//除了战舰攻击音效 其他的走这个分支
				else
				{
					LoadCommonSoundEffect(e);
				}
			}
		}
		else
		{
			// An empty SoundEffects element still counts as a successful load, leaving both lists
			// empty.
			return true;
		}
		return true;
	}
	
	/// <summary>
	/// Common entries are kept in document order, and duplicates of one type are kept too, but
	/// GetSoundEffectCommon only ever reaches the first of them.
	/// </summary>
	List<SoundEffectCommon> listSoundEffectCommon = new List<SoundEffectCommon>();

	/// <summary>
	/// 加载 单个 音效节点信息
	/// </summary>
	/// <returns>The single sound element.</returns>
	/// <param name="element">Element.</param>
	public SingleSoundElement LoadSingleSoundElement(SecurityElement element)
	{
		// Volume is parsed as a decimal integer and widened to float, so an attribute of 80 is
		// stored as 80f, not 0.8.
		return new SingleSoundElement
		{
			assetName = StrParser.ParseStr(element.Attribute("Asset")),
			loop = (StrParser.ParseBool(element.Attribute("Loop"),false)),
			volume = StrParser.ParseDecInt(element.Attribute("Volume"))
		}
		
		;
	}
	/// <summary>
	/// 加载 普通 音效节点信息
	/// </summary>
	/// <param name="element">Element.</param>
	public void LoadCommonSoundEffect(SecurityElement element)
	{
		SoundEffectCommon common = new SoundEffectCommon();

		common.type = (ESoundEffectType)StrParser.ParseDecInt(element.Attribute("Type"));
		common.soundName = StrParser.ParseStr(element.Attribute("Name"));
		if(element.Children != null)
		{
			foreach(SecurityElement e in element.Children)
			{
				SingleSoundElement single = LoadSingleSoundElement(e);
				common.list.Add(single);
			}
		}

		listSoundEffectCommon.Add(common);
	}

	/// <summary>
	/// Each entry comes from one grandchild of a TankAttack node, so one node yields as many
	/// entries as it has children.
	/// </summary>
	List<TankAttackSoundEffect> listTankAttackSoundEffect = new List<TankAttackSoundEffect>();

	/// <summary>
	/// 加载战舰攻击音效信息
	/// </summary>
	/// <param name="element">Element.</param>
	public void LoadTankAttackSoundEffect(SecurityElement element)
	{
		ESoundEffectType type = (ESoundEffectType)StrParser.ParseDecInt(element.Attribute("Type"));
		string name = StrParser.ParseStr(element.Attribute("Name"));
		if(element.Children != null)
		{
			foreach(SecurityElement e in element.Children)
			{
				// The parent node's Type and Name are copied into every variant, while the three
				// match keys come from the child node itself.
				TankAttackSoundEffect tankAttackSoundEffect = new TankAttackSoundEffect();
				tankAttackSoundEffect.type = type;
				tankAttackSoundEffect.soundName = name;
				tankAttackSoundEffect.warshipSmallType = (EWarshipSmallType)StrParser.ParseDecInt(e.Attribute("TankSmallTypeID"));
				tankAttackSoundEffect.attackType = (TankAttackSoundEffect.EAttackType)StrParser.ParseDecInt(e.Attribute("AttackType"));
				tankAttackSoundEffect.skillEffectType = (TankAttackSoundEffect.ESkillEffectType)StrParser.ParseDecInt(e.Attribute("SkillEffectType"));

				if(e.Children!=null)
				{
					foreach(SecurityElement ele in e.Children)
					{
						SingleSoundElement single = LoadSingleSoundElement(ele);
						// Attack sounds go into listTankAttackSoundElement, not the inherited
						// list, which stays empty for these entries.
						tankAttackSoundEffect.listTankAttackSoundElement.Add(single);
					}
				}
				listTankAttackSoundEffect.Add(tankAttackSoundEffect);
			}
		}
	}

	/// <summary>
	/// 使用type 获取一个 音效 
	/// </summary>
	/// <returns>The sound effect common.</returns>
	/// <param name="type">Type.</param>
	public string GetSoundEffectCommon(ESoundEffectType type)
	{
		foreach(SoundEffectCommon common in listSoundEffectCommon)
		{
			if(common.type == type)
			{
				// An entry with no sound children yields an empty string rather than falling
				// through to a later entry of the same type.
				int count = common.list.Count;
				if(count < 1)
				{
					return string.Empty;
				}

				// Unity's int overload of Random.Range excludes the maximum, so with three sounds
				// index is 0, 1 or 2, each with about equal chance.
				int index = UnityEngine.Random.Range(0,count);
				return common.list[index].assetName;
			}
		}

		return string.Empty;
	}
	/// <summary>
	/// 获取战舰攻击音效信息
	/// </summary>
	/// <returns>The tank attack effect.</returns>
	/// <param name="warshipSmallType">Warship small type.</param>
	/// <param name="attackType">Attack type.</param>
	/// <param name="skillEffectType">Skill effect type.</param>
	public string GetTankAttackEffect(EWarshipSmallType warshipSmallType, TankAttackSoundEffect.EAttackType attackType, TankAttackSoundEffect.ESkillEffectType skillEffectType)
	{
		foreach(TankAttackSoundEffect tankAttackSoundEffect in listTankAttackSoundEffect)
		{
			// All three keys must match, and the first matching entry is used even if it has no
			// sounds and a later one does.
			if(tankAttackSoundEffect.warshipSmallType == warshipSmallType && tankAttackSoundEffect.attackType == attackType && tankAttackSoundEffect.skillEffectType == skillEffectType)
			{
				int count = tankAttackSoundEffect.listTankAttackSoundElement.Count;
				if(count < 1)
				{
					return string.Empty;
				}
				
				int index = UnityEngine.Random.Range(0,count);
				return tankAttackSoundEffect.listTankAttackSoundElement[index].assetName;
			}
		}
		
		return string.Empty;
	}

	/// <summary>
	/// 音效 类型
	/// </summary>
	public enum ESoundEffectType
	{
		Invalid = 0,			//无效
		TankAttack = 1,			//战车攻击
		TankMove = 2,			//战车移动
		Dodge = 3,				//闪避
		NivoseAirplaneBomb = 4,	//比基尼侧的 轰炸机发射炸弹
		NivoseTankRepair = 5,	//比基尼侧的 修理战舰
		NivoseSingleBomb = 6,	//比基尼侧的 轰炸战舰
		TankCrash = 7,			//战舰死亡 坦克爆炸->+左右镜子爆炸
		Crit = 8,				//暴击
	}

	#region 音效 类型

	/// <summary>
	/// 单个 音效文件 信息
	/// </summary>
    public class SingleSoundElement
    {
		public string assetName;
		public bool loop;
		public float volume;
    }
	/// <summary>
	/// 普通音效 类
	/// </summary>
	public class SoundEffectCommon
	{
		public ESoundEffectType type;
		public string soundName;
		public List<SingleSoundElement> list = new List<SingleSoundElement>();
	}
	/// <summary>
	/// 战舰攻击音效
	/// </summary>
	public class TankAttackSoundEffect : SoundEffectCommon
	{
		public enum EAttackType		//攻击类型
		{
			Invalid = 0,			//无效
			NormalAttack = 1,		//普通攻击
			SkillAttack = 2,		//技能攻击
		}
		public enum ESkillEffectType//技能特效类型
		{
			Invalid = 0,			//无效
			Release = 1,			//释放
			Fly = 2,				//飞行
			Hit = 3,				//命中
		}
		public EAttackType attackType;
		public ESkillEffectType skillEffectType;
		public EWarshipSmallType warshipSmallType;
		public List<SingleSoundElement> listTankAttackSoundElement = new List<SingleSoundElement>();
	}

	#endregion
}
