using System.Collections.Generic;

/// <summary>
/// 将领基础数据：the general's fixed data; the name, biography and so on come from the text table.
/// </summary>
public class GeneralBasicData
{
	public static int INVALID_ID = -1;

	public int LogicID = INVALID_ID;
	public string Name = string.Empty;
	public string Avatar = string.Empty;
	public int Level = 0;
	public bool IsAdmiral = false;
	public EGeneralProfession Profession = EGeneralProfession.ALL_ADAPTED;
	public int BaseValiant = 0;
	public int BaseCommand = 0;
	public int BaseIntelligence = 0;
	public int QualityStar = 0;
	/// <summary>
	/// Rarity of the general (1 white, 2, 3 and above the top colour).
	/// </summary>
	public int RarityLevel = 0;
	/// <summary>
	/// 1 for male.
	/// </summary>
	public int Gender = 0;
	/// <summary>
	/// The general's type ID.
	/// </summary>
	public int GeneralType = 0;
	public int CurrentExp = 0;
	public int NextLevelExp = 0;
	public string Biography = string.Empty;
	public string ProfessionName = string.Empty;

	/// <summary>
	/// Fills the table part; LogicID must be set first. The name is the text of the LogicID; the
	/// rest comes from the general's row, and a general with no row keeps its values.
	/// </summary>
	public void FillDataFromConfig()
	{
		DataTableManager tables = Singleton<Globals>.Instance.MDataTableManager;
		Name = tables.GetWordText(LogicID);
		GeneralConfig.GeneralObject row = tables.GetConfig<GeneralConfig>().GetConfigElement(LogicID);
		if (null == row)
		{
			return;
		}
		Gender = row.Gender;
		Biography = tables.GetWordText(row.Biography);
		ProfessionName = tables.GetWordText(row.ProfessionName);
		BaseValiant = row.BaseValiant;
		BaseCommand = row.BaseCommand;
		BaseIntelligence = row.BaseIntelligence;
		QualityStar = row.QualityStar;
		RarityLevel = row.RarityLevel;
	}
}

/// <summary>
/// 将领属性数据：the general's current attributes.
/// </summary>
public class GeneralPropertyData
{
	public int Valiant = 0;
	public int Command = 0;
	public int Intelligence = 0;
	public int Life = 0;
	public int MaxLife = 0;
	public int SeaAttack = 0;
	public int SubmarineAttack = 0;
	public int SkillAttack = 0;
	public int Defense = 0;
	public int Range = 0;
	public int Power = 0;
}

/// <summary>
/// 将领数据：one general of the player (or of the recruit list).
/// </summary>
public class GeneralData
{
	public int GeneralID = GeneralBasicData.INVALID_ID;
	public GeneralBasicData BasicData = new GeneralBasicData();
	public GeneralPropertyData PropertyData = new GeneralPropertyData();
	/// <summary>
	/// Skills keyed by SkillLogicID.
	/// </summary>
	public Dictionary<int, SkillData> SkillDatas = new Dictionary<int, SkillData>();
	/// <summary>
	/// Equipment slots keyed by LocationID.
	/// </summary>
	public Dictionary<int, ItemSlotData> EquipmentDatas = new Dictionary<int, ItemSlotData>();
	/// <summary>
	/// Army soul (军魂) slots keyed by LocationID.
	/// </summary>
	public Dictionary<int, ItemSlotData> JunHunDatas = new Dictionary<int, ItemSlotData>();
	public int ArmySoulPoint = 0;
	/// <summary>
	/// The warship the general commands, or WarshipData.INVALID_ID.
	/// </summary>
	public int HoldWarshipID = WarshipData.INVALID_ID;
	public int HoldWarshipLogicID = WarshipData.INVALID_ID;

	public string GetDisplayName()
	{
		return BasicData.Name;
	}

	/// <summary>
	/// 由GS数据更新该对象
	/// </summary>
	public void UpdateFromServerData(sg.Role_General source)
	{
		GeneralID = source.generalListId;
		BasicData.LogicID = source.generalId;
		BasicData.FillDataFromConfig();
		BasicData.Name = source.generalName;
		BasicData.Avatar = source.generalAvatar;
		BasicData.Level = source.generalDegree;
		BasicData.CurrentExp = source.generalExp;
		BasicData.NextLevelExp = source.generalMaxExp;
		BasicData.IsAdmiral = source.isAdmiral;
		PropertyData.Valiant = source.generalChivalrous;
		PropertyData.Command = source.generalCommand;
		PropertyData.Intelligence = source.generalIntelligence;
		ArmySoulPoint = source.armySoulPoint;
		FillSlots(EquipmentDatas, source.roleGeneralEquipmentList);
		FillSlots(JunHunDatas, source.roleGeneralArmySoulList);
	}

	private static void FillSlots(Dictionary<int, ItemSlotData> slots, List<sg.Item_Pack> packs)
	{
		foreach (sg.Item_Pack pack in packs)
		{
			ItemSlotData slot = new ItemSlotData();
			slot.UpdateFromServerData(pack);
			slots[slot.LocationID] = slot;
		}
	}

	/// <summary>
	/// Puts an equipment slot in place of the slot at the same location.
	/// </summary>
	public void UpdateEquipData(ItemSlotData slotData)
	{
		EquipmentDatas[slotData.LocationID] = slotData;
	}

	/// <summary>
	/// How many of an item the general wears (equipment and army souls); each slot found is
	/// added to loadList when one is given.
	/// </summary>
	public int GetItemNumByLogicID(int itemLogicID, List<ItemSlotData> loadList = null)
	{
		int num = 0;
		num += CountItems(EquipmentDatas, itemLogicID, loadList);
		num += CountItems(JunHunDatas, itemLogicID, loadList);
		return num;
	}

	private static int CountItems(Dictionary<int, ItemSlotData> slots, int itemLogicID, List<ItemSlotData> loadList)
	{
		int num = 0;
		foreach (ItemSlotData slot in slots.Values)
		{
			if (null != slot.MItemData && slot.MItemData.BasicData.LogicID == itemLogicID)
			{
				num++;
				if (null != loadList)
					loadList.Add(slot);
			}
		}
		return num;
	}
}
