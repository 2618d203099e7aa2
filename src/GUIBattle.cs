using UnityEngine;

/// <summary>
/// The battle screen's controls; the first-battle tutorial hides the quick-fight button.
/// </summary>
public class GUIBattle : GUIWindow
{
	public UIButton QuickFightBtn;

	public override void InitializeGUI()
	{
		if (_mIsLoaded)
			return;
		_mIsLoaded = true;

		GUILevel = 5;
	}

	public void SetQuickFightCameraButtonVisible(bool visible)
	{
		QuickFightBtn.gameObject.SetActiveRecursively(visible);
	}
}
