/*
 * Awake records the button under each Potions entry, stores that entry's index in the button's
 * Data and wires the use button. UpdateGUI fills in icons, bag counts and prices, then applies the
 * VIP limits. selectIndex is the state shared by the click, VIP, hide and use handlers. Using a
 * potion reads the current general from the parent GUIGeneralInfo, then either uses a bag slot or
 * asks to buy the potion with ingots.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 武将药剂面板：每个药剂格（Potions[i]，其中的按钮用来选中）对应物品 PotionItemIDs[i]，显示图标和背包中的数量。
/// 使用按钮让当前武将使用选中的药剂：背包中有就用背包里的，没有就按 PotionPrices[i]（显示在药剂格的 Price 中）
/// 用金锭购买使用，先经 USE_GOLD_POTION 对话框确认。
/// 药剂需要的 VIP 等级在 PotionVipLevels 中。
/// </summary>
public class GeneralPotionPanel : RoleBasePanel
{
	/// <summary>
	/// Potions, PotionItemIDs, PotionPrices and PotionVipLevels are matched by index; a missing
	/// price or VIP entry counts as 0 when using or unlocking.
	/// </summary>
	public Transform[] Potions;
	public int[] PotionItemIDs = new int[0];
	public int[] PotionPrices = new int[0];
	public int[] PotionVipLevels = new int[0];
	public UIButton UsePotionBtn;

	/// <summary>
	/// Holds one entry per Potions element, null where no button was found, so index i always
	/// matches Potions[i] and selectIndex.
	/// </summary>
	private List<UIButton> potionBtns = new List<UIButton>();
	/// <summary>
	/// -1 means no potion is selected.
	/// </summary>
	private int selectIndex = -1;

	protected override void Awake()
	{
		base.Awake();

		for (int i = 0; i < Potions.Length; ++i)
		{
			UIButton btn = Potions[i].GetComponentInChildren<UIButton>();
			potionBtns.Add(btn);
			if (null != btn)
			{
				// OnClickPotion casts this Data back to int to learn which potion was clicked.
				btn.Data = i;
				btn.SetValueChangedDelegate(OnClickPotion);
			}
		}
		UsePotionBtn.SetValueChangedDelegate(OnClickUsePotion);
	}

	public override void UpdateGUI()
	{
		IsNeedCreate = false;
		ItemConfig itemConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<ItemConfig>();
		// Stops at the shorter of Potions and PotionItemIDs, so extra potion slots keep their old
		// display.
		for (int i = 0; i < Potions.Length && i < PotionItemIDs.Length; ++i)
		{
			ItemConfig.ItemElement element;
			PackedSprite icon = Potions[i].GetComponentInChildren<PackedSprite>();
			if (null != icon && itemConfig.GetItemElement(PotionItemIDs[i], out element))
				icon.PlayAnim(element.Icon);

			SpriteText countText = Potions[i].GetComponentInChildren<SpriteText>();
			if (null != countText)
				countText.Text = ItemDataManager.Instance.GetItemNumById(PotionItemIDs[i], null, false, false).ToString();

			// The Price child is optional; without a matching PotionPrices entry the price text is
			// left unchanged.
			Transform priceText = Potions[i].Find("Price");
			if (null != priceText && i < PotionPrices.Length)
				priceText.GetComponent<SpriteText>().Text = PotionPrices[i].ToString();
		}
		// Runs after the refresh, so a selected potion that the current VIP level locks is
		// deselected.
		OnVipLevelLimit();
	}

	public override void HideGUI()
	{
		SelectPotion(-1);
	}

	public override void OnClickNonFunctionalArea(IUIObject obj)
	{
		SelectPotion(-1);
	}

	/// <summary>
	/// 按玩家的 VIP 等级开放药剂
	/// </summary>
	public void OnVipLevelLimit()
	{
		int vipLevel = Singleton<Globals>.Instance.MGameDataManager.MActorData.VipData.Level;
		for (int i = 0; i < potionBtns.Count; ++i)
		{
			if (null == potionBtns[i])
				continue;
			// With VIP level 2, a potion needing 3 is disabled, and one with no entry (0) stays
			// enabled.
			int needLevel = (null != PotionVipLevels && i < PotionVipLevels.Length) ? PotionVipLevels[i] : 0;
			potionBtns[i].controlIsEnabled = vipLevel >= needLevel;
			if (!potionBtns[i].controlIsEnabled && selectIndex == i)
				SelectPotion(-1);
		}
	}

	private void OnClickPotion(IUIObject obj)
	{
		SelectPotion((int)((UIButton)obj).Data);
	}

	private void SelectPotion(int index)
	{
		// Only a UICheckButton shows a checked state, and an index such as -1 only clears the old
		// one.
		if (selectIndex >= 0 && selectIndex < potionBtns.Count && potionBtns[selectIndex] is UICheckButton)
			((UICheckButton)potionBtns[selectIndex]).Checked = false;
		selectIndex = index;
		if (selectIndex >= 0 && selectIndex < potionBtns.Count && potionBtns[selectIndex] is UICheckButton)
			((UICheckButton)potionBtns[selectIndex]).Checked = true;
	}

	private void OnClickUsePotion(IUIObject obj)
	{
		GUIGeneralInfo parent = GetGUIParentInst<GUIGeneralInfo>();
		GeneralData data = null != parent ? parent.CurrGeneralData : null;
		if (null == data || selectIndex < 0 || selectIndex >= PotionItemIDs.Length)
			return;

		int logicID = PotionItemIDs[selectIndex];
		List<ItemSlotData> itemList = new List<ItemSlotData>();
		// Fills itemList with the bag slots holding this potion; the first slot found is the one
		// used.
		ItemDataManager.Instance.GetItemNumById(logicID, itemList, false, false);
		if (itemList.Count > 0)
		{
			NetSender.Instance.RequestUseItem(data.GeneralID, itemList[0]);
		}
		else
		{
			// Copied so the OK callback sends the potion chosen at click time, even if the
			// selection changes while the dialog is open.
			int index = selectIndex;
			int price = (null != PotionPrices && index < PotionPrices.Length) ? PotionPrices[index] : 0;
			ItemBasicData potion = new ItemBasicData();
			potion.LogicID = logicID;
			potion.FillDataFromConfig();
			string ingots = Singleton<Globals>.Instance.MGameDataManager.MActorData.WealthData.GoldIngot.ToString();
			// The dialog's OK buys and uses the potion.
			Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((gui) =>
			{
				gui.SetDialogType(EDialogType.USE_GOLD_POTION, potion.Name, price.ToString(), ingots);
			}, EDialogStyle.DialogOkCancel, () =>
			{
				GUIRadarScan.Show();
				NetSender.Instance.RequestDiamondUseItem(data.GeneralID, logicID, index.ToString(), price);
			});
		}
	}
}
