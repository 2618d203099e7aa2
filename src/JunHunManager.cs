using System.Collections.Generic;

/// <summary>
/// 军魂管理: keeps the treasure-map digging state the army-soul replies hand it (the map grid,
/// the souls a map can yield, the map and dig counts and prices, the latest finds of all players)
/// for the dig window (GUIJunHunFlash).
/// </summary>
public class JunHunManager
{
	/// <summary>
	/// One line of the finds board: who dug which soul.
	/// </summary>
	public class SysPromptInfo
	{
		public int roleId;
		public int rarityLevel;
		public string roleName;
		// 军魂名称（文字表ID）
		public int junHunName;
		public long grubTime;

		public SysPromptInfo(int roleId, int rarityLevel, string roleName, int junHunName, long grubTime)
		{
			this.roleId = roleId;
			this.rarityLevel = rarityLevel;
			this.roleName = roleName;
			this.junHunName = junHunName;
			this.grubTime = grubTime;
		}
	}

	/// <summary>
	/// A map has this many grids, LocationID 0 to TREASURE_MAP_MAX_GRIDS - 1; the souls a map can
	/// yield are numbered from TREASURE_MAP_MAX_GRIDS on.
	/// </summary>
	public const int TREASURE_MAP_MAX_GRIDS = 24;

	/// <summary>
	/// Grids in one row of the map.
	/// </summary>
	public const int TREASURE_MAP_COLUME_COUNT = 6;

	// 今日已创建藏宝图数
	public int TreasureMapCreateCount = 0;
	// 每日免费藏宝图数
	public int TreasureMapFreeCount = 0;
	// 可购买藏宝图剩余数
	public int TreasureMapBuyRemainCount = 0;
	// 购买藏宝图价格
	public int TreasureMapPrice = 0;
	// 高级藏宝图消耗元宝
	public int AdvancedMapConsumeIngot = 0;

	// 每张图免费挖掘数
	public int FreeDigCount = 0;
	// 已挖掘数
	public int GrubNumber = 0;
	// 剩余免费挖掘数
	public int CurrentDigCount = 0;
	// 下次挖掘消耗元宝，0为免费
	public int NextConsumeIngot = 0;

	// 当前藏宝图格子
	public List<ItemSlotData> CurrentTreasureMapItemDatas = new List<ItemSlotData>();
	// 当前藏宝图可挖出的军魂
	public List<ItemSlotData> CurrentCanbeFoundJunhunDatas = new List<ItemSlotData>();
	// 挖宝公告
	public List<SysPromptInfo> SysPromptInfos = new List<SysPromptInfo>();

	/// <summary>
	/// A new map: every grid is undug and unknown.
	/// </summary>
	public void BuildUnkndownTreasureMapDatas()
	{
		CurrentTreasureMapItemDatas.Clear();
		for (int i = 0; i < TREASURE_MAP_MAX_GRIDS; ++i)
		{
			ItemSlotData data = new ItemSlotData();
			data.UpdateFromServerData(i, (sg.BI_ArmySoul_Mes)null);
			CurrentTreasureMapItemDatas.Add(data);
		}
	}

	/// <summary>
	/// A dug grid: it takes the place of the grid with the same LocationID.
	/// </summary>
	public void UpdateTreasureMapData(ItemSlotData data)
	{
		for (int i = 0; i < CurrentTreasureMapItemDatas.Count; ++i)
		{
			if (CurrentTreasureMapItemDatas[i].LocationID == data.LocationID)
			{
				CurrentTreasureMapItemDatas[i] = data;
				return;
			}
		}
		CurrentTreasureMapItemDatas.Add(data);
	}
}
