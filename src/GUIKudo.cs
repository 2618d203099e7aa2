/*
 * Hosts the DengLuManager panel as a GUI window parented to the GUI camera, and keeps the window's
 * close button hidden.
 */
using UnityEngine;


public class GUIKudo : GUIWindowForm
{
    public DengLuManager mDengLuManager;

    public GUIKudo()
	{
    }
	
	
	
	
	protected override void Awake()
	{
		base.Awake();
	}
	


	
	
	public override void InitializeGUI()
	{
		// This guard makes the setup below run once per instance.
		if (_mIsLoaded == true)
		{
			return;
		}
		
		_mIsLoaded = true;

        gameObject.transform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
        gameObject.transform.localPosition = new Vector3(0, 0, 0);
		
		GUILevel = 20;
		_mCloseBtn.gameObject.SetActiveRecursively(false);
	}
	
	
	public void UpdateData()
	{
        if (mDengLuManager != null)
        {
            mDengLuManager.UpdataView();
        }
        // The close button is hidden again after every refresh, as well as in InitializeGUI.
        _mCloseBtn.gameObject.SetActiveRecursively(false);
	}
}
