using UnityEngine;

/// <summary>
/// The port information window; its reply handler fills MCurrentPortData (fight array) before
/// opening it.
/// </summary>
public class GUIPortInfo : GUIWindowForm
{
	public override void InitializeGUI()
	{
		if (_mIsLoaded)
			return;
		_mIsLoaded = true;

		GUILevel = 10;
	}
}
