/*
 * Loads a ship's 3D model under tankParent and turns the camera, lights and model on or off
 * together. When Show3DTank is turned on, it reloads the model if the ship-info window's current
 * ship differs from the last one loaded. LoadTank skips reloading when it is passed the same ship
 * object again.
 */
using UnityEngine;

/// <summary>
/// 3D坦克模型展示。
/// </summary>
public class ShipInfo3DTankControl : MonoBehaviour
{
	public Camera camera;

	public Transform tankParent;

	public GameObject lightParent;
	
	private GameObject tankObj;
	
	private bool isShow = false;

	private WarshipData warshipData = null;
	
	public void LoadTank(WarshipData warshipData)
	{
		float scale = Globals.Instance.MGUIManager.windowFormWRatio;
		// Inverts the window width ratio, so a ratio of 2 gives a scale of 0.5. This step runs
		// even when the same ship is passed again.
		scale = 1 / scale;
		transform.localScale = new Vector3(scale, scale, 1f);
		
		if(this.warshipData == warshipData)
			return;
		
		this.warshipData = warshipData;
		
		if(tankObj != null)
			DestroyImmediate(tankObj);
			
		Globals.Instance.MResourceManager.Load(warshipData.BasicData.ModelName,
		(UnityEngine.Object obj, string error) => 
		{
			if (null == obj)
			{
				return;
			}
			
			tankObj = Instantiate(
						obj,
						Vector3.zero,
						Quaternion.identity) as GameObject;
			tankObj.transform.parent = tankParent;
			tankObj.transform.localPosition = Vector3.zero;
			tankObj.transform.localScale = Vector3.one;
			tankObj.transform.localRotation = Quaternion.identity;
			
			// Disables the Animation on the model's "Tank" child so that its animation does not
			// play.
			Animation anim = tankObj.transform.FindChild("Tank").GetComponent(typeof(Animation)) as Animation;
			if(anim != null)
			{
				anim.enabled = false;
			}
		});	
	}
	
	public bool Show3DTank
	{
		set
		{
			camera.enabled = value;
			lightParent.SetActiveRecursively(value);
			tankParent.gameObject.SetActiveRecursively(value);
			isShow = value;
			
			if(isShow)
			{
				GUIShipInfo shipInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIShipInfo>();
				if(shipInfo != null && shipInfo.CurrShipData != warshipData)
				{
					LoadTank(shipInfo.CurrShipData);
				}
			}
		}
		get
		{
			return isShow;
		}
	}
}
