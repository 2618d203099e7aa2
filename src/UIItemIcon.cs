using UnityEngine;

/// <summary>
/// 加在按钮上的物品图标：SetItemData 把物品格子数据放到按钮的 Data 上，并显示物品图标
/// </summary>
public class UIItemIcon : MonoBehaviour
{
	public void SetItemData(ItemSlotData data)
	{
		UIButton btn = GetComponent<UIButton>();
		if (null != btn)
			btn.Data = data;
		HelpUtil.SetItemIcon(transform, data, false);
	}
}
