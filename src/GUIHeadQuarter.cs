using UnityEngine;

/// <summary>
/// The headquarters: the generals that can be recruited. Recruit, recall and leave replies
/// redraw it and play the recruit animation on the general concerned.
/// </summary>
public class GUIHeadQuarter : GUIWindowForm
{
	public GameObject RecruitAni;

	public override void InitializeGUI()
	{
		if (_mIsLoaded)
			return;
		_mIsLoaded = true;

		GUILevel = 10;
	}

	public void UpdateData()
	{
		InitializeGUI();
	}

	public void UpdataPlayAni(HQGeneralData data)
	{
		if (null == data)
			return;
		RecruitAni.SetActiveRecursively(true);
	}
}
