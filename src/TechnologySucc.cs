/*
 * Shows a technology upgrade result panel. Start hides the stamp and the close button, places the
 * background 1000 units higher, and calls Popup. Popup slides the background to the centre over
 * one second, then plays a stamp animation whose completion shows the close button. Tapping the
 * close button destroys the panel.
 */
using UnityEngine;

public class TechnologySucc : MonoBehaviour {
	
	//页面背景
	public Transform PageBg;
	//提升的科技名
	public SpriteText TechName;
	//科技等级
	public SpriteText TechLevel;
	//升级图章
	public PackedSprite StampPic;
	//升级掉落图章
	public StampAni StampAniPrefab;
	//关闭按钮
	public UIButton CloseBtn;
	
	
	void Start () {
		StampPic.Hide(true);
		// Starts above its resting place so the slide has room to travel, with x forced to 0.
		PageBg.localPosition = new Vector3(0.0f,PageBg.localPosition.y + 1000.0f,PageBg.localPosition.z);
		CloseBtn.Hide(true);
		CloseBtn.SetInputDelegate(delegate(ref POINTER_INFO ptr){
			if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP){
				Destroy(this.gameObject);
			}
		});
		
		// 运行状态下挂到界面相机下
		if (Application.isPlaying && Singleton<Globals>.Instance.MGUIManager != null) {
			// While playing, the panel is scaled by the GUI manager's width and height ratios and
			// placed 40 units in front of the GUI camera.
			this.transform.localScale = new Vector3(
				Singleton<Globals>.Instance.MGUIManager.widthRatio, 
				Singleton<Globals>.Instance.MGUIManager.heightRatio, 1);
			this.transform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
			this.transform.localPosition = new Vector3(0, 0, 40);
		}
		
		Popup();
	}
	
	/// <summary>
	/// 弹出界面
	/// </summary>
	public void Popup(){
		
		//弹出页面 完成后弹出图章 并且开启关闭按钮
		iTween.MoveTo(PageBg.gameObject, iTween.Hash(
			"position", new Vector3(0.0f , 0.0f , PageBg.localPosition.z) , 
			"time", 1 ,
			"easetype",iTween.EaseType.easeInOutSine ,
			"islocal" , true), null, new iTween.EventDelegate(()=>{
				
			StampAni stamp = (StampAni)Instantiate(StampAniPrefab);
			stamp.Stamp(StampPic,0.5f,new iTween.EventDelegate(()=>{
					
				CloseBtn.Hide(false);
				
			}));
				
		}));
	}
	
	
	
}
