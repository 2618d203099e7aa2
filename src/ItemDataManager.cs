using System.Collections.Generic;

/// <summary>
/// Keeps the player's item slots, one list per container (ItemSlotType), as the handlers set
/// them, plus the drops of the current stage and of the last battle.
/// </summary>
public class ItemDataManager : Singleton<ItemDataManager>
{
	private Dictionary<ItemSlotType, List<ItemSlotData>> _mItemDataLists = new Dictionary<ItemSlotType, List<ItemSlotData>>();

	/// <summary>
	/// Drops of the stage being played; counts build up over its battles.
	/// </summary>
	public DropData CopyDropData = new DropData();
	/// <summary>
	/// Drops of the last battle; ProtobufBuilder refills it for every battle report.
	/// </summary>
	public DropData BattleDropData = new DropData();

	public ItemDataManager()
	{
		CopyDropData.Type = DropType.COPY;
		BattleDropData.Type = DropType.BATTLE;
	}

	/// <summary>
	/// The slots of one container, ordered by LocationID; never null.
	/// </summary>
	public List<ItemSlotData> GetItemDataList(ItemSlotType slotType)
	{
		List<ItemSlotData> list = null;
		if (!_mItemDataLists.TryGetValue(slotType, out list))
		{
			list = new List<ItemSlotData>();
			_mItemDataLists.Add(slotType, list);
		}
		return list;
	}

	/// <summary>
	/// The slot at a location of a container, or null.
	/// </summary>
	public ItemSlotData GetItemData(ItemSlotType slotType, int locationID)
	{
		foreach (ItemSlotData data in GetItemDataList(slotType))
		{
			if (data.LocationID == locationID)
				return data;
		}
		return null;
	}

	/// <summary>
	/// Puts a slot into a container, replacing the slot at the same location.
	/// </summary>
	public void UpdateItemData(ItemSlotType slotType, ItemSlotData slotData)
	{
		List<ItemSlotData> list = GetItemDataList(slotType);
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i].LocationID == slotData.LocationID)
			{
				list[i] = slotData;
				return;
			}
		}
		list.Add(slotData);
		list.Sort(delegate(ItemSlotData a, ItemSlotData b) { return a.LocationID.CompareTo(b.LocationID); });
	}

	/// <summary>
	/// Removes the slot at the location of the given slot from a container.
	/// </summary>
	public void RemoveItemData(ItemSlotType slotType, ItemSlotData slotData)
	{
		GetItemDataList(slotType).RemoveAll(delegate(ItemSlotData data) { return data.LocationID == slotData.LocationID; });
	}

	/// <summary>
	/// Empties a container.
	/// </summary>
	public void RemoveItemDataList(ItemSlotType slotType)
	{
		GetItemDataList(slotType).Clear();
	}

	/// <summary>
	/// How many items of a logic ID the player has: every bag, plus the loadouts of the actor's
	/// generals and warships when the flags say so. Each slot found is added to loadList when one
	/// is given.
	/// </summary>
	public int GetItemNumById(int logicID, List<ItemSlotData> loadList = null, bool includeGeneralInfo = true, bool includeWarshipInfo = true)
	{
		int num = 0;
		foreach (List<ItemSlotData> list in _mItemDataLists.Values)
		{
			foreach (ItemSlotData data in list)
			{
				if (null != data.MItemData && data.MItemData.BasicData.LogicID == logicID)
				{
					num += data.MItemData.BasicData.Count;
					if (null != loadList)
						loadList.Add(data);
				}
			}
		}

		PlayerData actorData = Singleton<Globals>.Instance.MGameDataManager.MActorData;
		if (null != actorData && (includeGeneralInfo || includeWarshipInfo))
			num += actorData.GetItemNumById(logicID, loadList, includeGeneralInfo, includeWarshipInfo);
		return num;
	}
}
