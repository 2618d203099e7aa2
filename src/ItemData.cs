/*
 * Holds the client-side model of an item: basic data, strengthen stats, properties, refresh-card
 * slots and army-soul info, plus the index ranges used for equipment storage slots.
 * ItemData.UpdateFromServerData drives the flow. It first copies the server Player_Item base
 * section into BasicData. For items whose basic data permits strengthening, it then has
 * ItemStrengthenData.FillDataFromConfig look up the current and next-level stats in the strengthen
 * config. It fills the property, card and army-soul sections only when the server message carries
 * them. Apart from BasicData, these sub-objects start null, are created on first use and are
 * reused afterwards, while InstantiateToServer writes back only the ID and base fields.
 */
using System.Collections.Generic;
using sg;

/// <summary>
/// 物件通用 - 强化属性
/// </summary>
public class ItemStrengthenData
{
	// 当前强化ID (castdata strengthen.xml)
	public int LogicID = 0;

	// 收购(买入)价(不含减免税)(castdata item.xml)
	public int BuyPrice = 0;

	// 售出(卖出)价(不含减免税)(castdata item.xml)
	public int SellPrice = 0;
	

	/// <summary>
	/// Copied from the config entry whose level equals StrengthenLevel, and also used as the
	/// word-text key that produces StrengthenLevelName.
	/// </summary>
	public int StrengthenID = 0; // 强化ID (strengthen.xml)
	/// <summary>
	/// Must hold the wanted level before FillDataFromConfig runs, because it selects which config
	/// entry fills the current fields; ItemData sets it from the server strengthen level.
	/// </summary>
	public int StrengthenLevel = 1; // 强化等级 1/99
	public string StrengthenLevelName; // +1 +2

	public int CostPrice = 0; // 强化花费(strengthen.xml)

	public int WarshipLife = 0; // 战舰生命(strengthen.xml)
	public int MaxSeaAttack = 0; // 水面最大攻击(strengthen.xml)
	public int MinSeaAttack = 0; // 水面最小攻击(strengthen.xml)
	public int MaxSubmarineAttack = 0; // 水下最大攻击(strengthen.xml)
	public int MinSubmarineAttack = 0; // 水下最小攻击(strengthen.xml)
	public int WarshipDefense = 0; // 战舰防御(strengthen.xml)
	public int SkillAttackAddition = 0; // 技能攻击(strengthen.xml)
	public int BionicUp = 0; // 连携加成(strengthen.xml)

	// 装备按钮上显示
	public int NextStrengthenID = 0; // 下一级功能 强化ID (strengthen.xml)
	/// <summary>
	/// When the config has no entry at StrengthenLevel + 1, the Next fields are not written and
	/// keep their earlier values, which are 0 on a fresh object.
	/// </summary>
	public int NextStrengthenLevel = 0; // 下级功能 强化等级 1/99

	public int NextCostPrice = 0; // 下级功能 强化花费(strengthen.xml)

	public int NextWarshipLife = 0; // 下级功能 战舰生命(strengthen.xml)
	public int NextMaxSeaAttack = 0; // 下级功能 水面最大攻击(strengthen.xml)
	public int NextMinSeaAttack = 0; // 下级功能 水面最小攻击(strengthen.xml)
	public int NextMaxSubmarineAttack = 0; // 下级功能 水下最大攻击(strengthen.xml)
	public int NextMinSubmarineAttack = 0; // 下级功能 水下最小攻击(strengthen.xml)
	public int NextWarshipDefense = 0; // 下级功能 战舰防御(strengthen.xml)
	public int NextSkillAttackAddition = 0; // 下级功能 技能攻击(strengthen.xml)
	public int NextBionicUp = 0; // 连携加成(strengthen.xml)

	/// <summary>
	/// Fills both the current and the next-level stats from one pass over the strengthen config. It
	/// looks up the element for LogicID, then walks its CanStrengthenList. An entry at
	/// StrengthenLevel fills the current fields and prices. An entry at StrengthenLevel + 1 fills
	/// the Next fields. LogicID and StrengthenLevel must already be set.
	/// </summary>
	public void FillDataFromConfig()
	{
		// The config is fetched from the global data table manager on every call; nothing is
		// cached on this object.
		ItemStrengthenConfig tInstance = Singleton<Globals>.Instance.MDataTableManager.GetConfig<ItemStrengthenConfig>();

		ItemStrengthenConfig.StrengthenElement tStrengthenElement = tInstance.GetStrengthenElement(this.LogicID);

		// An unknown LogicID yields no element, and every field keeps its previous value.
		if (null != tStrengthenElement)
		{
			// Example: with StrengthenLevel 3, the level-3 entry fills the current fields, and the
			// level-4 entry fills the Next fields and ends the loop, so entries after it are never
			// visited.
			foreach (ItemStrengthenConfig.StrengthenElement tInnerStrengthenElement in tStrengthenElement.CanStrengthenList.Values)
			{
				if (this.StrengthenLevel == tInnerStrengthenElement.StrengthenLevel)
				{
					this.StrengthenID = tInnerStrengthenElement.StrengthenID;
					this.StrengthenLevel = tInnerStrengthenElement.StrengthenLevel;
					this.CostPrice = tInnerStrengthenElement.CostPrice;
					this.WarshipLife = tInnerStrengthenElement.WarshipLife;
					this.MaxSeaAttack = tInnerStrengthenElement.MaxSeaAttack;
					this.MinSeaAttack = tInnerStrengthenElement.MinSeaAttack;
					this.MaxSubmarineAttack = tInnerStrengthenElement.MaxSubmarineAttack;
					this.MinSubmarineAttack = tInnerStrengthenElement.MinSubmarineAttack;
					this.WarshipDefense = tInnerStrengthenElement.WarshipDefense;
					this.SkillAttackAddition = tInnerStrengthenElement.SkillAttackAddition;
					this.BionicUp = tInnerStrengthenElement.BionicUp;
					// The display text for the level is looked up by the StrengthenID just copied,
					// so this line has to stay after that assignment.
					this.StrengthenLevelName = Singleton<Globals>.Instance.MDataTableManager.GetWordText(this.StrengthenID);
					// These prices replace the base prices in ItemData only when the strengthen
					// level is not 1.
					this.BuyPrice = tInnerStrengthenElement.BuyPrice;
					this.SellPrice = tInnerStrengthenElement.SellPrice;
				}
				if (this.StrengthenLevel + 1 == tInnerStrengthenElement.StrengthenLevel)
				{
					this.NextStrengthenID = tInnerStrengthenElement.StrengthenID;
					this.NextStrengthenLevel = tInnerStrengthenElement.StrengthenLevel;
					this.NextCostPrice = tInnerStrengthenElement.CostPrice;
					this.NextWarshipLife = tInnerStrengthenElement.WarshipLife;
					this.NextMaxSeaAttack = tInnerStrengthenElement.MaxSeaAttack;
					this.NextMinSeaAttack = tInnerStrengthenElement.MinSeaAttack;
					this.NextMaxSubmarineAttack = tInnerStrengthenElement.MaxSubmarineAttack;
					this.NextMinSubmarineAttack = tInnerStrengthenElement.MinSubmarineAttack;
					this.NextWarshipDefense = tInnerStrengthenElement.WarshipDefense;
					this.NextSkillAttackAddition = tInnerStrengthenElement.SkillAttackAddition;
					this.NextBionicUp = tInnerStrengthenElement.BionicUp;
					break;
				}
			}
		}
	}
}

/// <summary>
/// 物件通用 - 洗炼属性
/// </summary>
public class CardRefreshSlotData
{
	public int LocationID; // 装备位置(castdata equipmentrefresh.xml)

	/// <summary>
	/// (castdata equipmentrefresh.xml)
	/// </summary>
	public enum State
	{
		NORMAL, // 普通 equip_01.png
		LOCKED, // 解锁 equip_02.png
		LOCK_UP, // 加锁 equip_03.png,equip_04.png
	}
}

/// <summary>
/// 物件通用 - 物件属性
/// </summary>
public class ItemPropertyData
{
	public int PowerTimeIncrease; // 动力加持时间 10分钟
	public int PowerAttackIncrease; // 动力增加攻击 ?%
	public int PowerBeAttackedIncrease; // 动力减少伤害 ?%
	/// <summary>
	/// -1 marks a value not yet received; ItemData.UpdateFromServerData overwrites most of these
	/// whenever the server message has a property section.
	/// </summary>
	public int Valiant = -1; // 武勇
	public int Command = -1; // 统御
	public int Intelligence = -1; // 智略
	public int ShipSeaAttack = -1; // 水面攻击
	public int ShipSeaAttackMin = -1; // 水面攻击最小
	public int ShipSeaAttackMax = -1; // 水面攻击最大
	public int ShipSubmarineAttack = -1; // 水下攻击
	public int ShipSubmarineAttackMin = -1; // 水下攻击最小
	public int ShipSubmarineAttackMax = -1; // 水下攻击最大
	public int ShipSkillAttack = -1; // 技能攻击
	public int ShipLife = -1; // 战舰生命
	public int ShipDefense = -1; // 战舰防御
	public int ShipHitRate = -1; // 战舰命中
	public int ShipCritRate = -1; // 战舰暴击
	public int ShipDodgeRate = -1; // 战舰闪避
	public int ShipFillSpeed = -1; // 战舰填弹速度
	public int ShipRange = -1; // 战舰射程
	public int AdditionExp = -1; // 经验加成

	public List<CardRefreshSlotData> CardRefreshSlotDataList = new List<CardRefreshSlotData>(); // 洗练槽数据
}

/// <summary>
/// 物件通用 - 洗练分配
/// </summary>
public class ItemCardsData
{
	/// <summary>
	/// Both start at -1 and are overwritten from the server doctrine section in
	/// ItemData.UpdateFromServerData.
	/// </summary>
	public int UpgradeItemId = -1; // 洗练卡匹配Id
	public int RefreshDates = -1; // 洗卡次数

	/// <summary>
	/// (castdata item.xml)
	/// </summary>
	public enum State
	{
		NORMAL, // 普通 equip_01.png
		LOCKED, // 解锁 equip_02.png
		LOCK_UP, // 加锁 equip_03.png,equip_04.png
	}

	/// <summary>
	/// Each slot starts LOCKED. UpdateFromServerData writes the type and value of every slot, but
	/// it does not write any of the three state fields.
	/// </summary>
	public State Slot1State = State.LOCKED; // 装备状态
	public int Slot1Type = -1; // 洗炼槽1Type
	public int Slot1Value = -1; // 洗炼槽1Value

	public State Slot2State = State.LOCKED; // 装备状态
	public int Slot2Type = -1; // 洗炼槽12Type
	public int Slot2Value = -1; // 洗炼槽2Value

	public State Slot3State = State.LOCKED; // 装备状态
	public int Slot3Type = -1; // 洗炼槽3Type
	public int Slot3Value = -1; // 洗炼槽3Value
}

/// <summary>
/// 物件通用 - 军魂信息
/// </summary>
public class ItemJunHunData
{
	// 军魂等级
	public int Level = 0;

	// 当前稀有度经验
	public int RarityExp = 0;

	// 这一级的经验
	public int CurrentExp = 0;

	// 全部经验
	public int TotalExp = 0;

	// 下一级的经验
	public int NextLevelExp = 0;

	/// <summary>
	/// Written only from the army-soul slot message in ItemSlotData; there, a soul ID of 0 with
	/// this flag true gives an unlocked but empty slot.
	/// </summary>
	public bool isGrub = false;
}

/// <summary>
/// 物件通用 - 物件数据(扩展为强化、洗炼的综合体)
/// </summary>
public class ItemData
{
	/// <summary>
	/// Sentinel for an item ID. It is a static field that is not readonly, so one value is shared
	/// by all instances.
	/// </summary>
	public static long INVALID_ID = -1; // 无效ID

	public long ItemID = 0; // 当前物件UUID(protobuf)

	public ItemBasicData BasicData = new ItemBasicData(); // 物件基本数据
	/// <summary>
	/// Null until UpdateFromServerData sees an item whose basic data permits strengthening, so
	/// callers must null-check it.
	/// </summary>
	public ItemStrengthenData StrengthenData = null; // 强化信息，是否装备可以强化
	/// <summary>
	/// These stay null until a server message includes the matching section. When a later message
	/// omits that section, they keep their last values.
	/// </summary>
	public ItemPropertyData PropertyData = null; // 属性信息
	public ItemCardsData CardsData = null; // 洗练分配
	public ItemJunHunData JunHunData = null; // 军魂信息

	/// <summary>
	/// Prefixes the name with a colour string picked by rarity level. Any rarity not listed falls
	/// back to the same prefix as WHITE.
	/// </summary>
	public string GetDisplayName()
	{
		if (BasicData.RarityLevel == ItemRarityLevel.WHITE)
		{
			return GUIFontColor.NewColorWhite + BasicData.Name;
		}
		else if (BasicData.RarityLevel == ItemRarityLevel.GREEN)
		{
			return GUIFontColor.PureGreen + BasicData.Name;
		}
		else if (BasicData.RarityLevel == ItemRarityLevel.BLUE)
		{
			return GUIFontColor.PureBlue + BasicData.Name;
		}
		else if (BasicData.RarityLevel == ItemRarityLevel.PURPLE)
		{
			return GUIFontColor.Purple + BasicData.Name;
		}
		else if (BasicData.RarityLevel == ItemRarityLevel.ORANGE)
		{
			return GUIFontColor.Orange + BasicData.Name;
		}
		else if (BasicData.RarityLevel == ItemRarityLevel.RED)
		{
			return GUIFontColor.PureRed + BasicData.Name;
		}
		return GUIFontColor.NewColorWhite + BasicData.Name;
	}

	// 服务器序列化
	public void UpdateFromServerData(Player_Item source)
	{
		this.ItemID = source.Player_Item_ID;

		// The base section is read first, because the strengthen check, the config lookups and the
		// price copy below all depend on the LogicID and level written here. If the section is
		// missing, the earlier BasicData values are used instead.
		if (null != source.playerItemBase)
		{
			this.BasicData.LogicID = source.playerItemBase.itemId;
			this.BasicData.Count = source.playerItemBase.amount;
			this.BasicData.StrengthenLevel = source.playerItemBase.strengthenLevel;
			// Completes the basic fields from the item config, keyed by the LogicID just assigned.
			this.BasicData.FillDataFromConfig();
		}

		if (this.BasicData.IsPermitStrengthen)
		{
			if (null == this.StrengthenData)
			{
				this.StrengthenData = new ItemStrengthenData();
			}
			this.StrengthenData.LogicID = this.BasicData.LogicID;
			this.StrengthenData.StrengthenLevel = this.BasicData.StrengthenLevel;
			// Runs only after LogicID and StrengthenLevel are copied above, since it selects
			// config entries by those two values.
			this.StrengthenData.FillDataFromConfig();

			// 强化时需要展示数值
			if (1 != this.BasicData.StrengthenLevel)
			{
				// At level 1 the base prices filled from the item config stay as they are. At any
				// other level, the strengthen entry's prices replace them, so a level-5 item shows
				// its level-5 prices.
				this.BasicData.BuyPrice = this.StrengthenData.BuyPrice;
				this.BasicData.SellPrice = this.StrengthenData.SellPrice;
			}
		}

		if (null != source.playerItemProperty)
		{
			if (null == this.PropertyData)
			{
				this.PropertyData = new ItemPropertyData();
			}
			this.PropertyData.Valiant = source.playerItemProperty.generalChivalrous;
			this.PropertyData.Command = source.playerItemProperty.generalCommand;
			this.PropertyData.Intelligence = source.playerItemProperty.generalIntelligence;
			this.PropertyData.ShipSeaAttackMin = source.playerItemProperty.minSeaAttack;
			this.PropertyData.ShipSeaAttackMax = source.playerItemProperty.maxSeaAttack;
			// The sum is computed as an int, then halved as a float and truncated. For example,
			// min 100 and max 151 give 251 * 0.5 = 125.5, which is stored as 125.
			this.PropertyData.ShipSeaAttack = (int)(0.5f * (this.PropertyData.ShipSeaAttackMin + this.PropertyData.ShipSeaAttackMax));
			this.PropertyData.ShipSubmarineAttackMin = source.playerItemProperty.minSubmarineAttack;
			this.PropertyData.ShipSubmarineAttackMax = source.playerItemProperty.maxSubmarineAttack;
			this.PropertyData.ShipSubmarineAttack = (int)(0.5f * (this.PropertyData.ShipSubmarineAttackMin + this.PropertyData.ShipSubmarineAttackMax));
			this.PropertyData.ShipSkillAttack = source.playerItemProperty.skillAddition;
			this.PropertyData.ShipLife = source.playerItemProperty.maxLife;
			this.PropertyData.ShipDefense = source.playerItemProperty.warShipDefense;
			this.PropertyData.ShipHitRate = source.playerItemProperty.hitRate;
			this.PropertyData.ShipCritRate = source.playerItemProperty.critRate;
			this.PropertyData.ShipDodgeRate = source.playerItemProperty.dodgeRate;
			this.PropertyData.ShipRange = source.playerItemProperty.range;
			this.PropertyData.PowerTimeIncrease = source.playerItemProperty.powerTimeUp;
			this.PropertyData.PowerAttackIncrease = source.playerItemProperty.powerAttackUp;
			this.PropertyData.PowerBeAttackedIncrease = source.playerItemProperty.powerAttackedUp;
			this.PropertyData.AdditionExp = source.playerItemProperty.additionalExp;
		}

		if (null != source.playerItemDoctrine)
		{
			if (null == this.CardsData)
			{
				this.CardsData = new ItemCardsData();
			}
			// The card-match ID, the refresh count and the three slot type/value pairs are copied
			// one-to-one from the doctrine section.
			this.CardsData.UpgradeItemId = source.playerItemDoctrine.upgradeItemId;
			this.CardsData.RefreshDates = source.playerItemDoctrine.doctrineSuccinctNum;
			this.CardsData.Slot1Type = source.playerItemDoctrine.attibuteSlot1;
			this.CardsData.Slot1Value = source.playerItemDoctrine.slotValue1;
			this.CardsData.Slot2Type = source.playerItemDoctrine.attibuteSlot2;
			this.CardsData.Slot2Value = source.playerItemDoctrine.slotValue2;
			this.CardsData.Slot3Type = source.playerItemDoctrine.attibuteSlot3;
			this.CardsData.Slot3Value = source.playerItemDoctrine.slotValue3;
		}

		if (null != source.playerItemArmySoul)
		{
			if (null == this.JunHunData)
			{
				this.JunHunData = new ItemJunHunData();
			}
			// Each field is overwritten on the existing JunHunData object when there is one;
			// fields absent from this section keep whatever they held before.
			this.JunHunData.Level = source.playerItemArmySoul.armySoulDegree;
			this.JunHunData.CurrentExp = source.playerItemArmySoul.armySoulExp;
			this.JunHunData.TotalExp = source.playerItemArmySoul.armySoulExpTotal;
			this.JunHunData.NextLevelExp = source.playerItemArmySoul.nextLevelExp;
		}
	}

	/// <summary>
	/// Builds an outgoing message holding the item ID and, when BasicData is present, its logic ID,
	/// count and strengthen level. Property, card and army-soul data are not written.
	/// </summary>
	public Player_Item InstantiateToServer()
	{
		Player_Item tReturn = new Player_Item();
		tReturn.Player_Item_ID = this.ItemID;
		if (null != this.BasicData)
		{
			tReturn.playerItemBase = new sg.Player_Item.Player_Item_Base();
			tReturn.playerItemBase.itemId = this.BasicData.LogicID;
			tReturn.playerItemBase.amount = this.BasicData.Count;
			tReturn.playerItemBase.strengthenLevel = this.BasicData.StrengthenLevel;

		}
		return tReturn;
	}
}

/// <summary>
/// 物件通用 - 存储结构定义
/// </summary>
public class ItemSlotDefines
{
	public static int INVALID_ID = -1; // 无效ID

	public static int GENERAL_EQUIP_BEGIN = 0; // 通用装备起始
	/// <summary>
	/// The ranges chain through static initialisation in textual order. General equipment uses 0 to
	/// 7, refresh cards 7 to 11 and army souls 11 to 15, with each END equal to the next BEGIN.
	/// Moving a field above one it reads would make it see 0 during initialisation.
	/// </summary>
	public static int GENERAL_EQUIP_END = GENERAL_EQUIP_BEGIN + 7; // 6+1

	public static int DOCTRINE_EQUIP_BEGIN = GENERAL_EQUIP_END; // 洗练卡起始
	public static int DOCTRINE_EQUIP_END = DOCTRINE_EQUIP_BEGIN + 4; // 4

	public static int JUNHUN_EQUIP_BEGIN = DOCTRINE_EQUIP_END; // 军魂装备起始
	public static int JUNHUN_EQUIP_END = JUNHUN_EQUIP_BEGIN + 4; // 4
}
