/*
 * Drives the exploration window, where a ship sprite moves toward one of three mark buttons and
 * each move sends a network request; the response methods (SkipRes, AutoRes, ManualRes,
 * RefreshRes) then advance the path and the fall data. ShipPathUtil turns grid points into local
 * positions. GenerateNext3Point steps the current point forward, and once the row reaches
 * maxRowID, FadeSea dims the ocean and ship and restarts the path at (0,0). ControlBtn turns
 * button colliders off while a move or request is in progress and back on when a response handler
 * finishes. Battles and Close park the window off-screen at x=100000 until EndBattleAnimation or
 * Resume brings it back.
 */
using System.Collections.Generic;
using UnityEngine;
using sg;

public class GUIExploration : GUIWindowForm {
	public Camera tempCamera;
	private Transform _mExplorationUI;
	
	public UIButton btnTiaoguo;
	public UIButton btnRefresh;
	
	public SpriteText textLength;
	
	public Transform transZuixinfaxian;
	public Transform transLeijifaxian;
	
	public PackedSprite Line;
	public UIButton btnMarkBlueL;
	public UIButton btnMarkBlueM;
	public UIButton btnMarkBlueR;
	public UIButton btnMarkRedL;
	public UIButton btnMarkRedM;
	public UIButton btnMarkRedR;
	public UIButton btnJinyindao;
	
	public PackedSprite ocean;
	public PackedSprite ship;
	
	/// <summary>
	/// Holds the ship's current grid point; InitView and oncompleteCallback reset it to (0,0), and
	/// GenerateNext3Point advances it.
	/// </summary>
	private ShipPathUtil pathUtil=new ShipPathUtil();
	
	[HideInInspector]
	public ShipPathUtil.EDirection currDirection;
	[HideInInspector]
	public int currExplorationID;
	[HideInInspector]
	public int farestExplorationID;
	[HideInInspector]
	public int refreshCount;
	[HideInInspector]
	public bool hasBattleAnimation=false;
	[HideInInspector]
	public bool hasBattleFall=false;
	
	/// <summary>
	/// Callback handed to FadeSea, kept until oncompleteCallback runs it after the fade; a second
	/// FadeSea before then replaces it.
	/// </summary>
	private iTween.EventDelegate eventDel;
	
	private Explore_Manual_Res manualRes;
	private List<Explore_Fall> tempListFall;
	
	public SpriteText textInfo;
	
	/// <summary>
	/// Stored in btnRefresh.Data; the refresh button's click handler branches on this value.
	/// </summary>
	private enum BtnType
	{
		Refresh  = 0,
		Tiaoguo  = 1,
		AutoExploration = 2,
		StopAuto = 3,
	}
	
	protected override void Awake()
	{
		base.Awake();

		// In the editor or without a GUI manager, Awake stops here and tempCamera is kept.
		if(false == Application.isPlaying || null == Singleton<Globals>.Instance.MGUIManager)
		{
			return;
		}
		
		if(tempCamera != null)
		{
			DestroyImmediate(tempCamera.gameObject);
		}
	}
	
	public override void InitializeGUI()
	{
		// Guard so the window is parented and positioned only once, however often this is called.
		if(_mIsLoaded)
		{
			return;
		}
		_mIsLoaded = true;
		
		_mExplorationUI = gameObject.transform;
		_mExplorationUI.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
		_mExplorationUI.localPosition = new Vector3(0,0,800);
		
		GUILevel = 16;
	}
	
	public void UpdateFirstData(Explore_Fall fall)
	{
		InitView(fall);
	}
	
	public void InitView(Explore_Fall fall)
	{		
		// Example: current 3 and farthest 10 gives auto exploration; at the farthest with
		// refreshCount 0 the button is an enabled Refresh; with refreshCount 1 it shows the
		// Refresh label but is disabled; above 1 it is left unchanged.
		if(currExplorationID<farestExplorationID)	
		{
			btnRefresh.Data = BtnType.AutoExploration;
			btnRefresh.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000039);
		}
		else if(refreshCount<1)
		{	
			btnRefresh.Data = BtnType.Refresh;
			btnRefresh.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000040);
			btnRefresh.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
		else if(refreshCount==1)
		{
			btnRefresh.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000040);
			btnRefresh.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
		
		// Identify stops skipping once the exploration id reaches 100.
		btnTiaoguo.SetValueChangedDelegate((IUIObject obj)=>{
			if(false==Identify()){return;}
			Debug.Log("tiaoguo...");
			NetSender.Instance.Explore_Skip_Cost_Req();
		});
		
		btnRefresh.SetValueChangedDelegate((IUIObject obj)=>{
			Debug.Log("refresh...");
			
			if((BtnType)btnRefresh.Data==BtnType.AutoExploration)
			{
				// Requests a batch of at most five steps: current 7 and farthest 10 asks for 8
				// through 10.
				int to = currExplorationID+5;
				if(to>farestExplorationID)
				{
					to = farestExplorationID;
				}
				
				NetSender.Instance.Explore_Auto_Req(currExplorationID+1,to);
				Debug.Log("AutoExploration : from "+(currExplorationID+1)+" to "+to);
				// Buttons stay locked until AutoRes starts the moves.
				ControlBtn(false);
			}else if((BtnType)btnRefresh.Data==BtnType.Refresh){
				NetSender.Instance.Explore_Refresh_Req();
				// Close only moves the window off-screen; it is not destroyed.
				Close();
			}
		});
		
		if(btnJinyindao!=null)
		{
			btnJinyindao.SetValueChangedDelegate((IUIObject obj)=>{
				NetSender.Instance.C2GS_TreasureIsland_Initial_Req();
			});
		}
		
		UpdateFallData(fall);
		
		// Starts the path at the grid origin before the marks are placed.
		pathUtil.currLogicPoint = new ShipPathUtil.LogicPoint(0,0);
		UpdateShipPath(pathUtil);
	}
	
	public void SkipRes(Explore_Fall fall)
	{
		// After a skip, advances one step in the last direction, then shows the fall.
		ControlBtn(true);
		
		GenerateNext3Point(currDirection,()=>{
			UpdateFallData(fall);
		});
	}
	
	public void AutoRes(Explore_Auto_Res res)
	{	
		// Each step of MoveShipAuto uses the first entry and then removes it.
		tempListFall = res.exploreFall;
		if(tempListFall!=null && tempListFall.Count>0)
		{
			MoveShipAuto();
			ControlBtn(false);
		}else{
			Debug.LogError("res.exploreFall has error");
		}
	}
	
	/// <summary>
	/// Picks a random direction, returns the matching mark from the active red or blue set, and
	/// records the direction so the next GenerateNext3Point follows it.
	/// </summary>
	public GameObject MoveShipAutoTarget()
	{
		GameObject target=null;
		
		UIButton moveTargetL = null;
		UIButton moveTargetM = null;
		UIButton moveTargetR = null;
		ControlBtnMark(out moveTargetL, out moveTargetM, out moveTargetR);
		
		ShipPathUtil.EDirection direction = pathUtil.RandomNextDirection();
		switch(direction){
		case ShipPathUtil.EDirection.Left:
			target = moveTargetL.gameObject;
			break;
		case ShipPathUtil.EDirection.Middle:
			target = moveTargetM.gameObject;
			break;
		case ShipPathUtil.EDirection.Right:
			target = moveTargetR.gameObject;
			break;
		}
		
		currDirection = direction;
		
		return target;
	}
	
	/// <summary>
	/// Each call animates one move, then uses one fall and increments currExplorationID; it calls
	/// itself until the batch list is empty, then either finishes at the farthest id or requests
	/// the next batch, whose AutoRes starts the loop again.
	/// </summary>
	private void MoveShipAuto()
	{		
		ControlBtn(false);
		
		textInfo.gameObject.SetActiveRecursively(true);
		
		GameObject target = MoveShipAutoTarget();
		
		Line.gameObject.SetActiveRecursively(false);
		MoveShip(target,()=>{
			Explore_Fall curr = null;
			curr = tempListFall[0];
			currExplorationID++;
			UpdateFallData(curr);
			tempListFall.Remove(curr);
			
			if(tempListFall.Count>0)
			{			
				GenerateNext3Point(currDirection,()=>{
					MoveShipAuto();
				});
			}else{
				Line.gameObject.SetActiveRecursively(false);
				ControlBtn(true);
				// If this step reaches the last row, the sea fades and the path resets before the
				// callback runs.
				GenerateNext3Point(currDirection,()=>{
					if(currExplorationID==farestExplorationID)
					{
						ControlBtn(true);
						textInfo.gameObject.SetActiveRecursively(false);
						
						// Both branches switch the button to Refresh; once a refresh has been
						// used, it is also disabled.
						if(refreshCount<1)
						{	
							btnRefresh.Data = BtnType.Refresh;
							btnRefresh.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000040);
						}
						else
						{
							btnRefresh.Data = BtnType.Refresh;
							btnRefresh.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000040);
							btnRefresh.SetControlState(UIButton.CONTROL_STATE.DISABLED);
						}
					}else{
						// Same five-step batch limit as the refresh button handler.
						int to = currExplorationID+5;						
						if(to>farestExplorationID)
						{
							to = farestExplorationID;
						}
						
						if(currExplorationID+1>95)
						{
							Debug.Log("ll");
						}
						
						NetSender.Instance.Explore_Auto_Req(currExplorationID+1,to);						
						ControlBtn(false);
					}
				});
			}			
		},true);
	}
	
	public void UpdateFallData(Explore_Fall fall)
	{
	}
	
	/// <summary>
	/// Fades the sea, which also resets the path to the origin, then switches the button back to
	/// auto exploration.
	/// </summary>
	public void RefreshRes(Explore_Fall fall)
	{	
		FadeSea(()=>{
			btnRefresh.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000039);
			btnRefresh.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			
			btnRefresh.Data = BtnType.AutoExploration;
			
			UpdateFallData(fall);
		});		
	}
	
	private void ManualReq()
	{
		NetSender.Instance.Explore_Manual_Req();
	}
	
	/// <summary>
	/// Runs only when both flags are set, then clears them, so one battle fall plays once. It moves
	/// the window out of view, turns the main camera on and switches the game to battle state.
	/// </summary>
	public void StartBattleAnimation()
	{
		if(false==hasBattleFall||false==hasBattleAnimation){return;}
		hasBattleFall=false;
		hasBattleAnimation=false;
		isOutOfCamera = true;
		
		Singleton<Globals>.Instance.MGUIManager.EnableDisableMainCamera(true,true);//outof
		Vector3 pos = _mExplorationUI.transform.localPosition;
		_mExplorationUI.transform.localPosition = new Vector3(100000,pos.y,pos.z);		
		
		Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_BATTLE);
	}
	
	/// <summary>
	/// Reverses StartBattleAnimation, then applies the manualRes saved by ManualRes.
	/// </summary>
	public void EndBattleAnimation()
	{
		isOutOfCamera = false;
		Vector3 pos = _mExplorationUI.transform.localPosition;
		_mExplorationUI.transform.localPosition = new Vector3(0,pos.y,pos.z);
		Singleton<Globals>.Instance.MGUIManager.EnableDisableMainCamera(false,false);//into
		
		RefreshDataAfterBattle();
	}
	
	private void RefreshDataAfterBattle()
	{
		// A win advances the path; a loss redraws the marks at the same point, which also puts the
		// ship back there.
		if(manualRes.isBattleWin)
		{
			GenerateNext3Point(currDirection,()=>{
				UpdateFallData(manualRes.exploreFall);
			});
		}else{
			string tips = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000038);
			Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(tips,3f);
			
			UpdateShipPath(pathUtil);
		}
		
		ControlBtn(true);
	}
	/// <summary>
	/// Server ids replace the local ones before anything else reads them.
	/// </summary>
	public void ManualRes(Explore_Manual_Res res)
	{
		Line.gameObject.SetActiveRecursively(false);
		
		currExplorationID = res.currentExploreId;
		farestExplorationID = res.farthestExploreId;
	
		if(res.isBattle)
		{
			string tips = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000037);
			Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(tips,1f);
			
			hasBattleFall = true;
			manualRes = res;
			StartBattleAnimation();
		}
		else
		{
			string tips = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000037);
			Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(tips,1f);
			
			ControlBtn(true);
			// Without a battle, isBattleWin alone decides between advancing the path and returning
			// the ship to its current point.
			if(res.isBattleWin)
			{
				UpdateFallData(res.exploreFall);
				
				GenerateNext3Point(currDirection);
			}else{
				// The ship has already moved visually, so this puts it back on the unchanged grid
				// point.
				UpdateShipPath(pathUtil);
			}
		}
	}
	
	/// <summary>
	/// Blocks any move once the exploration id is 100 or more, and shows a tip instead.
	/// </summary>
	private bool Identify()
	{
		if(currExplorationID>=100)
		{
			string tips = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000035);
			Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(tips,3f);
			return false;
		}
		return true;
	}
	
	private void ControlBtnMark(out UIButton btnMarkL, out UIButton btnMarkM, out UIButton btnMarkR)
	{
		// Every fourth step uses the red marks: current 3 gives (3+1)%4==0, so red; current 4
		// gives blue. The other set is hidden.
		if((currExplorationID+1)%4==0)
		{
			btnMarkL = btnMarkRedL;
			btnMarkM = btnMarkRedM;
			btnMarkR = btnMarkRedR;
			
			btnMarkBlueL.gameObject.SetActiveRecursively(false);
			btnMarkBlueM.gameObject.SetActiveRecursively(false);
			btnMarkBlueR.gameObject.SetActiveRecursively(false);
			
			btnMarkL.gameObject.SetActiveRecursively(true);
			btnMarkM.gameObject.SetActiveRecursively(true);
			btnMarkR.gameObject.SetActiveRecursively(true);
		}else{
			btnMarkL = btnMarkBlueL;
			btnMarkM = btnMarkBlueM;
			btnMarkR = btnMarkBlueR;
			
			btnMarkRedL.gameObject.SetActiveRecursively(false);
			btnMarkRedM.gameObject.SetActiveRecursively(false);
			btnMarkRedR.gameObject.SetActiveRecursively(false);
			
			btnMarkL.gameObject.SetActiveRecursively(true);
			btnMarkM.gameObject.SetActiveRecursively(true);
			btnMarkR.gameObject.SetActiveRecursively(true);
		}
	}
	
	private void UpdateShipPath(ShipPathUtil pathUtil)
	{
		// Places the ship on the current grid point.
		ship.transform.localPosition = pathUtil.PointLogin2Phy(pathUtil.currLogicPoint);
		
		UIButton moveTargetL = null;
		UIButton moveTargetM = null;
		UIButton moveTargetR = null;
		ControlBtnMark(out moveTargetL, out moveTargetM, out moveTargetR);
		
		// Each mark sits on the neighbouring grid point. A click checks Identify, locks the
		// buttons and animates the ship, then records the direction and sends the manual request
		// that ManualRes answers.
		moveTargetL.transform.localPosition = pathUtil.ToNextPhyPoint(ShipPathUtil.EDirection.Left);
		moveTargetL.SetValueChangedDelegate((IUIObject obj)=>{
			if(false==Identify()){return;}

			Line.gameObject.SetActiveRecursively(false);
			ControlBtn(false);
			MoveShip(moveTargetL.gameObject,()=>{
				currDirection = ShipPathUtil.EDirection.Left;
				ManualReq();
			});
		});
		
		moveTargetM.transform.localPosition = pathUtil.ToNextPhyPoint(ShipPathUtil.EDirection.Middle);
		moveTargetM.SetValueChangedDelegate((IUIObject obj)=>{
			if(false==Identify()){return;}

			Line.gameObject.SetActiveRecursively(false);
			ControlBtn(false);
			MoveShip(moveTargetM.gameObject,()=>{
				currDirection = ShipPathUtil.EDirection.Middle;
				ManualReq();
			});
		});
	
		moveTargetR.transform.localPosition = pathUtil.ToNextPhyPoint(ShipPathUtil.EDirection.Right);
		moveTargetR.SetValueChangedDelegate((IUIObject obj)=>{
			if(false==Identify()){return;}

			Line.gameObject.SetActiveRecursively(false);
			ControlBtn(false);
			MoveShip(moveTargetR.gameObject,()=>{
				currDirection = ShipPathUtil.EDirection.Right;
				ManualReq();
			});
		});
	}

	/// <summary>
	/// Turns the ship and line toward the target, then tweens the ship there and calls del when it
	/// arrives; auto moves take 1 second instead of 3.
	/// </summary>
	public void MoveShip(GameObject target,iTween.EventDelegate del,bool isAuto=false)
	{
		ControlBtn(false);	
		
		ship.gameObject.transform.localRotation = Quaternion.identity;
		Line.transform.localRotation = Quaternion.identity;
				
		float k = (target.transform.localPosition.y-ship.gameObject.transform.localPosition.y)/(target.transform.localPosition.x-ship.gameObject.transform.localPosition.x);
		float radian = Mathf.Atan(k);
		
		radian = radian*Mathf.Rad2Deg;
		// Maps the angle into 0..180 because targets lie a row above: a left target at dx -75, dy
		// 110 gives atan(-1.467) = -55.7°, then 124.3°.
		if(radian<0)
		{
			radian+=180;
		}
		
		Vector3 same = ship.gameObject.transform.localPosition;
		
		Line.transform.localPosition = same;
		Line.width = Vector3.Distance(ship.gameObject.transform.localPosition,target.transform.localPosition);
		Line.height = 4;
		Line.Anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_LEFT;
		Line.transform.Rotate(0,0,radian);
			
		ship.gameObject.transform.Rotate(0,0,radian);
		
		Line.gameObject.active = false;
		
		float animationTime = 3;
		if(isAuto==true)
		{
			animationTime = 1;
		}
		
		// Aims at the target's world position with z one unit lower.
		iTween.MoveTo(ship.gameObject, iTween.Hash("time", animationTime,  "position", target.transform.position+new Vector3(0,0,-1)), null, 
		              new iTween.EventDelegate(()=>del()));
	}
	
	/// <summary>
	/// Advances the grid point. When the row reaches maxRowID (4), FadeSea resets the path and runs
	/// del after the fade; otherwise the marks are redrawn and del runs at once.
	/// </summary>
	private void GenerateNext3Point(ShipPathUtil.EDirection direction,iTween.EventDelegate del=null)
	{		
		pathUtil.currLogicPoint = pathUtil.ToNextLogicPoint(direction);
		
		if(pathUtil.currLogicPoint.y>=pathUtil.maxRowID)
		{			
			FadeSea(del);
		}else{			
			UpdateShipPath(pathUtil);
			if(del!=null){del();}
		}
	}
	
	/// <summary>
	/// Hides all six marks and tweens brightness from 1 to 0 over 0.2 s, with iTween calling the
	/// update and completion handlers by name.
	/// </summary>
	private void FadeSea(iTween.EventDelegate del)
	{
		btnMarkBlueL.gameObject.SetActiveRecursively(false);
		btnMarkBlueM.gameObject.SetActiveRecursively(false);
		btnMarkBlueR.gameObject.SetActiveRecursively(false);
		btnMarkRedL.gameObject.SetActiveRecursively(false);
		btnMarkRedM.gameObject.SetActiveRecursively(false);
		btnMarkRedR.gameObject.SetActiveRecursively(false);
		
		float from = 1.0f;
		float to = 0.0f;
		float emptyCallBackParam = 0;
		
		iTween.ValueTo(gameObject, iTween.Hash( "from", from, "to", to, "easetype", iTween.EaseType.easeOutExpo,"time", 0.2f, 
			"onupdate", "onupdataCallback", "onupdateparams", emptyCallBackParam, "oncomplete","oncompleteCallback" ));
		
		eventDel = del;
	}
	
	/// <summary>
	/// val is the tweened value, so ocean and ship fade through grey toward black.
	/// </summary>
	private void onupdataCallback(object val)
	{
		float tempVal = (float)val;
		Color target = new Color(tempVal,tempVal,tempVal,1);
		
		ocean.SetColor(target);
		ship.SetColor(target);
	}
	
	/// <summary>
	/// Restores full colour and restarts the path at the origin before running the saved callback.
	/// </summary>
	private void oncompleteCallback()
	{
		ocean.SetColor(Color.white);
		ship.SetColor(Color.white);
		
		pathUtil.currLogicPoint = new ShipPathUtil.LogicPoint(0,0);
		UpdateShipPath(pathUtil);
		
		if(eventDel!=null)
		{
			eventDel();
		}
	}
	
	/// <summary>
	/// Counts for the five resource kinds shown in the latest and total panels.
	/// </summary>
	private struct Value
	{
		public int zuanshi;
		public int wupin;
		public int kejidian;
		public int jinqian;
		public int rongyu;
	}
	
	/// <summary>
	/// Each label is a child found by name under the panel, with text from the word table followed
	/// by the count.
	/// </summary>
	private void UpdateLatestValue(Value v)
	{
		SpriteText latest_zuanshi	= transZuixinfaxian.Find("zuanshi").GetComponent(typeof(SpriteText)) as SpriteText;
		latest_zuanshi.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20000010)+"  "+v.zuanshi;
		
		SpriteText latest_wupin = transZuixinfaxian.Find("wupin").GetComponent(typeof(SpriteText)) as SpriteText;
		latest_wupin.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20000008)+"  "+v.wupin;
		
		SpriteText latest_kejidian = transZuixinfaxian.Find("kejidian").GetComponent(typeof(SpriteText)) as SpriteText;
		latest_kejidian.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100009)+"  "+v.kejidian;
		
		SpriteText latest_jinqian = transZuixinfaxian.Find("jinqian").GetComponent(typeof(SpriteText)) as SpriteText;
		latest_jinqian.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100006)+"  "+v.jinqian;
		
		SpriteText latest_rongyu = transZuixinfaxian.Find("rongyu").GetComponent(typeof(SpriteText)) as SpriteText;
		latest_rongyu.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600034)+"  "+v.rongyu;
	}
	
	private void UpdateTotalValue(Value v)
	{
		SpriteText latest_zuanshi	= transLeijifaxian.Find("zuanshi").GetComponent(typeof(SpriteText)) as SpriteText;
		latest_zuanshi.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20000010)+"  "+v.zuanshi;
		
		SpriteText latest_wupin = transLeijifaxian.Find("wupin").GetComponent(typeof(SpriteText)) as SpriteText;
		latest_wupin.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20000008)+"  "+v.wupin;
		
		SpriteText latest_kejidian = transLeijifaxian.Find("kejidian").GetComponent(typeof(SpriteText)) as SpriteText;
		latest_kejidian.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100009)+"  "+v.kejidian;
		
		SpriteText latest_jinqian = transLeijifaxian.Find("jinqian").GetComponent(typeof(SpriteText)) as SpriteText;
		latest_jinqian.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100006)+"  "+v.jinqian;
		
		SpriteText latest_rongyu = transLeijifaxian.Find("rongyu").GetComponent(typeof(SpriteText)) as SpriteText;
		latest_rongyu.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600034)+"  "+v.rongyu;
	}
	
	/// <summary>
	/// Switches taps on or off for every action button and the close button together.
	/// </summary>
	public void ControlBtn(bool enabled)
	{
		btnTiaoguo.collider.enabled = enabled;
		btnRefresh.collider.enabled = enabled;
		btnMarkBlueL.collider.enabled = enabled;
		btnMarkBlueM.collider.enabled = enabled;
		btnMarkBlueR.collider.enabled = enabled;
		btnMarkRedL.collider.enabled = enabled;
		btnMarkRedM.collider.enabled = enabled;
		btnMarkRedR.collider.enabled = enabled;
		_mCloseBtn.collider.enabled = enabled;
	}
	
	/// <summary>
	/// Does nothing until InitializeGUI has set _mExplorationUI.
	/// </summary>
	public void Resume()
	{
		if(_mExplorationUI!=null)
		{
			isOutOfCamera = false;
			Vector3 pos = _mExplorationUI.transform.localPosition;
			_mExplorationUI.transform.localPosition = new Vector3(0,pos.y,pos.z);
			Singleton<Globals>.Instance.MGUIManager.EnableDisableMainCamera(false,false);
		}
	}
	
	/// <summary>
	/// Hides the window by moving it off-screen and turning the main camera on; Resume brings it
	/// back.
	/// </summary>
	public override void Close()
	{
		isOutOfCamera = true;
		Singleton<Globals>.Instance.MGUIManager.EnableDisableMainCamera(true,true);
		Vector3 pos = _mExplorationUI.transform.localPosition;
		_mExplorationUI.transform.localPosition = new Vector3(100000,pos.y,pos.z);
	}
}
