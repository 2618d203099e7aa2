using System.Collections.Generic;

/// <summary>
/// What a stage (COPY) or a battle (BATTLE) gave: the basic rewards, the items dropped, the
/// chests picked up and the NPC warships beaten, by type.
/// </summary>
public class DropData
{
	public DropType Type = DropType.COPY;
	public int CopyID = 0;
	public int CopyScore = 0;

	public int BasicExp = 0;
	public int BasicMoney = 0;
	public int BasicContribution = 0;
	public int Technolegy = 0;
	public int Ingot = 0;
	public int Feat = 0;
	public int Oil = 0;

	/// <summary>
	/// The dropped items.
	/// </summary>
	public List<ItemSlotData> MItemSlotDataList = new List<ItemSlotData>();
	/// <summary>
	/// IDs of the chests picked up in the stage.
	/// </summary>
	public List<int> PickupItemList = new List<int>();
	/// <summary>
	/// NPC warships beaten, keyed by warship type ID written as a string, valued by count.
	/// </summary>
	public Dictionary<string, int> WarShipTypeList = new Dictionary<string, int>();
}
