using UnityEngine;
using GameData.BattleGameData;

/// <summary>
/// The battle screen: while the battle plays, the quick-fight button passes over the steps not yet
/// played (the first-battle tutorial hides it); when the battle has ended it shows who won
/// (the arena's words "won"/"lost") and the leave button, which returns to where the battle was
/// started from.
/// </summary>
public class GUIBattle : GUIWindow
{
	public UIButton QuickFightBtn;
	public SpriteText ResultText;
	public UIButton LeaveBtn;

	public override void InitializeGUI()
	{
		if (_mIsLoaded)
			return;
		_mIsLoaded = true;

		GUILevel = 5;
		QuickFightBtn.SetValueChangedDelegate(new EZValueChangedDelegate(OnClickQuickFightBtn));
		LeaveBtn.SetValueChangedDelegate(new EZValueChangedDelegate(OnClickLeaveBtn));
		ResultText.Text = string.Empty;
		LeaveBtn.gameObject.SetActiveRecursively(false);
	}

	public void SetQuickFightCameraButtonVisible(bool visible)
	{
		QuickFightBtn.gameObject.SetActiveRecursively(visible);
	}

	/// <summary>
	/// The battle has ended: its result and the way out.
	/// </summary>
	public void ShowResult(BattleResult result)
	{
		bool won = result != null && result.BattleWinResult == BattleResult.EWinResult.OBSERVER_WIN;
		ResultText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(won ? 21900006 : 21900007);
		QuickFightBtn.gameObject.SetActiveRecursively(false);
		LeaveBtn.gameObject.SetActiveRecursively(true);
	}

	private void OnClickQuickFightBtn(IUIObject obj)
	{
		Singleton<GameStatusManager>.Instance.MBattleStatus.SkipToEnd();
	}

	private void OnClickLeaveBtn(IUIObject obj)
	{
		Singleton<GameStatusManager>.Instance.MBattleStatus.LeaveBattle();
	}
}
