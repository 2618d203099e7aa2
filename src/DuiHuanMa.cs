using UnityEngine;

/// <summary>
/// 兑换码: the code-entry panel inside the activity window. The window shows it by moving it to
/// the centre; the OK button sends the typed code to be redeemed and the close button (or a
/// successful redeem, through Hide) puts it back where it started.
/// </summary>
public class DuiHuanMa : MonoBehaviour
{
	public UITextField CodeInput;
	public UIButton OkBtn;
	public UIButton CloseBtn;

	private static DuiHuanMa s_instance;
	private Vector3 _mHiddenPosition;

	protected void Awake()
	{
		s_instance = this;
		_mHiddenPosition = transform.localPosition;
		if (null != OkBtn)
		{
			OkBtn.SetValueChangedDelegate(OnOk);
		}
		if (null != CloseBtn)
		{
			CloseBtn.SetValueChangedDelegate(OnClose);
		}
	}

	protected void OnDestroy()
	{
		if (s_instance == this)
		{
			s_instance = null;
		}
	}

	/// <summary>
	/// Puts the open panel back out of sight.
	/// </summary>
	public static void Hide()
	{
		if (null != s_instance)
		{
			s_instance.transform.localPosition = s_instance._mHiddenPosition;
		}
	}

	private void OnOk(IUIObject obj)
	{
		if (null == CodeInput)
		{
			return;
		}
		string code = CodeInput.Text.Trim();
		if (code.Length == 0)
		{
			return;
		}
		NetSender.Instance.C2GS_Code_Exchange_Req(code);
	}

	private void OnClose(IUIObject obj)
	{
		Hide();
	}
}
