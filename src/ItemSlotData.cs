/*
 * Models one storage slot, holding its location, lock state, storage type and optional item, and
 * converts it to and from server messages. One overload fills an army-soul slot from its own
 * message and builds a new ItemData with only army-soul and basic fields. The other fills a pack
 * slot and updates the held ItemData in place. InstantiateToServer writes the pack form back.
 */
using sg;

/// <summary>
/// 通用Slot容器
/// </summary>
public class ItemSlotData
{
	public static readonly int INVALID_ID = -1; // 无效ID

	public int LocationID = ItemSlotData.INVALID_ID;
	public ItemSlotState SlotState = ItemSlotState.LOCK; // 解锁状态
	public ItemSlotType SlotType = ItemSlotType.TEMP_BAG; // 存储状态
	public ItemType MType;

	public ItemData MItemData = null;

	/// <summary>
	/// 是否可用
	/// </summary>
	/// <returns></returns>
	public bool IsUnLock()
	{
		return ItemSlotState.UNLOCK == SlotState;
	}

	// 服务器序列化
	public void UpdateFromServerData(int location, BI_ArmySoul_Mes source)
	{
		this.SlotType = ItemSlotType.JUNHUN_TREASURE_MAP;
		this.LocationID = location;

		if (null == source)
		{
			// 默认此槽位可装备,但没有装备
			this.SlotState = ItemSlotState.LOCK;
			this.MItemData = null;
		}
		else
		{
			// A positive soul ID always replaces MItemData with a new object, so no earlier item
			// data carries over.
			if (source.soulId > 0)
			{
				this.SlotState = ItemSlotState.UNLOCK;
				this.MItemData = new ItemData();
				this.MItemData.JunHunData = new ItemJunHunData();

				this.MItemData.JunHunData.Level = source.soulLevel;
				this.MItemData.JunHunData.CurrentExp = source.soulExperience;
				this.MItemData.JunHunData.NextLevelExp = source.soulNextLevelExperience;
				this.MItemData.JunHunData.isGrub = source.isGrub;
				this.MItemData.BasicData.LogicID = source.soulId;
				this.MItemData.BasicData.FillDataFromConfig();
			}
			// With soul ID 0, isGrub decides between an unlocked empty slot and a locked one. A
			// negative soul ID matches neither branch and leaves the previous state and item in
			// place.
			if (0 == source.soulId)
			{
				if (source.isGrub)
				{
					// 默认此槽位可装备,但没有装备
					this.SlotState = ItemSlotState.UNLOCK;
					this.MItemData = null;
				}
				else
				{

					// 无状态，没有激活
					this.SlotState = ItemSlotState.LOCK;
					this.MItemData = null;
				}
			}
		}
	}

	// 服务器序列化
	public void UpdateFromServerData(Item_Pack source)
	{
		// packType is cast straight to ItemSlotType, so the server pack numbers must match the
		// enum values.
		this.SlotType = (ItemSlotType)source.packType;

		this.LocationID = source.serialNumber;

		this.SlotState = ItemSlotState.UNLOCK;

		// If playerItem is null, the slot is unlocked but holds no item.
		if (null != source.playerItem)
		{
			// An existing ItemData is reused and updated in place, so it keeps any sections that
			// the new message omits.
			if (null == this.MItemData)
			{
				this.MItemData = new ItemData();
			}

			this.MItemData.UpdateFromServerData(source.playerItem);
		}
		else
		{
			this.MItemData = null;
		}
	}

	public Item_Pack InstantiateToServer()
	{
		Item_Pack tReturn = new Item_Pack();

		tReturn.packType = (int)this.SlotType;
		tReturn.serialNumber = this.LocationID;

		if (null != this.MItemData)
		{
			tReturn.playerItem = this.MItemData.InstantiateToServer();
		}

		return tReturn;
	}
}
