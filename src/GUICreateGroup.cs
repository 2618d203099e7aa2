/*
 * Collects a faction name and, on OK, checks it in order against forbidden words, the player's
 * level and the player's money before asking the server to create the faction. The first check
 * that fails picks which warning dialog appears. The window closes after OK whichever branch ran,
 * and Cancel just closes it.
 */
using UnityEngine;

public class GUICreateGroup : GUIWindow
{
	public UITextField _mTxtGroupName;
	public UIButton _mBtnOk;
	public UIButton _mBtnCancel;

	private ISubscriber  _mPlayerDatePublisher;
	public GUICreateGroup ()
	{
	}
	
	public override void InitializeGUI ()
	{
		if (_mIsLoaded) return;
		_mIsLoaded = true;
		
		GUILevel = 1;
		
		_mBtnOk.SetValueChangedDelegate (ButtonDelegate);
		_mBtnCancel.SetValueChangedDelegate (ButtonDelegate);
	}

	public void ButtonDelegate(IUIObject _btn)
	{
		if(_btn == _mBtnOk)
		{
            string word = WordConfig.HasForbiddenWords (_mTxtGroupName.Text);
			if(word == null)
			{
				// Level 30 and 1,000,000 money are both inclusive minimums. Level is checked
				// first, so a level 29 player sees LEVEL_NOT_ENOUGH even with enough money.
				if(Globals.Instance.MGameDataManager.MActorData.BasicData.Level>=30)
				{
					if(Globals.Instance.MGameDataManager.MActorData.WealthData.Money>=1000000)
					{
						RequestCreateGroup(_mTxtGroupName.Text);
					}
					else
					{
						Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog dlg) {
							dlg.SetDialogType(EDialogType.MONEY_NOT_ENOUGH);
							dlg.SetTextAnchor(ETextAnchor.MiddleLeft,false);
						},EDialogStyle.DialogOkCancel);
					}
				}
				else
				{
					Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog dlg) {
						dlg.SetDialogType(EDialogType.LEVEL_NOT_ENOUGH);
						dlg.SetTextAnchor(ETextAnchor.MiddleLeft,false);
					},EDialogStyle.DialogOkCancel);
				}
			}
			else
			{
				Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog dlg) {
					dlg.SetDialogType(EDialogType.FORBIDDEN_GROUP_NAME);
					dlg.SetTextAnchor(ETextAnchor.MiddleLeft,false);
				},EDialogStyle.DialogOkCancel);
			}
			Close();
		}
		else if(_btn == _mBtnCancel)
		{
			Close();
		}
		Globals.Instance.MSoundManager.PlaySoundEffect ("Sounds/UISounds/Button");
	}

	void RequestCreateGroup(string factionName)
	{
		// No money is deducted here; the request carries only the name.
		NetSender.Instance.RequestFactionCreate (factionName);
	}
}
