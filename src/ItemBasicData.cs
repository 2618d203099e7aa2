using System.Collections.Generic;

/// <summary>
/// 物件基本数据：the fixed part of an item, filled from the item table (ItemConfig) by its LogicID.
/// </summary>
public class ItemBasicData
{
	public int LogicID = 0;
	public int Count = 0;
	public int StrengthenLevel = 0;

	public int NameID = 0;
	public string Name = string.Empty;
	public string Description = string.Empty;
	public string Icon = string.Empty;
	public ItemMajorType MajorType;
	public int JuniorType = 0;
	public ShipEquipJuniorType ShipEquipJuniorType;
	public GLEquipJuniorType GLEquipJuniorType;
	public int RarityLevel = ItemRarityLevel.WHITE;
	public int BuyPrice = 0;
	public int SellPrice = 0;
	public bool IsPermitStrengthen = false;

	/// <summary>
	/// Items used up by the formula (the table's FormulaUseItem, "id,count;id,count").
	/// </summary>
	public List<ItemMultData> FormulaUseItemDatas = new List<ItemMultData>();
	/// <summary>
	/// Items the formula makes (the table's FormulaProduct).
	/// </summary>
	public List<ItemMultData> FormulaProduceItemDatas = new List<ItemMultData>();

	/// <summary>
	/// Fills the table part from ItemConfig; LogicID must be set first. An unknown LogicID leaves
	/// the data as it was.
	/// </summary>
	public void FillDataFromConfig()
	{
		ItemConfig config = Singleton<Globals>.Instance.MDataTableManager.GetConfig<ItemConfig>();
		ItemConfig.ItemElement element = null;
		if (null == config || !config.GetItemElement(LogicID, out element))
			return;

		NameID = element.NameID;
		Name = Singleton<Globals>.Instance.MDataTableManager.GetItemText(element.NameID);
		Description = Singleton<Globals>.Instance.MDataTableManager.GetItemText(element.DescriptionID);
		Icon = element.Icon;
		MajorType = (ItemMajorType)element.ItemCategory;
		JuniorType = element.ItemSmallCategory;
		ShipEquipJuniorType = (ShipEquipJuniorType)element.ItemSmallCategory;
		GLEquipJuniorType = (GLEquipJuniorType)element.ItemSmallCategory;
		RarityLevel = element.RarityLevel;
		BuyPrice = element.BuyPrice;
		SellPrice = element.SellPrice;
		IsPermitStrengthen = element.IsPermitStrengthen;

		FormulaUseItemDatas = ParseItemMultDatas(element.FormulaUseItem);
		FormulaProduceItemDatas = ParseItemMultDatas(element.FormulaProduct);
	}

	/// <summary>
	/// Reads "logicID,count;logicID,count" into a list; an empty text gives an empty list.
	/// </summary>
	private static List<ItemMultData> ParseItemMultDatas(string text)
	{
		List<ItemMultData> list = new List<ItemMultData>();
		if (string.IsNullOrEmpty(text))
			return list;

		foreach (string pair in text.Split(';'))
		{
			string[] parts = pair.Split(',');
			if (parts.Length < 2)
				continue;
			ItemMultData data = new ItemMultData();
			int.TryParse(parts[0].Trim(), out data.LogicID);
			int.TryParse(parts[1].Trim(), out data.ItemCount);
			list.Add(data);
		}
		return list;
	}
}

/// <summary>
/// An item logic ID with a count (formula ingredients and products).
/// </summary>
public class ItemMultData
{
	public int LogicID;
	public int ItemCount;
}
