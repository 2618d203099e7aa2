using UnityEngine;

/// <summary>
/// 主界面底部单选按钮弹出的按钮组：挂在按钮组（group）上，SetVisible 显示或收起组里的按钮。
/// 点了组里的任一按钮后，按钮组收起，弹出它的单选按钮回到未选中状态。
/// </summary>
public class PopBtnControl : MonoBehaviour
{
	private GUIMainTank.DownBtnData _mOwner;
	private UIButton[] _mButtons;

	/// <summary>
	/// Shows or hides the group's buttons for the radio button owner that pops it.
	/// </summary>
	public void SetVisible(GUIMainTank.DownBtnData owner, bool visible)
	{
		_mOwner = owner;

		if (null == _mButtons)
		{
			_mButtons = GetComponentsInChildren<UIButton>(true);
			foreach (UIButton btn in _mButtons)
				btn.AddValueChangedDelegate(OnGroupButtonTap);
		}

		for (int i = 0; i < transform.childCount; ++i)
			transform.GetChild(i).gameObject.SetActiveRecursively(visible);
	}

	private void OnGroupButtonTap(IUIObject obj)
	{
		if (null != _mOwner && _mOwner.active)
		{
			_mOwner.active = false;
			_mOwner.SetBtnValue();
		}
	}
}
