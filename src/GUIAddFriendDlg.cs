/*
 * Dialog that sends a friend request for a typed name. InitializeGUI does its setup only once,
 * routing both buttons to ButtonUpDelegate and loading the prompt and button labels from the word
 * table. SetVisible shows or hides the window by moving it instead of deactivating it.
 */
using UnityEngine;

public class GUIAddFriendDlg : GUIWindow
{
	public SpriteText m_information;

	public UIButton m_confirmBtn;

	public UIButton m_cancelBtn;

	public UITextField m_addFriendName;

	public override void InitializeGUI()
	{
		if (!_mIsLoaded)
		{
			_mIsLoaded = true;
			m_confirmBtn.SetValueChangedDelegate(ButtonUpDelegate);
			m_cancelBtn.SetValueChangedDelegate(ButtonUpDelegate);
			DataTableManager mDataTableManager = Singleton<Globals>.Instance.MDataTableManager;
			m_information.Text = mDataTableManager.GetWordText(23500012);
			m_confirmBtn.Text = mDataTableManager.GetWordText(23500008);
			m_cancelBtn.Text = mDataTableManager.GetWordText(23500009);
			GUILevel = 1;
		}
	}

	public override void SetVisible(bool visible)
	{
		if (visible)
		{
			base.transform.localPosition = new Vector3(0f, 0f, -15f);
		}
		else
		{
			// Hiding parks the window 10000 units above the view.
			base.transform.localPosition = new Vector3(0f, 10000f, 0f);
		}
	}

	private void ButtonUpDelegate(IUIObject _btn)
	{
		if (_btn == m_confirmBtn)
		{
			// Entering the player's own name shows a 3-second tip and returns, so the dialog stays
			// open and the text is kept.
			if (m_addFriendName.Text == Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Name)
			{
				Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(23300010, 3f);
				return;
			}
			NetSender.Instance.RequestAddFriend(m_addFriendName.Text);
			m_addFriendName.Text = string.Empty;
			SetVisible(visible: false);
		}
		else
		{
			SetVisible(visible: false);
		}
	}
}
