using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows what a fight, task or pack dropped. The reply handlers append entries to the static
/// dropItemList and then open the window, which lists them; ClearAll empties list and window.
/// </summary>
public class GUISingleDrop : GUIWindow
{
	public enum ItemType
	{
		ITEM_TEXT,
		ITEM_ICON,
	}

	public enum TextItemName
	{
		NOTHING,
		EXP,
		MONEY,
		INGOT,
		OIL,
		FEAT,
		CONTRIBUTION,
		TECHNOLOGY,
		REPAIR,
		MINES,
	}

	public class DropItem
	{
		public ItemType type;
		/// The text (ITEM_TEXT) or the item logic id (ITEM_ICON).
		public object obj;
		public int num;
	}

	public static List<DropItem> dropItemList = new List<DropItem>();

	// The word ids other windows show for the same resources.
	private static readonly Dictionary<TextItemName, int> _mPrNameWordIds = new Dictionary<TextItemName, int>
	{
		{ TextItemName.EXP, 24500057 },
		{ TextItemName.MONEY, 10810258 },
		{ TextItemName.INGOT, 10810264 },
		{ TextItemName.FEAT, 10810260 },
		{ TextItemName.CONTRIBUTION, 24500045 },
		{ TextItemName.TECHNOLOGY, 21700012 },
	};

	public UIScrollList DropList;
	public SpriteText DropTextPreb;

	public static string GetPrName(TextItemName name)
	{
		int wordId;
		if (_mPrNameWordIds.TryGetValue(name, out wordId))
		{
			return Singleton<Globals>.Instance.MDataTableManager.GetWordText(wordId);
		}
		Debug.LogWarning("[GUISingleDrop]: no text id for " + name);
		return string.Empty;
	}

	public override void InitializeGUI()
	{
		if (_mIsLoaded)
			return;
		_mIsLoaded = true;

		GUILevel = 20;
	}

	public void UpdateData()
	{
		InitializeGUI();
		DropList.ClearList(true);
		ItemConfig itemConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<ItemConfig>();
		foreach (DropItem item in dropItemList)
		{
			SpriteText text = (SpriteText)Instantiate(DropTextPreb);
			if (item.type == ItemType.ITEM_ICON)
			{
				ItemConfig.ItemElement element = itemConfig.GetItemElementById((int)item.obj);
				string name = null == element ? item.obj.ToString() : Singleton<Globals>.Instance.MDataTableManager.GetWordText(element.NameID);
				text.Text = name + "x" + item.num;
			}
			else
			{
				text.Text = (string)item.obj;
			}
			// A list takes list items: each line sits in its own item container.
			GameObject container = new GameObject("DropItem" + DropList.Count);
			UIListItemContainer listItem = container.AddComponent<UIListItemContainer>();
			text.transform.parent = container.transform;
			DropList.AddItem(listItem);
		}
		// The entries are shown once; later drops start a new list.
		dropItemList.Clear();
		SetVisible(true);
	}

	public void ClearAll()
	{
		dropItemList.Clear();
		if (null != DropList)
		{
			DropList.ClearList(true);
		}
		Close();
	}
}
