using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背包单元: the bag grid shared by the ship, general, card, soul and shop windows. It shows the
/// slots of one ItemSlotType (UpdatePackageItem) in pages of BagDefines.MAX_GRID_COUNT_PER_PAGE
/// grids, keeps the tapped icon selected, and has the operation button (left, "OpBtn") and the
/// sell button (right) for the selected item. A tapped locked slot offers to extend the bag.
/// </summary>
public class PackageUnit : MonoBehaviour
{
	/// <summary>
	/// Which icons SetPackageHighLight lights up.
	/// </summary>
	public enum HighLightRule
	{
		HIGHLIGHT_NONE,		// 无
		HIGHLIGHT_LOCK,		// 未开启的格子
		HIGHLIGHT_UNLOCK,	// 已开启的格子
		HIGHLIGHT_NULL,		// 已开启且为空的格子
		HIGHLIGHT_NOTNULL,	// 有物品的格子
	}

	/// <summary>
	/// A slot and the button showing it.
	/// </summary>
	public class IconData
	{
		public ItemSlotData itemData;
		public UICheckButton checkButton;
		public PackageItemIcon itemIcon;

		public IconData(ItemSlotData data, UICheckButton button)
		{
			itemData = data;
			checkButton = button;
			itemIcon = null != button ? button.GetComponent<PackageItemIcon>() : null;
		}
	}

	/// <summary>
	/// Word IDs of the quality names, by rarity level (white, green, blue, purple, orange, red).
	/// </summary>
	private const int QUALITY_NAME_WORD_ID = 21600060;

	public UIScrollList ItemScrollList;
	/// <summary>
	/// One page of grids (added to the scroll list as one item).
	/// </summary>
	public GameObject ItemContainerObject;
	/// <summary>
	/// One grid: a check button carrying a PackageItemIcon.
	/// </summary>
	public GameObject ItemTemplate;
	/// <summary>
	/// The operation (left) button, "OpBtn" on the prefab.
	/// </summary>
	[SerializeField]
	private UIButton OpBtn;
	/// <summary>
	/// The sell (right) button.
	/// </summary>
	public UIButton SellBtn;
	public float GridHorizontalSpace = 1.0f;
	public float GridVerticalSpace = 2.0f;

	/// <summary>
	/// When set, the operation button stays hidden for a selected item.
	/// </summary>
	public bool HideLeftOperationBtn = false;
	/// <summary>
	/// When set, the sell button stays hidden for a selected item.
	/// </summary>
	public bool HideRightOperationBtn = false;

	public UIButton OperationBtn
	{
		get { return OpBtn; }
	}

	/// <summary>
	/// Every package unit alive, searched by GetItemIconFromPackagesByType.
	/// </summary>
	private static List<PackageUnit> s_packageUnits = new List<PackageUnit>();

	private ItemSlotType _mSlotType = ItemSlotType.NUM;
	private List<IconData> _mIconDataList = new List<IconData>();
	private IconData _mSelectedIcon;
	private Action<IconData> _mItemIconTapDelegate;
	private Action<IconData> _mOpBtnDelegate;
	private Action<PackageUnit> _mPackageItemDataChangedDelegate;

	protected void Awake()
	{
		s_packageUnits.Add(this);
		if (null != OperationBtn)
		{
			OperationBtn.SetValueChangedDelegate(OnOperationBtn);
		}
		if (null != SellBtn)
		{
			SellBtn.SetValueChangedDelegate(OnSellBtn);
		}
		HideOpBtn(true);
	}

	protected void OnDestroy()
	{
		s_packageUnits.Remove(this);
	}

	#region 委托
	public void SetItemIconTapDelegate(Action<IconData> del)
	{
		_mItemIconTapDelegate = del;
	}

	public void SetOpBtnDelegate(Action<IconData> del)
	{
		_mOpBtnDelegate = del;
	}

	/// <summary>
	/// Replaces every delegate called after the shown slots were rebuilt.
	/// </summary>
	public void SetPackageItemDataChanagedDelegate(Action<PackageUnit> del)
	{
		_mPackageItemDataChangedDelegate = del;
	}

	/// <summary>
	/// Adds a delegate called after the shown slots were rebuilt.
	/// </summary>
	public void AddPackageItemDataChangedDelegate(Action<PackageUnit> del)
	{
		_mPackageItemDataChangedDelegate += del;
	}
	#endregion

	/// <summary>
	/// Shows the slots of the slot type, as ItemDataManager holds them; the selection is cleared.
	/// </summary>
	public void UpdatePackageItem(ItemSlotType slotType)
	{
		_mSlotType = slotType;
		ClearSelectedIcon();
		_mIconDataList.Clear();

		if (null != ItemScrollList)
		{
			ItemScrollList.ClearList(true);
		}

		List<ItemSlotData> dataList = ItemDataManager.Instance.GetItemDataList(slotType);
		GameObject pageObj = null;
		int gridCount = BagDefines.MAX_GRID_COUNT_PER_PAGE;
		for (int i = 0; i < dataList.Count; i++)
		{
			if (i % gridCount == 0)
			{
				pageObj = Instantiate(ItemContainerObject) as GameObject;
				pageObj.name = "Page" + (i / gridCount);
				pageObj.transform.localPosition = Vector3.zero;
				if (null != ItemScrollList)
				{
					ItemScrollList.AddItem(pageObj);
				}
			}
			CreateIcon(pageObj, i % gridCount, dataList[i]);
		}

		if (null != ItemScrollList && ItemScrollList.Count > 0)
		{
			ItemScrollList.ScrollToItem(0, 0.0f);
		}

		if (null != _mPackageItemDataChangedDelegate)
		{
			_mPackageItemDataChangedDelegate(this);
		}
	}

	private void CreateIcon(GameObject page, int indexInPage, ItemSlotData data)
	{
		int columeCount = BagDefines.COLUME_COUNT_PER_PAGE;
		int row = indexInPage / columeCount;
		int colume = indexInPage % columeCount;

		GameObject gridObject = Instantiate(ItemTemplate) as GameObject;
		gridObject.name = data.LocationID.ToString();
		gridObject.transform.parent = page.transform;

		UICheckButton btn = gridObject.GetComponent<UICheckButton>();
		if (null == btn)
		{
			btn = gridObject.AddComponent<UICheckButton>();
		}
		float gridWidth = btn.width;
		float gridHeight = btn.height;
		float viewWidth = null != ItemScrollList ? ItemScrollList.viewableArea.x : gridWidth * columeCount;
		float viewHeight = null != ItemScrollList ? ItemScrollList.viewableArea.y : gridHeight;
		// Positions are measured from the centre of the viewable area: column 0 and row 0 sit
		// against its left and top edges.
		float startX = 0.5f * (viewWidth - gridWidth);
		float startY = 0.5f * (viewHeight - gridHeight);
		gridObject.transform.localPosition = new Vector3((gridWidth + GridHorizontalSpace) * colume - startX,
			-(gridHeight + GridVerticalSpace) * row + startY, 0.0f);

		IconData iconData = new IconData(data, btn);
		btn.Data = iconData;
		btn.Checked = false;
		btn.SetValueChangedDelegate(OnIconTap);
		if (null != iconData.itemIcon)
		{
			iconData.itemIcon.itemData = data;
			iconData.itemIcon.SetItemIcon(data);
			iconData.itemIcon.SetItemHighLight(false);
		}
		else
		{
			HelpUtil.SetItemIcon(btn.transform, data, true);
		}
		_mIconDataList.Add(iconData);
	}

	private void OnIconTap(IUIObject obj)
	{
		UICheckButton btn = obj as UICheckButton;
		IconData iconData = null != btn ? btn.Data as IconData : null;
		if (null == iconData)
		{
			return;
		}
		// The check button also reports being unchecked; only the tap that checks it selects.
		if (!btn.Checked && iconData != _mSelectedIcon)
		{
			return;
		}

		// 未开启的格子: offer to extend the bag up to it.
		if (!iconData.itemData.IsUnLock())
		{
			btn.Checked = false;
			Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
			{
				gui.SetDialogType(EDialogType.EXTEND_BAG, new object[] { (int)iconData.itemData.SlotType, iconData.itemData });
				gui.SetTextAnchor(ETextAnchor.MiddleLeft, true);
			}, EDialogStyle.DialogOkCancel, null);
			return;
		}

		if (null != _mSelectedIcon && _mSelectedIcon != iconData && null != _mSelectedIcon.checkButton)
		{
			_mSelectedIcon.checkButton.Checked = false;
		}
		_mSelectedIcon = iconData;
		btn.Checked = true;

		HideOpBtn(null == iconData.itemData.MItemData);

		if (null != _mItemIconTapDelegate)
		{
			_mItemIconTapDelegate(iconData);
		}
	}

	private void OnOperationBtn(IUIObject obj)
	{
		if (null == _mSelectedIcon)
		{
			return;
		}
		if (null != _mOpBtnDelegate)
		{
			_mOpBtnDelegate(_mSelectedIcon);
		}
	}

	/// <summary>
	/// 出售: asks to sell the selected item.
	/// </summary>
	private void OnSellBtn(IUIObject obj)
	{
		if (null == _mSelectedIcon || null == _mSelectedIcon.itemData.MItemData)
		{
			return;
		}
		ItemSlotData slotData = _mSelectedIcon.itemData;
		Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
		{
			gui.SetDialogType(EDialogType.SELL_ITEM, slotData);
		}, EDialogStyle.DialogOkCancel, null);
	}

	public IconData GetSelectedIcon()
	{
		return _mSelectedIcon;
	}

	/// <summary>
	/// Unselects the selected icon and hides the item buttons and tips.
	/// </summary>
	public void ClearSelectedIcon()
	{
		if (null != _mSelectedIcon && null != _mSelectedIcon.checkButton)
		{
			_mSelectedIcon.checkButton.Checked = false;
		}
		_mSelectedIcon = null;
		HideOpBtn(true);
		SetItemDescTips(null, false);
	}

	/// <summary>
	/// Hides the operation and sell buttons, or shows each of them that its Hide*OperationBtn flag
	/// does not keep hidden.
	/// </summary>
	public void HideOpBtn(bool hide)
	{
		if (null != OperationBtn)
		{
			OperationBtn.Hide(hide || HideLeftOperationBtn);
		}
		if (null != SellBtn)
		{
			SellBtn.Hide(hide || HideRightOperationBtn);
		}
	}

	/// <summary>
	/// Shows the item's name and description in the tips window, or hides the tips.
	/// </summary>
	public void SetItemDescTips(ItemSlotData data, bool show)
	{
		if (!show || null == data || null == data.MItemData)
		{
			GUIToolTips tips = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIToolTips>();
			if (null != tips)
			{
				tips.SetVisible(false);
			}
			return;
		}
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIToolTips>(delegate(GUIToolTips gui)
		{
			gui.IsAutoHide = false;
			gui.ShowTips(typeof(ItemTipsContent), Vector3.zero, Vector2.zero, data);
		});
	}

	/// <summary>
	/// Lights the icons the rule picks and unlights the others.
	/// </summary>
	public void SetPackageHighLight(HighLightRule rule)
	{
		SetPackageHighLight(rule, 0, ItemSlotType.NUM);
	}

	/// <summary>
	/// As SetPackageHighLight(rule), limited to the item logicID (0 for any) and the slot type
	/// (NUM for any); icons outside the limit are unlit.
	/// </summary>
	public void SetPackageHighLight(HighLightRule rule, int logicID, ItemSlotType slotType)
	{
		foreach (IconData iconData in _mIconDataList)
		{
			if (null == iconData.itemIcon)
			{
				continue;
			}
			ItemSlotData slot = iconData.itemData;
			bool light = false;
			switch (rule)
			{
			case HighLightRule.HIGHLIGHT_LOCK:
				light = !slot.IsUnLock();
				break;
			case HighLightRule.HIGHLIGHT_UNLOCK:
				light = slot.IsUnLock();
				break;
			case HighLightRule.HIGHLIGHT_NULL:
				light = slot.IsUnLock() && null == slot.MItemData;
				break;
			case HighLightRule.HIGHLIGHT_NOTNULL:
				light = null != slot.MItemData;
				break;
			}
			if (light && 0 != logicID)
			{
				light = null != slot.MItemData && slot.MItemData.BasicData.LogicID == logicID;
			}
			if (light && ItemSlotType.NUM != slotType)
			{
				light = slot.SlotType == slotType;
			}
			iconData.itemIcon.SetItemHighLight(light);
		}
	}

	/// <summary>
	/// Adds to resultList the icons of every package unit that show the item logicID in a slot of
	/// the type slotType ((int)ItemSlotType; 0 for any).
	/// </summary>
	public static void GetItemIconFromPackagesByType(int logicID, int slotType, List<IconData> resultList)
	{
		foreach (PackageUnit unit in s_packageUnits)
		{
			foreach (IconData iconData in unit._mIconDataList)
			{
				ItemSlotData slot = iconData.itemData;
				if (null == slot.MItemData || slot.MItemData.BasicData.LogicID != logicID)
				{
					continue;
				}
				if (0 != slotType && (int)slot.SlotType != slotType)
				{
					continue;
				}
				resultList.Add(iconData);
			}
		}
	}

	/// <summary>
	/// The first icon of any package unit that shows an item in a slot of the type, or null.
	/// </summary>
	public static IconData GetAnyItemIconFromPackagesByType(int slotType)
	{
		foreach (PackageUnit unit in s_packageUnits)
		{
			foreach (IconData iconData in unit._mIconDataList)
			{
				if (null != iconData.itemData.MItemData && (int)iconData.itemData.SlotType == slotType)
				{
					return iconData;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// The colour tag of the item's name, by its rarity.
	/// </summary>
	public static string GetItemDataNameColor(ItemData data)
	{
		if (null == data)
		{
			return GUIFontColor.White;
		}
		return GetItemDataNameColor(data.BasicData.RarityLevel);
	}

	/// <summary>
	/// The colour tag of a name of the rarity level (ItemRarityLevel as a number): white, green,
	/// blue, purple, orange, red.
	/// </summary>
	public static string GetItemDataNameColor(int rarityLevel)
	{
		switch (rarityLevel)
		{
		case ItemRarityLevel.GREEN:
			return GUIFontColor.PureGreen;
		case ItemRarityLevel.BLUE:
			return GUIFontColor.PureBlue;
		case ItemRarityLevel.PURPLE:
			return GUIFontColor.Purple;
		case ItemRarityLevel.ORANGE:
			return GUIFontColor.Orange;
		case ItemRarityLevel.RED:
			return GUIFontColor.PureRed;
		default:
			return GUIFontColor.White;
		}
	}

	/// <summary>
	/// The quality name of the rarity level, from the text table.
	/// </summary>
	public static string GetItemDataQuanlityName(int rarityLevel)
	{
		return Singleton<Globals>.Instance.MDataTableManager.GetWordText(QUALITY_NAME_WORD_ID + rarityLevel);
	}
}
