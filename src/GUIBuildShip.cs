/*
 * A window form that, on the first InitializeGUI call, puts itself under the GUI camera, sets its
 * position and GUI level, and wires the close button to OnClose; the other lifecycle methods only
 * forward to the base.
 */
using UnityEngine;

public class GUIBuildShip : GUIWindowForm
{
	public GUIBuildShip()
	{
	}

	protected new void Awake()
	{
		base.Awake();
	}

	protected override void Update()
	{
		base.Update();
	}

	public override void InitializeGUI()
	{
		// Repeated calls return here, so the close delegate is wired once.
		if (this._mIsLoaded)
		{
			return;
		}
		this._mIsLoaded = true;
		base.transform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
		base.transform.localPosition = new Vector3(0f, 0f, 10f);
		this.GUILevel = 10;
		UIButton component = base.transform.FindChild("FormRoot/UICloseBtn").GetComponent<UIButton>();
		component.SetValueChangedDelegate(new EZValueChangedDelegate(this.OnClose));
	}

	public void UpdateData()
	{
	}

	protected new void OnDestroy()
	{
		base.OnDestroy();
	}
}
