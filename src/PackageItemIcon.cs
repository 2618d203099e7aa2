using UnityEngine;

/// <summary>
/// 背包格子里的物品图标：挂在带 UICheckButton 的格子上，显示物品图标、名字、数量和高亮框
/// </summary>
public class PackageItemIcon : MonoBehaviour
{
	// 物品图标（按物品的 Icon 播放对应的动画帧）
	public PackedSprite Icon;
	// 物品名字
	public SpriteText Name;
	// 物品数量
	public SpriteText Count;
	// 高亮框（动画序号即高亮样式）
	public PackedSprite HighLight;

	// 格子里的物品（SetItemIcon 时更新）
	public ItemSlotData itemData;

	private UICheckButton _mOwnBtn;
	private bool _mHighLightState = false;

	void Awake ()
	{
		if (null != HighLight)
			HighLight.Hide(true);
	}

	/// <summary>
	/// 格子本身的按钮
	/// </summary>
	public UICheckButton OwnBtn
	{
		get
		{
			if (null == _mOwnBtn)
				_mOwnBtn = GetComponent<UICheckButton>();
			return _mOwnBtn;
		}
	}

	public bool HighLightState
	{
		get { return _mHighLightState; }
	}

	/// <summary>
	/// 名字的文字
	/// </summary>
	public string Text
	{
		get { return null != Name ? Name.Text : string.Empty; }
		set
		{
			if (null != Name)
				Name.Text = value;
		}
	}

	public void SetItemIcon(ItemSlotData data)
	{
		SetItemIcon(data, false);
	}

	/// <summary>
	/// Shows the slot's item: its icon, and its count when showCount is set. An empty slot hides
	/// the icon and clears the texts.
	/// </summary>
	public void SetItemIcon(ItemSlotData data, bool showCount)
	{
		itemData = data;

		bool hasItem = null != data && null != data.MItemData && null != data.MItemData.BasicData;
		if (null != Icon)
		{
			Icon.Hide(!hasItem);
			if (hasItem && null != Icon.GetAnim(data.MItemData.BasicData.Icon))
				Icon.PlayAnim(data.MItemData.BasicData.Icon);
		}
		if (null != Name)
			Name.Text = hasItem ? PackageUnit.GetItemDataNameColor(data.MItemData) + data.MItemData.BasicData.Name : string.Empty;
		if (null != Count)
			Count.Text = hasItem && showCount ? data.MItemData.BasicData.Count.ToString() : string.Empty;
	}

	public void SetItemHighLight(bool highLight)
	{
		SetItemHighLight(highLight, 0);
	}

	/// <summary>
	/// Lights the frame with style highLightType (the frame's animation index), or turns it off.
	/// </summary>
	public void SetItemHighLight(bool highLight, int highLightType)
	{
		_mHighLightState = highLight;
		if (null == HighLight)
			return;
		HighLight.Hide(!highLight);
		if (highLight && highLightType < HighLight.animations.Length)
			HighLight.PlayAnim(highLightType);
	}

	public void Hide(bool hide)
	{
		if (null != Icon)
			Icon.Hide(hide || null == itemData || null == itemData.MItemData);
		if (null != Name)
			Name.Hide(hide);
		if (null != Count)
			Count.Hide(hide);
		if (null != HighLight)
			HighLight.Hide(hide || !_mHighLightState);
		if (null != OwnBtn)
			OwnBtn.Hide(hide);
	}
}
