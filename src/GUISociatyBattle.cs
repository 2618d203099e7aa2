/*
 * Runs the guild battle window: server replies and notifications pick one of several sub-panels,
 * fill it with data, and send follow-up requests through NetSender. GotoWindow shows one panel at
 * a time by moving panel Transforms between the local origin and an off-screen x offset. The phase
 * number from the server is kept in taotaisaiIndex and decides which texts and buttons each
 * knockout panel shows. Several fields are shared across handlers: the sea radio list, the seat
 * list, the fight-row list, the union-name cache, isInShoulei with shouleiSeatID, and one 3-second
 * contend cooldown. InitializeGUI must run before any method that reaches _mGonghuizhanUI. A
 * battle replay starts only once both of its load flags are set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using sg;

/// <summary>
/// 公会战界面
/// </summary>
public class GUISociatyBattle : GUIWindowForm
{
	#region  定义

	/// <summary>
	/// 窗口类型
	/// </summary>
	public enum EWindowType : int
	{
		/// <summary>
		/// invalid is the starting value of currType, so the first GotoWindow call with a real type
		/// always takes the switching path.
		/// </summary>
		invalid = 0,
		gonghuipaiming = 1,				// 公会排名
		baqiangmingdan = 2,				// 霸枪名单
		juesai = 3,						// 淘汰赛比赛
		juesaizhankuang = 4,			// 淘汰赛战况
		mingesai = 5,					// 名额赛
		jianjie = 6,					// 简介
		lingqujiangli = 7,				// 领取奖励
	};
	
	#endregion

	#region   公共接口
    /// <summary>
    /// Destroyed in Awake during play when a GUI manager exists; the window then draws through the
    /// manager's GUI camera, which InitializeGUI parents it under.
    /// </summary>
    public Camera uicamera = null;
    /// <summary>
    /// Set only in InitializeGUI. ControlTitle, ControlTimeDeadline, TimeControl and CloseUI use it
    /// without a null check. Resume is the only method that checks it first.
    /// </summary>
    private Transform _mGonghuizhanUI = null;      // 公会战界面
    /// <summary>
    /// GotoWindow places one of these panels at the local origin and parks the previously shown one
    /// at x = 5000.
    /// </summary>
    public Transform gonghuipaiming = null;		// 公会排名
	public Transform baqiangmingdan = null;		// 霸枪名单
	public Transform juesai = null;				// 淘汰赛比赛
	public Transform juesaizhankuang = null;	// 淘汰赛战况
	public Transform mingesai = null;			// 名额赛
	public Transform jianjie = null;			// 简介
	public Transform lingqujiangli = null;		// 领取奖励
    /// <summary>
    /// UnionBattleCustomSeaInfoRes activates and fills this dialog. Its BtnOK handler deactivates
    /// it again.
    /// </summary>
    public Transform dialogSeaInfo = null;      // 海域名额信息

    protected override void Awake()
    {
        base.Awake();
        
        // Skips camera removal in the editor when not playing, and when no GUI manager exists, so
        // the window keeps its own camera in those cases.
        if (!Application.isPlaying || null == Singleton<Globals>.Instance.MGUIManager)
            return;

		if (null != uicamera) {
			// Removes this window's own camera object so that only the GUI manager's camera
			// renders it.
			DestroyImmediate(uicamera.gameObject);
		}
    }


    public override void InitializeGUI()
    {
        // 确保只被初始化一次
        if (_mIsLoaded)
        {
            // A second call would re-parent and re-position a window that is already set up, so
            // the flag makes every later call do nothing.
            return;
        }

        _mIsLoaded = true;
        _mGonghuizhanUI = this.gameObject.transform;
        // Parenting under the GUI camera makes the next line's position camera-relative: z = 800
        // is 800 units along that camera's forward axis.
        _mGonghuizhanUI.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
		_mGonghuizhanUI.localPosition = new Vector3(0, 0, 800);

        /// 按照界面层级，从低到高（从远到近）
        /// 
        this.GUILevel = 8;
    }

	/// <summary>
	/// The panel currently placed at the origin; null until GotoWindow first finds a non-null
	/// panel.
	/// </summary>
	private Transform currTransform;
	/// <summary>
	/// Compared in GotoWindow to tell a repeat request apart from a real switch. EndBattleAnimation
	/// also reads it to pick which result dialog to show.
	/// </summary>
	private EWindowType currType = EWindowType.invalid;
	
	/// <summary>
	/// Callback type that TimeControl invokes once the countdown reaches zero.
	/// </summary>
	public delegate void EventTimeEnd();
	/// <summary>
	/// Remaining seconds of the current phase. TimeControl counts it down by one each second.
	/// </summary>
	private float timeDead = 0f;
	/// <summary>
	/// Total length of the phase in seconds; TimeControl divides by it to get the progress bar
	/// fraction.
	/// </summary>
	private float continueTimeS = 0f;

	/// <summary>
	/// Switches panels by position instead of activation, so a parked panel stays active with its
	/// children intact. Example: juesai is shown and mingesai is requested; juesai moves to x =
	/// 5000 and mingesai moves to 0.
	/// </summary>
	public void GotoWindow(EWindowType type)
	{
		// Asking again for the panel already chosen only re-centres it. Nothing else is moved.
		if(currType == type)
		{
			currTransform.localPosition = new Vector3(0, 0, 0);
			return;
		}

		currType = type;

		// The old panel is moved aside before the lookup below replaces currTransform.
		if(currTransform != null)
			currTransform.localPosition = new Vector3(5000, 0, 0);
		// A type with no case here leaves currTransform on the old panel, and the check below
		// moves that panel back to the origin.
		switch(type)
		{
		case EWindowType.baqiangmingdan:
			currTransform = baqiangmingdan;break;
		case EWindowType.jianjie:
			currTransform = jianjie;break;
		case EWindowType.juesai:
			currTransform = juesai;break;
		case EWindowType.juesaizhankuang:
			currTransform = juesaizhankuang;break;
		case EWindowType.lingqujiangli:
			currTransform = lingqujiangli;break; 
		case EWindowType.mingesai:
			currTransform = mingesai;break;
		case EWindowType.gonghuipaiming:
			currTransform = gonghuipaiming;break;
		}
		if(currTransform != null)
			currTransform.localPosition = new Vector3(0, 0, 0);
	}

    /// <summary>
    /// Public so other code can set it. This class only resets it, in StartBattleAnimation.
    /// </summary>
    public bool isBattleAnimationLoaded = false;
    /// <summary>
    /// Set by the two contend replies when the server sends a battle to replay, and cleared again
    /// in StartBattleAnimation.
    /// </summary>
    public bool isBattleResultLoaded = false;

    #region 公会战主界面数据更新
    /// <summary>
    /// Main entry reply. It brings the window back into view, then branches on membership.
    /// Non-members get the introduction panel and no countdown. Members get the countdown, a reward
    /// request, and a data request chosen by the phase status; the reply to that request then
    /// selects the panel.
    /// </summary>
    public void UnionBattleInfoRes(GS2C_UnionBattle_Info_Res res)
	{
		this.Resume();

		if(!PlayerInCustomSociaty())			/// 检查是否为圆公会战成员
		{			
			// Hides the countdown bar and stops any countdown coroutine already running.
			ControlTimeDeadline(false);

			GotoWindow(EWindowType.jianjie);
			ControlJianjie();
		}
		else						/// 内容界面? 可以领取战斗奖励？ 面板显示
		{
			// Sent for every member before the phase-specific request. GetReward later shows a
			// dialog only if the stored reward reply has errorCode 10000.
			NetSender.Instance.C2GS_UnionBattle_Get_Reward_Req();

			// Restarts the countdown from the server's remaining seconds; the phase's full length
			// sets the bar scale.
			ControlTimeDeadline(true, res.nextStatusRemainderSecond, res.continueSecond);
			
			// Stored before the requests go out, because ControlJuesai, ControlJuesaizhankuang and
			// ControlZhuangkuangBtn choose texts and buttons from this value when the replies come
			// back.
			taotaisaiIndex = res.status;

			// Status 1 asks for the sea list, 2 for the union top list, 3 to 7 for the knockout
			// fighting data, and 8 for the history player ranking. Any other status sends no
			// request, so the panel already in view stays.
			switch(res.status)			/// 配置界面
            {			   
			   	case 1:
			   		NetSender.Instance.C2GS_UnionBattle_Get_Seas_List_Req();
					break;
			   	case 2:
			   		NetSender.Instance.C2GS_UnionBattle_Get_Union_Top_Req();
					break;
			   	case 3:
			   		NetSender.Instance.C2GS_UnionBattle_Knockout_Get_Fighting_Req();
					break;
			   	case 4:
			   		NetSender.Instance.C2GS_UnionBattle_Knockout_Get_Fighting_Req();
					break;
			   	case 5:
			   		NetSender.Instance.C2GS_UnionBattle_Knockout_Get_Fighting_Req();
					break;
			   	case 6:
			   		NetSender.Instance.C2GS_UnionBattle_Knockout_Get_Fighting_Req();
					break;
			   	case 7:
			   		NetSender.Instance.C2GS_UnionBattle_Knockout_Get_Fighting_Req();
					break;
			   	case 8:
			   		NetSender.Instance.C2GS_UnionBattle_Get_History_Player_Top_Req();
					break;
            }		
		}
	}
	#endregion

	#region 公会战排名、公会名额赛赛况、上届总结
	/// 上届总结 - 个人排名
	public void UnionBattlePlayerTopRes(GS2C_UnionBattle_Get_History_Player_Top_Res res)
	{
		// Switch first, so ControlLingqujiangli fills a panel that is already on screen.
		GotoWindow(EWindowType.lingqujiangli);
		ControlLingqujiangli(res);
	}
	
	/// 上届总结 - 公会排名
	public void UnionBattleUnionTopRes(GS2C_UnionBattle_Get_History_Union_Top_Res res)
	{
		// Reached from the btnlingqujiangli button in the reward panel; its back button in turn
		// asks for the player ranking again.
		GotoWindow(EWindowType.gonghuipaiming);
		ControlGonghuipaiming(res);
	}
	
	/// 名额赛 - 所有列表请求
	public void UnionBattleSeasRes(GS2C_UnionBattle_Get_Seas_List_Res res)
	{
		// The sea list reply rebuilds the whole mingesai panel, including listMingesaiRadio and
		// the selection.
		GotoWindow(EWindowType.mingesai);
		ControlMingesai(res);
	}

    /// <summary>
    /// Fills the sea detail dialog. Each label is a word-table text followed by one field of the
    /// reply, and the avatar plays the animation named by battleLeaderImage. The request comes from
    /// a row's chakan button in ControlMingesai.
    /// </summary>
    public void UnionBattleCustomSeaInfoRes(GS2C_UnionBattle_Get_Seas_Res res)
    {
        dialogSeaInfo.gameObject.SetActiveRecursively(true);

        SpriteText seaName = dialogSeaInfo.Find("title").GetComponent(typeof(SpriteText)) as SpriteText;
        seaName.Text = res.seasName;

        SpriteText leadLevel = dialogSeaInfo.Find("dengji").GetComponent(typeof(SpriteText)) as SpriteText;
        leadLevel.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20600032) + " " +  res.battleLeaderDegree.ToString();

        SpriteText guild = dialogSeaInfo.Find("gonghui").GetComponent(typeof(SpriteText)) as SpriteText;
        guild.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600019) + "  " + res.belongsUnionName;

        SpriteText leadName = dialogSeaInfo.Find("leizhu").GetComponent(typeof(SpriteText)) as SpriteText;
        leadName.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600020) + " " + res.battleLeaderName;

        SpriteText fightNum = dialogSeaInfo.Find("shengchang").GetComponent(typeof(SpriteText)) as SpriteText;
        fightNum.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600035) + res.winNumber.ToString();

        SpriteText arenaRank = dialogSeaInfo.Find("tiantipaiming").GetComponent(typeof(SpriteText)) as SpriteText;
        arenaRank.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600034) + res.battleLeaderArenaTop.ToString();

        PackedSprite bip = dialogSeaInfo.Find("AvatarBG/Avatar").GetComponent(typeof(PackedSprite)) as PackedSprite;
        bip.PlayAnim(res.battleLeaderImage);

        UIButton ok = dialogSeaInfo.Find("BtnOK").GetComponent(typeof(UIButton)) as UIButton;
        // The OK button only hides the dialog; the filled texts remain until the next reply
        // overwrites them.
        ok.SetValueChangedDelegate((IUIObject obj) => {
            dialogSeaInfo.gameObject.SetActiveRecursively(false);
        });
    }


	/// 发送攻雷结果
	public void UnionBattleMingesaiGongleiRes(GS2C_UnionBattle_Contend_Res res)
	{
		if(res.errorCode == 68004)			// 玩家并未在名额赛期间
		{
			Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((GUIDialog gui)=> {
				gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
				gui.SetDialogType(EDialogType.SOCIATY_BATTLE_MINGESAI_END);
			},EDialogStyle.DialogOk);

			return;
		}

		if(res.isProtection) 			/// 公会停战处理
		{
			string seaName = string.Empty;
			// Looks up the sea's display name among the rows that ControlMingesai built. If no row
			// matches, the dialog gets an empty name.
			foreach(UIRadioBtn uirb in listMingesaiRadio)
			{
				MingeSaiRadioData dataRadio = uirb.Data as MingeSaiRadioData;
				if(dataRadio.seaData.seasId == res.seasId)
				{
					seaName = dataRadio.seaData.seasName;
					break;
				}
			}
			
			Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((GUIDialog gui)=> {
				gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
				gui.SetDialogType(EDialogType.SOCIATY_BATTLE_MINGESAI_TINGZHAN, new object[]{seaName, res.protectionRemainderSecond, res.protectionLeaderName});
			},EDialogStyle.DialogOk);

			return;
		}


		// With no battle to replay, the result dialog is built at once from the stored contend
		// reply.
		if(!res.isHaveBattleAnimation)
		{
			UpdateMingesaiGonglei();
			return;
		}

		// Marks the result as ready. StartBattleAnimation proceeds only if the animation flag is
		// also set; otherwise the animation side's later call starts it.
		isBattleResultLoaded = true;

		StartBattleAnimation();
	}



	#endregion

	#region 服务端消息通知
	/// 名额争夺人员改变
	public void UnionBattleMingesaiNotify(GS2C_UnionBattle_Notify_Start_Res res)
	{
		// A new mingesai phase restarts the countdown. It also re-requests the sea list so that
		// ControlMingesai rebuilds every row and the selection.
		ControlTimeDeadline(true, res.nextStatusRemainderSecond, res.continueSecond);

		NetSender.Instance.C2GS_UnionBattle_Get_Seas_List_Req();
	}

	/// 海域信息改变
	public void UnionBattleSeaChangeNotify(GS2C_UnionBattle_Notify_Seas_Change_Res res)
	{
		// Updates one sea row in place instead of rebuilding the list. It also caches the union
		// name, warns the player when another player takes the sea they held, and refreshes the
		// buttons when that row is selected.
		dictUnionName[res.belongsUnionId] = res.belongsUnionName;

		/// 修改界面信息
		foreach(UIRadioBtn uirb in listMingesaiRadio)
		{
			// The row's Data is the MingeSaiRadioData that ControlMingesai attached.
			MingeSaiRadioData data = uirb.Data as MingeSaiRadioData;

			if (data.seaData.seasId != res.seasId)
			{
				continue;	
			}
			// Warns only when the player held this sea and the new leader is someone else. The
			// holding flag is cleared first, so the button logic below treats the player as
			// holding nothing.
			if(data.seaData.battleLeaderId == Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID && 
			   data.seaData.battleLeaderId != res.battleLeaderId)
			{
				isInShoulei = false;

				Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((GUIDialog gui)=> {
					gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
					gui.SetDialogType(EDialogType.SOCIATY_BATTLE_MINGESAI_SHOULEI_SHIBAI, new object[]{res.battleLeaderName, data.seaData.seasName, res.belongsUnionName});
				},EDialogStyle.DialogOk);
			}					

			// seaData is the same object stored as Data on the row's chakan and gonglei buttons;
			// it must be a reference type to be read back with as. Those buttons' click handlers
			// therefore read the new values too.
			data.seaData.battleLeaderId = res.battleLeaderId;
			data.seaData.battleLeaderName = res.battleLeaderName;
			data.seaData.belongsUnionId = res.belongsUnionId;
			data.seaData.belongsUnionName = res.belongsUnionName;

			// An id of -1 means no union or no leader, and the label is left empty.
			data.gonghui.Text = (data.seaData.belongsUnionId == -1 ? string.Empty : data.seaData.belongsUnionName);
			data.leizhu.Text = (data.seaData.battleLeaderId == -1 ? string.Empty : data.seaData.battleLeaderName);
			// Set after the loss check, so a sea the player has just taken counts as held for the
			// button logic below.
			if(res.battleLeaderId == Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID)
			{
				isInShoulei = true;
			}
			// An unselected row shows no buttons, so only the labels needed changing. Every path
			// exits the loop after the matching row, since only one row is expected per seasId.
			if(!uirb.Value)
				break;

			// Only sociaty leaders get a gonglei button here. When another player leads the sea
			// and the player holds none, it gets the normal form. When the player leads it, it
			// gets the text-only form.
			if(PlayerIsSociatyLeader()) 
			{
				if(data.seaData.battleLeaderId != Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID && !isInShoulei)
				{
					BtnVisible(data.btnGonglei, true);
				}
				else if(data.seaData.battleLeaderId == Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID && isInShoulei)
				{
					BtnVisible(data.btnGonglei, true, true, 0);
				}
				

			}

			break;
		}
	}

	/// 名额赛结束
	public void UnionBattleBaqiangNotify(
	    GS2C_UnionBattle_Notify_End_Res res)
	{	
		// The end of mingesai restarts the countdown for the next phase and shows the baqiang list
		// sent with the notification.
		ControlTimeDeadline(true, 
		                    res.nextStatusRemainderSecond, res.continueSecond);
		GotoWindow(EWindowType.baqiangmingdan);
		ControlBaqiangmingdan(res.tops);
	}

	/// 霸枪结果
	public void UnionBattleBaqiangRes(
	    GS2C_UnionBattle_Get_Union_Top_Res res)
	{	
		// Same panel as the end notification, filled from the reply to the union top request that
		// UnionBattleInfoRes sends at status 2.
		GotoWindow(EWindowType.baqiangmingdan);
		ControlBaqiangmingdan(res.tops);
	}
	#endregion

	#region 淘汰赛
	/// 淘汰赛界面请求
	public void UnionBattleKnockoutAgainstRes(
	    GS2C_UnionBattle_Knockout_Get_Against_Res res)
	{
		// Shows the five-seat knockout panel. ControlJuesai rebuilds listJuesaiPanelData and reads
		// taotaisaiIndex for its text.
		GotoWindow(EWindowType.juesai);
		ControlJuesai(res);
	}

	/// <summary>
	/// Redraws one seat and then reapplies every seat button's state. SingleBattlePanel runs first
	/// because it can change isInShoulei and shouleiSeatID, which the loops below depend on. No
	/// list is passed, so the btn and btnText already stored from ControlJuesai are kept. The
	/// stored mes for that seat is replaced with the new one.
	/// </summary>
	public void UnionBattleKnockoutSeatNotify(GS2C_UnionBattle_Notify_Knockout_Seats_Change_Res res)
	{
		SingleBattlePanel(res.seats.seatsId, res.seats);
		foreach(JuesaiSinglePanelData data in this.listJuesaiPanelData)
		{
			if(data.seatID == res.seats.seatsId)
			{
				data.mes = res.seats;
				break;
			}
		}
		// While the player holds a seat, only that seat's button stays active. Its renderer and
		// collider are turned off, so only its label shows and it cannot be tapped.
		if(isInShoulei)
		{
			foreach(JuesaiSinglePanelData data in listJuesaiPanelData)
			{
				if(data.seatID != shouleiSeatID)
				{
					data.btn.gameObject.SetActiveRecursively(false);
				}
				else
				{
					data.btn.gameObject.SetActiveRecursively(true);
					data.btn.renderer.enabled = false;
					data.btn.collider.enabled = false;
					data.btnText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600032);

				}
			}
		}
		else
		{
			// Otherwise buttons of seats held by the player's own sociaty are deactivated, and the
			// others are shown and tappable.
			foreach(JuesaiSinglePanelData data in listJuesaiPanelData)
			{
				if(data.mes.belongsUnionId == Singleton<Globals>.Instance.MGameDataManager.MActorData.SociatyID)
				{
					data.btn.gameObject.SetActiveRecursively(false);
				}
				else
				{
					data.btn.gameObject.SetActiveRecursively(true);
					data.btn.renderer.enabled = true;
					data.btn.collider.enabled = true;
					data.btnText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600030);

				}
			}
		}
	}

	/// <summary>
	/// Knockout counterpart of UnionBattleMingesaiGongleiRes, with the same order: the period-ended
	/// error, then protection, then no battle, then the replay.
	/// </summary>
	public void UnionBattleKnockoutContendRes(GS2C_UnionBattle_Knockout_Contend_Res res)
	{
		if(res.errorCode == 68005)			// 玩家并未在淘汰赛期间
		{
			Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((GUIDialog gui)=> {
				gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
				gui.SetDialogType(EDialogType.SOCIATY_BATTLE_JUESAI_END);
			},EDialogStyle.DialogOk);

			return;
		}

		if(res.isProtection) 
		{
			Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((GUIDialog gui)=> {
				gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
				gui.SetDialogType(EDialogType.SOCIATY_BATTLE_JUESAI_TINGZHAN, new object[]{res.protectionRemainderSecond, res.oldLeaderName});
			},EDialogStyle.DialogOk);

			return;
		}

		// UpdateJuesaiGonglei reads the stored knockout contend reply for its dialog.
		if(!res.isHaveBattleAnimation)
		{
			UpdateJuesaiGonglei();
			return;
		}

		isBattleResultLoaded = true;
		
		StartBattleAnimation();
	}

	/// 淘汰赛，7/12 至少一方输，开始战斗，下一段时间无法进行
	public void UnionBattleKnockoutFightingStartNotify(GS2C_UnionBattle_Notify_Knockout_Start_Res res)
	{
		// A fighting phase restarts the countdown. The status is stored before
		// ControlJuesaizhankuang runs, because that method picks its texts and button from it.
		ControlTimeDeadline(true, 
		                    res.nextStatusRemainderSecond, res.continueSecond);

		taotaisaiIndex = res.status;
		/// 配置界面		

		GotoWindow(EWindowType.juesaizhankuang);
		ControlJuesaizhankuang(res.againsts);
	}

	/// 淘汰赛结束 => 本轮对决当前海域流程已结束（当场景状态回到结束时）
	public void UnionBattleKnockoutFightingEndNotify(GS2C_UnionBattle_Notify_Knockout_End_Res res)
	{
		// Stored first so that both the end check and the later panel code see the new status.
		taotaisaiIndex = res.status;

		// Status 9 only asks for the history ranking and the reward. The countdown and the panel
		// are left as they are; the ranking reply then switches to the reward panel.
		if(taotaisaiIndex == 9)
		{
			NetSender.Instance.C2GS_UnionBattle_Get_History_Player_Top_Req();
			NetSender.Instance.C2GS_UnionBattle_Get_Reward_Req();

			return;
		}

		ControlTimeDeadline(true, res.nextStatusRemainderSecond, res.continueSecond);

		GotoWindow(EWindowType.juesaizhankuang);
		ControlJuesaizhankuang(res.againsts);

		// Sends Quit_Req with 2 after redrawing, the same value the round button in ControlJuesai
		// sends.
		NetSender.Instance.C2GS_UnionBattle_Quit_Req(2);
	}
	
	/// 获取淘汰赛战况数据
	public void UnionBattleKnockoutFightingNotify(GS2C_UnionBattle_Notify_Knockout_Fighting_Res res)
	{
		// Updates existing fight rows in place, matched by againstId. Fights that have no row yet
		// are ignored, since only ControlJuesaizhankuang creates rows.
		foreach(BI_UnionBattle_Knockout_Against_Mes mes in res.againsts)
		{
			foreach(Zhangkuang zhang in this.listZhangkuang)
			{
				if(zhang.mes.againstId != mes.againstId)
					continue;
				zhang.mes = mes;
				// A side id of -1 shows a fixed word-table text in NewColor6H, with a blank count.
				if(mes.unionId1 == -1)
				{
					zhang.name1.Text = GUIFontColor.NewColor6H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600082);
					zhang.count1.Text = " ";
				}
				else
				{
					string prefic = string.Empty;
					// Colours depend on both sides. A side with 3 or more seats uses NewColor8H;
					// if instead the other side has 3 or more, NewColor9H; otherwise NewColor12H.
					// Example: seats 3 against 1 gives side 1 NewColor8H and side 2 NewColor9H.
					if(mes.unionSeatsNumber1 >= 3)
					{
						prefic = GUIFontColor.NewColor8H;
					}
					else if(mes.unionSeatsNumber2 >= 3)
					{
						prefic = GUIFontColor.NewColor9H;
					}
					else
					{
						prefic = GUIFontColor.NewColor12H;
					}
					zhang.name1.Text = prefic + mes.unionName1;
					// The count line is the coloured seat number followed by a word-table text.
					zhang.count1.Text = prefic + mes.unionSeatsNumber1 + Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000063);
				}
				if(mes.unionId2 == -1)
				{
					zhang.name2.Text = GUIFontColor.NewColor6H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600082);
					zhang.count2.Text = " ";
				}
				else
				{
					string prefic = string.Empty;
					// Mirror of the side 1 rule, with the seat numbers swapped.
					if(mes.unionSeatsNumber2 >= 3)
					{
						prefic = GUIFontColor.NewColor8H;
					}
					else if(mes.unionSeatsNumber1 >= 3)
					{
						prefic = GUIFontColor.NewColor9H;
					}
					else
					{
						prefic = GUIFontColor.NewColor12H;
					}
					zhang.name2.Text = prefic + mes.unionName2;
					zhang.count2.Text = prefic + mes.unionSeatsNumber2 + Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000063);
				}
				break;
			}
		}	
		/// 更新战况数据
	}

	/// 淘汰赛 主动请求战况数据
	public void UnionBattleKnockoutFightingRes(
	    GS2C_UnionBattle_Knockout_Get_Fighting_Res res)
	{
		// Reached from the fighting-data request that UnionBattleInfoRes sends at statuses 3 to 7,
		// and from the round button in ControlJuesai.
		GotoWindow(EWindowType.juesaizhankuang);
		ControlJuesaizhankuang(res.againsts);
	}
	#endregion

	#endregion

	#region  数据处理

	#region 基础接口
	/// <summary>
	/// 玩家是否在公会
	/// </summary>
	/// <returns><c>true</c> 玩家在公会  <c>false</c> 玩家不在公会</returns>
	private bool PlayerInCustomSociaty()
	{
		return Singleton<Globals>.Instance.MGameDataManager.MActorData.isJoinCustomSociaty;
	}

	/// <summary>
	/// 玩家是否为会长
	/// </summary>
	/// <returns><c>true</c> 玩家是公会长  <c>false</c> 玩家不是公会长</returns>
	private bool PlayerIsSociatyLeader()
	{
		return Singleton<Globals>.Instance.MGameDataManager.MActorData.isSociatyLeader;
	}
	#endregion

	#region 开始战斗演示
	/// <summary>
	/// 当动画载入完毕时开始战斗演示
	/// </summary>
	public void StartBattleAnimation()
	{
		// Either the result reply or the animation loader may be ready first. Each calls this
		// method, and only the call that finds both flags set goes on.
		if(!isBattleResultLoaded || !isBattleAnimationLoaded)
		{
			return;
		}
		// Both flags are cleared so the next battle again needs both to be ready.
		isBattleResultLoaded = false;
		isBattleAnimationLoaded = false;
		
		// Moves the window out of view and turns the main camera back on before the game switches
		// to the battle state.
		this.CloseUI();

		
		Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_BATTLE);
	}
	
	/// <summary>
	/// Brings the window back and shows the stored contend result for the panel that was in view.
	/// Other panels get no dialog.
	/// </summary>
	public void EndBattleAnimation()
	{
		this.Resume();

		switch (currType) {
		case EWindowType.mingesai:
			UpdateMingesaiGonglei();
			break;
		case EWindowType.juesai:
			UpdateJuesaiGonglei();
			break;
		}
	}
	#endregion

	#region 最后展示的弹窗
	/// <summary>
	/// 名额赛，攻雷获胜消息通知
	/// </summary>
	public void UpdateMingesaiGonglei()
	{	
		// Reads the last stored contend reply instead of taking one as a parameter, so it works
		// both right after the reply and after a battle replay.
		GS2C_UnionBattle_Contend_Res res = GameDataManager.GetServerData<GS2C_UnionBattle_Contend_Res>();

		// Both old names empty means there was no previous holder to report, so no dialog is
		// shown.
		if(res.oldLeaderName == string.Empty && res.oldUnionName == string.Empty)
		{
			return;
		}

		string seaName = string.Empty;
		foreach(UIRadioBtn uirb in listMingesaiRadio)
		{
			MingeSaiRadioData dataRadio = uirb.Data as MingeSaiRadioData;
			if(dataRadio.seaData.seasId == res.seasId)
			{
				seaName = dataRadio.seaData.seasName;
				break;
			}
		}

		
		// The win and loss dialogs take the same three values in different orders: leader, union,
		// sea for a win and leader, sea, union for a loss.
		if(res.isWin)
		{
			//触发效果,弹窗提示
			Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((GUIDialog gui)=> {
				gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
				gui.SetDialogType(EDialogType.SOCIATY_BATTLE_MINGESAI_CHENGGONG,
				                  	new object[]{ 
					res.oldLeaderName, 
					res.oldUnionName, 
					seaName
				});
			},EDialogStyle.DialogOk);
		}
		else
		{		
			Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((GUIDialog gui)=> {
				gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
				gui.SetDialogType(EDialogType.SOCIATY_BATTLE_MINGESAI_SHIBAI,
				                  	new object[]{ 
					res.oldLeaderName, 
					seaName,
					res.oldUnionName
				});
			},EDialogStyle.DialogOk);
		}
	}

	/// <summary>
	/// 淘汰赛，攻雷结果消息通知
	/// </summary>
	private void UpdateJuesaiGonglei()
	{
		// Knockout version of UpdateMingesaiGonglei. The previous holder's union is given only as
		// an id, so its name comes from dictUnionName.
		GS2C_UnionBattle_Knockout_Contend_Res res = GameDataManager.GetServerData<GS2C_UnionBattle_Knockout_Contend_Res>();

		// An empty name together with union id 0 means no previous holder, so nothing is shown.
		if(res.oldLeaderName == string.Empty && res.oldunionId == 0)
		{
			return;
		}

		if(res.isWin)
		{
			Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((GUIDialog gui)=> {
				gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
				string unionName = string.Empty;
				// The lookup runs inside the dialog callback, so it reads the cache at the moment
				// the dialog is built. An unknown id yields an empty name.
				if(dictUnionName.ContainsKey(res.oldunionId))
				{
					unionName = dictUnionName[res.oldunionId];
				}
				gui.SetDialogType(EDialogType.SOCIATY_BATTLE_JUESAI_CHENGGONG, new object[]{unionName, res.oldLeaderName});
			},EDialogStyle.DialogOk);
		}
		else
		{
			Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((GUIDialog gui)=> {
				gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
				string unionName = string.Empty;
				if(dictUnionName.ContainsKey(res.oldunionId))
				{
					unionName = dictUnionName[res.oldunionId];
				}
				gui.SetDialogType(EDialogType.SOCIATY_BATTLE_JUESAI_SHIBAI, new object[]{res.oldLeaderName, unionName});
			},EDialogStyle.DialogOk);
		}
	}

	public void GetReward()
	{
		// Reads the stored reward reply. Any errorCode other than 10000 means no dialog.
		GS2C_UnionBattle_Get_Reward_Res res = GameDataManager.GetServerData<GS2C_UnionBattle_Get_Reward_Res>();
		if(res.errorCode != 10000)
			return;

		//触发效果,弹窗提示
		Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((GUIDialog gui)=> {
			gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);	
			gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
			// The dialog shows the record and the three reward amounts. The callback passed as the
			// last argument of CreateGUIDialog sends the receive-reward request.
			gui.SetDialogType(EDialogType.SOCIATY_BATTLE_REWARD,
			                  	new object[]{ 
				res.record,
				res.rewardMoney,
				res.rewardFeat,
				res.rewardHonor
			});
		},EDialogStyle.DialogOk, () => { NetSender.Instance.C2GS_UnionBattle_Receive_Reward_Req(); });
	}
	#endregion

	#region 简介界面
	/// <summary>
	/// 玩家不在公会中，展示简介
	/// </summary>
	public void ControlJianjie()
	{
		// Only non-members reach this panel, through UnionBattleInfoRes.
		ControlTitle(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600078));

		SpriteText info = jianjie.Find("item").GetComponent(typeof(SpriteText)) as SpriteText;
		info.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600079);
		// The body text is anchored at its upper left.
		info.Anchor = SpriteText.Anchor_Pos.Upper_Left;

	
		SpriteText ex = jianjie.Find("bottom").GetComponent(typeof(SpriteText)) as SpriteText;
		ex.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600080);


	}
	#endregion

	#region 公会排名界面

	
	/// 排名控制
	public void ControlGonghuipaiming(GS2C_UnionBattle_Get_History_Union_Top_Res res)
	{
		// Rebuilds the union ranking list from scratch on each reply. A null tops list leaves the
		// list empty after clearing.
		ControlTitle(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600008));

		SpriteText textInfo = gonghuipaiming.Find("Info").GetComponent(typeof(SpriteText)) as SpriteText;
		textInfo.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600011);
		
		GameObject title = gonghuipaiming.Find("title").gameObject;
		UIScrollList scroList = gonghuipaiming.Find("scrolist").GetComponent(typeof(UIScrollList)) as UIScrollList;
		
		UIButton btnFanhui = gonghuipaiming.Find("btnFanhui").GetComponent(typeof(UIButton)) as UIButton;
		// The back button asks for the player ranking again, whose reply switches to the reward
		// panel.
		btnFanhui.SetValueChangedDelegate((IUIObject obj) => {
			NetSender.Instance.C2GS_UnionBattle_Get_History_Player_Top_Req();
		});
		
		GameObject itemPreb = gonghuipaiming.Find("itemPreb").gameObject;
		scroList.ClearList(true);

		if(res.tops == null)
			return;

		// haveZero is true when some entry has rank 1.
		bool haveZero = false;
		foreach(var top in res.tops)
		{
			if(top.top == 1)
			{
				haveZero = true;
			}
		}

		// With no rank-1 entry, a blank row labelled 1 goes in first. Example: ranks 2 and 3 give
		// rows 1 (blank), 2 and 3.
		if(!haveZero)
		{
			GameObject go = Instantiate(itemPreb) as GameObject;
			go.transform.localScale = Vector3.one;
			SpriteText paiming = go.transform.Find("paiming").GetComponent(typeof(SpriteText)) as SpriteText;
			SpriteText gonghui = go.transform.Find("gonghui").GetComponent(typeof(SpriteText)) as SpriteText;
			SpriteText dengji = go.transform.Find("dengji").GetComponent(typeof(SpriteText)) as SpriteText;
			SpriteText zhanji = go.transform.Find("zhanji").GetComponent(typeof(SpriteText)) as SpriteText;
			paiming.Text = "1";
			gonghui.Text = string.Empty;
			dengji.Text = string.Empty;
			zhanji.Text = string.Empty;
			scroList.AddItem(go);
		}

		foreach(var top in res.tops)
		{
			GameObject go = Instantiate(itemPreb) as GameObject;
			go.transform.localScale = Vector3.one;

			SpriteText paiming = go.transform.Find("paiming").GetComponent(typeof(SpriteText)) as SpriteText;
			SpriteText gonghui = go.transform.Find("gonghui").GetComponent(typeof(SpriteText)) as SpriteText;
			SpriteText dengji = go.transform.Find("dengji").GetComponent(typeof(SpriteText)) as SpriteText;
			SpriteText zhanji = go.transform.Find("zhanji").GetComponent(typeof(SpriteText)) as SpriteText;

			// Here the rank comes from the server field. ControlLingqujiangli numbers its rows by
			// position instead.
			paiming.Text = top.top.ToString();
			gonghui.Text = top.unionName + string.Empty;
			dengji.Text = top.unionDegree.ToString();
			zhanji.Text = top.totalRecord.ToString();

			scroList.AddItem(go);
		}

		// Returns the view to the first row after the rebuild.
		scroList.ScrollToItem(0, 0f);

	}
	
	#endregion

	#region 领取奖励界面

	/// <summary>
	/// 领取上个公会战奖励信息
	/// </summary>
	public void ControlLingqujiangli(GS2C_UnionBattle_Get_History_Player_Top_Res res)
	{
		// Rebuilds the player ranking and reward list. Its button asks for the union ranking,
		// whose reply switches to gonghuipaiming.
		ControlTitle(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600001));

		var dataInfo = GameDataManager.GetServerData<GS2C_UnionBattle_Info_Res>();

		SpriteText textInfo = lingqujiangli.Find("Info").GetComponent(typeof(SpriteText)) as SpriteText;
		textInfo.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600003);

		
		SpriteText xiafentongzhi = lingqujiangli.Find("text").GetComponent(typeof(SpriteText)) as SpriteText;
		// Cleared first; it gets a text only when the reply has an empty list.
		xiafentongzhi.Text = string.Empty;
		
		GameObject title = lingqujiangli.Find("title").gameObject;
		UIScrollList scroList = lingqujiangli.Find("scrolist").GetComponent(typeof(UIScrollList)) as UIScrollList;
		GameObject itemPreb = lingqujiangli.Find("itemPreb").gameObject;


		UIButton btnLingqujiangli = lingqujiangli.Find("btnlingqujiangli").GetComponent(typeof(UIButton)) as UIButton;
		btnLingqujiangli.SetValueChangedDelegate((IUIObject obj) => {
			NetSender.Instance.C2GS_UnionBattle_Get_History_Union_Top_Req();				
		});

		scroList.ClearList(true);
		
		if(res.tops == null)
			return;
		
		// Rows are numbered by their position in the reply, starting at 1, not by any rank field.
		int index = 1;
		foreach(var top in res.tops)
		{
			GameObject go = Instantiate(itemPreb) as GameObject;
			go.transform.localScale = Vector3.one;

			SpriteText paiming = go.transform.Find("paiming").GetComponent(typeof(SpriteText)) as SpriteText;
			SpriteText gonghui = go.transform.Find("chengyuan").GetComponent(typeof(SpriteText)) as SpriteText;
			SpriteText dengji = go.transform.Find("zhanji").GetComponent(typeof(SpriteText)) as SpriteText;
			SpriteText zhanji = go.transform.Find("jiangli").GetComponent(typeof(SpriteText)) as SpriteText;
			
			paiming.Text = (index++) + string.Empty;
			gonghui.Text = top.roleName;
			dengji.Text = top.record + string.Empty;
			// jl starts as null, and C# concatenation treats null as empty. The first reward added
			// therefore has no leading space, while later ones begin with one. Example: money 100
			// and honor 5 give "<money>x100 <honor>x5".
			string jl = null;
			if(top.rewardMoney > 0)
			{
				jl += (Singleton<Globals>.Instance.MDataTableManager.GetWordText(10810258) + "x" + top.rewardMoney);
			}
			if(top.rewardFeat > 0)
			{
				jl += (" " + Singleton<Globals>.Instance.MDataTableManager.GetWordText(10810260) + "x" + top.rewardFeat);
			}
			if(top.rewardHonor > 0)
			{
				jl += (" " + Singleton<Globals>.Instance.MDataTableManager.GetWordText(10810263) + "x" + top.rewardHonor);				
			}
			zhanji.Text = jl;

			
			scroList.AddItem(go);
		}

		scroList.ScrollToItem(0, 0f);

		// An empty, non-null list shows a notice under the list. A null list returned earlier,
		// leaving the notice blank.
		if(res.tops.Count == 0)
		{
			xiafentongzhi.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600084);
		}

	}
	
	#endregion

	#region 名额赛界面

	/// <summary>
	/// 名额赛控制
	/// </summary>
	public void ControlMingesai(GS2C_UnionBattle_Get_Seas_List_Res res)
	{
		// Rebuilds the sea list. Each reply clears the scroll list and listMingesaiRadio, then
		// creates one radio row per sea with chakan and gonglei buttons, and finally selects a
		// row.
		ControlTitle(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600015));

		var data = GameDataManager.GetServerData<GS2C_UnionBattle_Info_Res>();

		SpriteText info = mingesai.Find("Info").GetComponent(typeof(SpriteText)) as SpriteText;
		info.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600017);
		GameObject title = mingesai.Find("title").gameObject;
		GameObject item = mingesai.Find("Radio7").gameObject;
		UIScrollList scrolist = mingesai.Find("scrolist").GetComponent(typeof(UIScrollList)) as UIScrollList;
		
		scrolist.ClearList(true);
		// Cleared together with the scroll list so that both stay in step, one radio per row.
		listMingesaiRadio.Clear();
		
		if(res.seas == null)
			return;
		

		foreach(var value in res.seas)
		{
			// Caches every sea's union name for later dialogs. Entries with id -1 are stored too.
			dictUnionName[value.belongsUnionId] = value.belongsUnionName;

			if(value.battleLeaderId == Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID)
			{
				// This method only sets the flag. It is cleared in UnionBattleSeaChangeNotify,
				// ControlJuesai and SingleBattlePanel.
				isInShoulei = true;
			}
			GameObject go = Instantiate(item) as GameObject;
			go.transform.localScale = Vector3.one;
			UIRadioBtn uirb = go.GetComponent(typeof(UIRadioBtn)) as UIRadioBtn;
			uirb.Value = false;
			listMingesaiRadio.Add(uirb);
			SpriteText gonghuiText = go.transform.Find("gonghui").GetComponent(typeof(SpriteText)) as SpriteText;
			SpriteText haiyerContent = go.transform.Find("haiyu").GetComponent(typeof(SpriteText)) as SpriteText;
			SpriteText leizhuText = go.transform.Find("leizhu").GetComponent(typeof(SpriteText)) as SpriteText;

			// chakan requests details of its own sea, read back from the button's Data. The reply
			// fills dialogSeaInfo.
			UIButton chakan = go.transform.Find("chakan").GetComponent(typeof(UIButton)) as UIButton;
			chakan.Data = value;
			chakan.SetValueChangedDelegate((IUIObject obj) =>{
				BI_UnionBattle_Seas_Mes mes = obj.Data as BI_UnionBattle_Seas_Mes;
				Debug.Log("df");
				NetSender.Instance.C2GS_UnionBattle_Get_Seas_Req(mes.seasId);
			});

			UIButton gonglei = go.transform.Find("gonglei").GetComponent(typeof(UIButton)) as UIButton;
			gonglei.Data = value;

			gonglei.SetValueChangedDelegate((IUIObject obj) => {
				BI_UnionBattle_Seas_Mes mes = obj.Data as BI_UnionBattle_Seas_Mes;
				// gongleiCD is shared with the knockout seat buttons, so any contend request
				// blocks both kinds for 3 seconds. Example: last request at 10.0 and tap at 11.4
				// give (int)(3 - 1.4) = 1 second in the dialog.
				if(Time.time - gongleiCD < 3)
				{
					int time = (int)(3 - (Time.time - gongleiCD));
					string seaName = mes.seasName;
					Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((GUIDialog gui)=> {
						gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
						gui.SetDialogType(EDialogType.SOCIATY_BATTLE_MINGESAI_PREPARE, new object[]{time, seaName});
					},EDialogStyle.DialogOk);
					
					return;
				}

				NetSender.Instance.C2GS_UnionBattle_Contend_Req(mes.seasId);
				// The cooldown starts only when a request is actually sent; blocked taps do not
				// extend it.
				gongleiCD = Time.time;
			});
			// Both buttons start in their hidden form. The selection code below and the radio tap
			// handler then choose which to show.
			BtnVisible(chakan, false);
			BtnVisible(gonglei, false);

			MingeSaiRadioData dataRadio = new MingeSaiRadioData();
			dataRadio.btnChakan = chakan;
			dataRadio.btnGonglei = gonglei;
			dataRadio.gonghui = gonghuiText;
			dataRadio.haiyu = haiyerContent;
			dataRadio.leizhu = leizhuText;
			dataRadio.seaData = value;

			uirb.Data = dataRadio;
			// Taps on the radio go to the test overload taking ref POINTER_INFO.
			uirb.SetInputDelegate(test);

			gonghuiText.Text = (value.belongsUnionId == -1 ? string.Empty : value.belongsUnionName);
			haiyerContent.Text = value.seasName;
			leizhuText.Text = (value.battleLeaderId == -1 ? string.Empty : value.battleLeaderName);

			// Each row is wrapped in a new container object with a UIListItemContainer before it
			// is added to the scroll list.
			GameObject container = new GameObject("container");
			UIListItemContainer co = (UIListItemContainer)container.AddComponent(typeof(UIListItemContainer));
			go.transform.parent = container.transform;
			go.transform.localPosition = Vector3.zero;
			scrolist.AddItem(co);

		}
		// A player holding a sea gets that sea's row selected. It shows chakan and the text-only
		// form of gonglei.
		if(isInShoulei)
		{
			foreach(UIRadioBtn uirb in listMingesaiRadio)
			{
				MingeSaiRadioData dataRadio = uirb.Data as MingeSaiRadioData;
				if(dataRadio.seaData.battleLeaderId != Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID)
				{
					continue;
				}
				uirb.Value = true;
				if(dataRadio.seaData.battleLeaderId != -1)
				{
					BtnVisible(dataRadio.btnChakan, true, false, 1);
				}				
				BtnVisible(dataRadio.btnGonglei, true, true);
				break;
			}
		}
		else if(listMingesaiRadio.Count > 0)
		{
			UIRadioBtn uirb = listMingesaiRadio[0];
			MingeSaiRadioData dataRadio = uirb.Data as MingeSaiRadioData;
			uirb.Value = true;
			if(dataRadio.seaData.battleLeaderId != -1)
			{
				BtnVisible(dataRadio.btnChakan, true, false, 1);
			}	
			if(PlayerIsSociatyLeader()&& dataRadio.seaData.battleLeaderId != Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID)
			{
				BtnVisible(dataRadio.btnGonglei, true);
			}
			else if(!PlayerIsSociatyLeader()) 
			{
				BtnVisible(dataRadio.btnGonglei, false);
			}
		}


		// Returns the view to the first row.
		scrolist.ScrollToItem(0, 0f);
	}

	/// 名额赛OR淘汰赛，前景按钮状态控制
	private void BtnVisible(UIButton btn, bool flag, bool textFlag = false, int btnType = 0)
	{
		Vector3 btnPos = btn.transform.localPosition;
		SpriteText text = btn.transform.Find("SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;
		Vector3 textPos =  text.transform.localPosition;

		if(flag)
		{
			if(!textFlag)
			{
				btn.transform.localPosition = new Vector3(btnPos.x, btnPos.y, -1);
				text.transform.localPosition = new Vector3(textPos.x, textPos.y, -0.5f);
				// btnType 0 gives the label used for gonglei. Any other value gives the label used
				// for chakan.
				if(btnType == 0)
				{
					text.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600030);
				}
				else
				{
					text.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600031);
				}
			}
			else
			{
				btn.transform.localPosition = new Vector3(btnPos.x, btnPos.y, +2);
				text.transform.localPosition = new Vector3(textPos.x, textPos.y, -3.5f);
				text.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600032);		
			}
		}
		else
		{
			btn.transform.localPosition = new Vector3(btnPos.x, btnPos.y, +2);
			text.transform.localPosition = new Vector3(textPos.x, textPos.y, -0.5f);
		}
	}
	#endregion

	#region 霸枪界面

	/// <summary>
	/// 霸枪名单列表
	/// </summary>
	public void ControlBaqiangmingdan(List <BI_UnionBattle_Union_Top_Mes>  list)
	{
		// Shows the baqiang list: one row per union with its sea name, and each union name is
		// cached for later dialogs.
		ControlTitle(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600008));

		SpriteText text1 = mingesai.Find("Info").GetComponent(typeof(SpriteText)) as SpriteText;
		text1.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600011);
		GameObject title = baqiangmingdan.Find("title").gameObject;
		GameObject item = baqiangmingdan.Find("item").gameObject;
		UIScrollList scrolist = baqiangmingdan.Find("scrolist").GetComponent(typeof(UIScrollList)) as UIScrollList;
		
		scrolist.ClearList(true);
		
		foreach(var value in list)
		{
			dictUnionName[value.unionId] = value.unionName;

			GameObject go = Instantiate(item) as GameObject;
			go.transform.localScale = Vector3.one;
			SpriteText text = go.transform.Find("text").GetComponent(typeof(SpriteText)) as SpriteText;
			
			// The sea and union names are joined by a fixed run of spaces in a single text.
			text.Text = value.seasName + "          " + value.unionName;
			
			scrolist.AddItem(go);
		}
		scrolist.ScrollToItem(0, 0f);
	}
	#endregion	

	#region 淘汰赛选择界面
	/// <summary>
	/// Per-seat state for the knockout panel. seatID 1 to 5 is set when created, and btn, btnText
	/// and mes are bound later by SingleBattlePanel.
	/// </summary>
	private class JuesaiSinglePanelData
	{
		public int seatID;
		public UIButton btn;
		public SpriteText btnText;
		public BI_UnionBattle_Knockout_Seats_Mes mes;
		public JuesaiSinglePanelData(int seatID)
		{
			this.seatID = seatID;
		}
	}
	/// <summary>
	/// Rebuilt by ControlJuesai with one entry per seat, 1 to 5. UnionBattleKnockoutSeatNotify
	/// reuses the buttons bound then.
	/// </summary>
	List<JuesaiSinglePanelData> listJuesaiPanelData = new List<JuesaiSinglePanelData>();

	/// <summary>
	/// Union id to name, filled from sea lists, baqiang lists, fight lists and sea change
	/// notifications. Dialog code reads it to name a union it only has an id for.
	/// </summary>
	Dictionary<int, string> dictUnionName = new Dictionary<int, string>();
	/// <summary>
	/// Builds the knockout seat panel. It sets the phase text and the VS line, binds five seat
	/// entries, then sets each seat button from whether the player holds a seat. Finally it stores
	/// againstId, which the seat buttons read when they send a request.
	/// </summary>
	public void ControlJuesai(GS2C_UnionBattle_Knockout_Get_Against_Res res)
	{
		SpriteText textInfo = juesai.Find("Info").GetComponent(typeof(SpriteText)) as SpriteText;
		// Only statuses 3, 5 and 7 change the info text. Other statuses leave it as it was.
		switch(taotaisaiIndex)
		{
		case 3:
			textInfo.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600054);
			break;
		case 5:
		   	textInfo.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600058);
			break;
		case 7:
		   	textInfo.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600059);
			break;
		}
		SpriteText wordvs = juesai.Find("PackedSprite2/VS").GetComponent(typeof(SpriteText)) as SpriteText;
		
		string text_left = string.Empty;
		string text_right = string.Empty;

		// A union id of -1 shows a fixed word-table text instead of a name.
		if(res.unionId1 == -1)
		{
			text_left = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600082);
		}
		else
		{
			text_left = res.unionName1;
		}
		
		if(res.unionId2 == -1)
		{
			text_right = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600082);
		}
		else
		{
			text_right = res.unionName2;
		}

		// BloodRed goes on the left name only when the player's sociaty is side 1; in every other
		// case it goes on the right name. Example: player sociaty 12 and unionId1 12 give a red
		// left name.
		if(res.unionId1 != -1 && res.unionId1 == Singleton<Globals>.Instance.MGameDataManager.MActorData.SociatyID)
		{
			wordvs.Text = GUIFontColor.BloodRed + text_left + GUIFontColor.NewColor6H + " VS " + GUIFontColor.NewColor3H + text_right;
		}
		else
		{
			wordvs.Text = GUIFontColor.NewColor3H + text_left + GUIFontColor.NewColor6H + " VS " + GUIFontColor.BloodRed + text_right;
		}
		

		UIButton btnBenlunduijue = juesai.Find("btnbenlunduijue").GetComponent(typeof(UIButton)) as UIButton;	
		// Sends Quit_Req with 2 and then asks for the fighting data, whose reply switches to
		// juesaizhankuang.
		btnBenlunduijue.SetValueChangedDelegate((IUIObject obj) => {
			NetSender.Instance.C2GS_UnionBattle_Quit_Req(2);
			NetSender.Instance.C2GS_UnionBattle_Knockout_Get_Fighting_Req();
		});
		
		listJuesaiPanelData.Clear();

		for(int i = 1; i < 6; i++)
		{
			JuesaiSinglePanelData data = new JuesaiSinglePanelData(i);
			listJuesaiPanelData.Add(data);
		}
		

		// Reset before the seats are drawn, so that SingleBattlePanel works out the player's seat
		// again from this reply alone.
		isInShoulei = false;
		foreach(var mes in res.seats)
		{
			SingleBattlePanel(mes.seatsId, mes, listJuesaiPanelData);
		}

		if(isInShoulei)
		{
			foreach(JuesaiSinglePanelData data in listJuesaiPanelData)
			{
				if(data.seatID != shouleiSeatID)
				{
					data.btn.gameObject.SetActiveRecursively(false);
				}
				else
				{
					data.btn.gameObject.SetActiveRecursively(true);
					data.btn.renderer.enabled = false;
					data.btn.collider.enabled = false;
					data.btnText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600032);

				}
			}
		}
		else
		{
			foreach(JuesaiSinglePanelData data in listJuesaiPanelData)
			{
				if(data.mes.belongsUnionId == Singleton<Globals>.Instance.MGameDataManager.MActorData.SociatyID)
				{
					data.btn.gameObject.SetActiveRecursively(false);
				}
				else
				{
					data.btn.gameObject.SetActiveRecursively(true);
					data.btn.renderer.enabled = true;
					data.btn.collider.enabled = true;
					data.btnText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600030);

				}
			}
		}
		
		// Stored last. Seat button handlers read this field when clicked, not when created, so
		// they always send the latest value.
		this.againstId = res.againstId;
	}

	/// mes == null 海域在PVE
	void SingleBattlePanel(int index, BI_UnionBattle_Knockout_Seats_Mes mes, List<JuesaiSinglePanelData> listData = null)
	{	
		Transform trans = null;
		
		// Seat numbers map to panels in the order PanelL2, PanelL1, Panel, PanelR1, PanelR2 for
		// seats 1 to 5.
		switch(index)
		{
		   	case 1:
				trans = juesai.Find("PanelL2");
				break;
			case 2:
				trans = juesai.Find("PanelL1");
				break;
			case 3:
				trans = juesai.Find("Panel");
				break;
			case 4:
				trans = juesai.Find("PanelR1");
				break;
			case 5:
				trans = juesai.Find("PanelR2");
				break;
		
		}
		

		PackedSprite bip = trans.Find("Avatar").GetComponent(typeof(PackedSprite)) as PackedSprite;
		GameObject blue = trans.Find("blue").gameObject;
		GameObject red = trans.Find("red").gameObject;

		UIButton btn = trans.Find("Button").GetComponent(typeof(UIButton)) as UIButton;

		SpriteText btnText = btn.transform.Find("SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;
		// The button is always activated here. Callers decide afterwards whether to hide it.
		btn.gameObject.SetActiveRecursively(true);

		if(listData != null)
		{
			foreach(JuesaiSinglePanelData data in listData)
			{
				if(data.seatID == index)
				{
					data.btn = btn;
					data.btnText = btnText;
					data.mes = mes;
					break;
				}
			}
		}


		
		// The click handler captures this call's mes, and the field againstId at click time. It
		// shares the 3-second gongleiCD with the sea buttons.
		btn.SetValueChangedDelegate((IUIObject obj) => {
			if(Time.time - gongleiCD < 3)
			{
				int time = (int)(3 - (Time.time - gongleiCD));
				
				Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((GUIDialog gui)=> {
					gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
					gui.SetDialogType(EDialogType.SOCIATY_BATTLE_JUESAI_PREPARE,
					                  	new object[]{ 
						time
					});
				},EDialogStyle.DialogOk);
				
				return;
			}

			NetSender.Instance.C2GS_UnionBattle_Knockout_Contend_Req(mes.seatsId, this.againstId);
			gongleiCD = Time.time;
		});

		SpriteText fightNum = trans.Find("dangqianshengchang").GetComponent(typeof(SpriteText)) as SpriteText;

		SpriteText noLeader = trans.Find("info").GetComponent(typeof(SpriteText)) as SpriteText;
		noLeader.gameObject.SetActiveRecursively(true);

		SpriteText tetLevel = trans.Find("level").GetComponent(typeof(SpriteText)) as SpriteText;
		SpriteText tetName = trans.Find("name").GetComponent(typeof(SpriteText)) as SpriteText;

		SpriteText arenaText = trans.Find("tiantipaiming").GetComponent(typeof(SpriteText)) as SpriteText;

		// A leader id of -1 means the seat is empty. It gets n/a texts and the info label, and its
		// button is enabled and shown.
		if(mes.battleLeaderId == -1)
		{
			bip.gameObject.SetActiveRecursively(false);

			blue.SetActiveRecursively(false);
			red.SetActiveRecursively(false);

			fightNum.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600035) + " n/a";

			noLeader.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000064);

			tetLevel.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20600032) + " n/a";
			tetName.Text = "N/A";

			arenaText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600034) + " n/a";

			btn.collider.enabled = true;
			btn.renderer.enabled = true;
			btnText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600030);

		}
		else
		{
			bip.gameObject.SetActiveRecursively(true);
			bip.PlayAnim(mes.battleLeaderImage);


			// Red marks a seat held by the player's own sociaty, and blue any other.
			if(mes.belongsUnionId == Singleton<Globals>.Instance.MGameDataManager.MActorData.SociatyID)
			{
				red.SetActiveRecursively(true);
				blue.SetActiveRecursively(false);
			}
			else
			{
				red.SetActiveRecursively(false);
				blue.SetActiveRecursively(true);
			}


			fightNum.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600035) + mes.winNumber;

			noLeader.gameObject.SetActiveRecursively(false);

			tetLevel.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20600032) + mes.battleLeaderDegree;
			tetName.Text = mes.battleLeaderName;

			arenaText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600034) + mes.battleLeaderArenaTop;
			
			
			// Runs before the holding check below. If the player held this seat and now someone
			// else does, the flags are cleared and a dialog names the new holder and their cached
			// union.
			if(isInShoulei && mes.seatsId == shouleiSeatID && mes.battleLeaderId != Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID)
			{
				isInShoulei = false;
				shouleiSeatID = -1;
				
				Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((GUIDialog gui)=> {
					gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
					string gongneng = string.Empty;
					if(dictUnionName.ContainsKey(mes.belongsUnionId))
					{
						gongneng = dictUnionName[mes.belongsUnionId];
					}
					gui.SetDialogType(EDialogType.SOCIATY_BATTLE_JUESAI_SHOULEI_SHIBAI, new object[]{mes.battleLeaderName, gongneng});
				},EDialogStyle.DialogOk);
			}
			// The player leading this seat marks it as the held seat. The seat button code then
			// uses this to leave only this seat's label showing.
			if(mes.battleLeaderId == Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID)
			{
				isInShoulei = true;
				shouleiSeatID = mes.seatsId;
				
			}
		}
	}

	#endregion

	#region 淘汰赛战况界面
	/// <summary>
	/// One row of the fight list. mes keeps the fight's data so that
	/// UnionBattleKnockoutFightingNotify can find the row by againstId.
	/// </summary>
	public class Zhangkuang
	{
		public GameObject obj;
		public BI_UnionBattle_Knockout_Against_Mes mes;
		public SpriteText name1;
		public SpriteText count1;
		public SpriteText name2;
		public SpriteText count2;
	}
	/// <summary>
	/// Rows created by ControlJuesaizhankuang. They are destroyed and rebuilt on each call.
	/// </summary>
	List<Zhangkuang> listZhangkuang = new List<Zhangkuang>();
	/// <summary>
	/// Rebuilds the fight list panel. It sets the bottom button and the phase texts, destroys the
	/// previous rows, and creates one row per fight.
	/// </summary>
	public void ControlJuesaizhankuang(List <BI_UnionBattle_Knockout_Against_Mes>  list)
	{
		/// 战况条信息
		SpriteText info = juesaizhankuang.Find("Info").GetComponent(typeof(SpriteText)) as SpriteText;
		SpriteText title = juesaizhankuang.Find("title").GetComponent(typeof(SpriteText)) as SpriteText;
		SpriteText textWin = juesaizhankuang.Find("textWin").GetComponent(typeof(SpriteText)) as SpriteText;
		// Cleared first; only status 8 can put a result text here.
		textWin.Text = string.Empty;

		UIButton btnFanhui = juesaizhankuang.Find("btnBenfangzhanchang").GetComponent(typeof(UIButton)) as UIButton;
		ControlZhuangkuangBtn(btnFanhui, list);

		// Statuses 3 and 4 share one title word, as do 5 and 6, and 7 and 8. Odd statuses use one
		// sub-title and even statuses another. Other statuses leave the texts as they were.
		switch(taotaisaiIndex)
		{
		   	case 3:
			   	ControlTitle(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600053));
				info.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600070);
				title.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600071);
				break;
			case 4:
				ControlTitle(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600053));
				info.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600070);
				title.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600075);
				break;
			case 5:
			   	ControlTitle(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600057));
				info.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600070);
				title.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600071);
				break;
			case 6:
				ControlTitle(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600057));
				info.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600070);
				title.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600075);
				break;
			case 7:
			   	ControlTitle(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600081));
				info.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600073);
				title.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600071);
				break;
			case 8:
			   	ControlTitle(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600081));
				info.gameObject.SetActiveRecursively(false);
				title.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600075);

				string guldName = string.Empty;
				
				foreach(BI_UnionBattle_Knockout_Against_Mes mes in list)
				{
					// At status 8, the first fight where one side has 3 or more seats and the
					// other side has an id above 0 supplies the winner's name for the result text.
					if(mes.unionSeatsNumber1 >= 3 && mes.unionId2 > 0)
					{
						
						guldName = mes.unionName1;
						break;
					}
					else if(mes.unionSeatsNumber2 >= 3 && mes.unionId1 > 0)
					{
						
						guldName = mes.unionName2;
						break;
					}
				}
				
				if(guldName != string.Empty)
				{
					textWin.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600076), guldName);
				}

				// If no such fight exists, a fight whose other side id is 0 or less picks a
				// different result text, which takes no name.
				if(guldName == string.Empty)
				{
					foreach(BI_UnionBattle_Knockout_Against_Mes mes in list)
					{
						if(mes.unionSeatsNumber1 >= 3 && mes.unionId2 <= 0)
						{
							
							guldName = mes.unionName1;
							break;
						}
						else if(mes.unionSeatsNumber2 >= 3 && mes.unionId1 <= 0)
						{
							
							guldName = mes.unionName2;
							break;
						}
					}
					
					if(guldName != string.Empty)
					{
						textWin.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600083));
					}
				}

				break; 
		}

		foreach(Zhangkuang zhang in listZhangkuang)
		{
			if(zhang.obj != null)
			{
				// Previous rows are destroyed immediately so that the new rows do not overlap
				// them.
				DestroyImmediate(zhang.obj);
			}
		}
		listZhangkuang.Clear();


		// The template row stays in place and each copy is parented next to it.
		Transform zhangkuangPreb = juesaizhankuang.Find("item");
		Vector3 initZhangkuangPos = zhangkuangPreb.transform.localPosition;
		Vector3 space = new Vector3(0, 30f, 0);
		int zhangnumber = list.Count;
		int index = 0;
		foreach(var mes in list)
		{
			// Both sides are cached, including entries with id -1.
			dictUnionName[mes.unionId1] = mes.unionName1;
			dictUnionName[mes.unionId2] = mes.unionName2;

			GameObject go = Instantiate(zhangkuangPreb.gameObject) as GameObject;
			go.transform.parent = zhangkuangPreb.transform.parent;
			// Rows go downwards in steps of 30 from half the total height above the template.
			// Example with 4 fights: the offset is 120 / 2 = 60, so rows sit at +60, +30, 0 and
			// -30; with 3 fights they sit at +45, +15 and -15.
			go.transform.localPosition = space * zhangnumber / 2 + initZhangkuangPos - space * index++;

			SpriteText count1 = go.transform.Find("count1").GetComponent(typeof(SpriteText)) as SpriteText;
			SpriteText count2 = go.transform.Find("count2").GetComponent(typeof(SpriteText)) as SpriteText;
			SpriteText name1 = go.transform.Find("name1").GetComponent(typeof(SpriteText)) as SpriteText;
			SpriteText name2 = go.transform.Find("name2").GetComponent(typeof(SpriteText)) as SpriteText;

			go.transform.localScale = Vector3.one;

			// Same colouring rules as UnionBattleKnockoutFightingNotify, so rows built here and
			// rows updated later look the same.
			if(mes.unionId1 == -1)
			{
				name1.Text = GUIFontColor.NewColor6H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600082);
				count1.Text = " ";
			}
			else
			{
				string prefic = string.Empty;
                if (mes.unionSeatsNumber1 >= 3)
                {
                    prefic = GUIFontColor.NewColor8H;
                }
                else if (mes.unionSeatsNumber2 >= 3)
                {
                    prefic = GUIFontColor.NewColor9H;
                }
                else
                {
                    prefic = GUIFontColor.NewColor12H;
                }
				name1.Text = prefic + mes.unionName1;
                count1.Text = prefic + mes.unionSeatsNumber1 + Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000063);
			}

			if(mes.unionId2 == -1)
			{
				name2.Text = GUIFontColor.NewColor6H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600082);
				count2.Text = " ";
			}
			else
			{
				string prefic = string.Empty;
                if (mes.unionSeatsNumber2 >= 3)
                {
                    prefic = GUIFontColor.NewColor8H;
                }
                else if (mes.unionSeatsNumber1 >= 3)
                {
                    prefic = GUIFontColor.NewColor9H;
                }
                else
                {
                    prefic = GUIFontColor.NewColor12H;
                }
				name2.Text = prefic + mes.unionName2;
                count2.Text = prefic + mes.unionSeatsNumber2 + Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000063);
			}
			
			Zhangkuang zhang = new Zhangkuang();
			zhang.count1 = count1;
			zhang.count2 = count2;
			zhang.mes = mes;
			zhang.name1 = name1;
			zhang.name2 = name2;
			zhang.obj = go;

			listZhangkuang.Add(zhang);
		}
	}

	/// <summary>
	/// Sets the bottom button from taotaisaiIndex. At statuses 3, 5 and 7 it shows only if the
	/// player's sociaty is in some fight; 4 and 6 hide it; 8 always shows it. Any other status
	/// leaves it unchanged.
	/// </summary>
	public void ControlZhuangkuangBtn(UIButton btn, List<BI_UnionBattle_Knockout_Against_Mes> list)
	{
		SpriteText text = btn.transform.Find("SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;
		switch (taotaisaiIndex) 
		{
		case 3:
		case 5:
		case 7:
			int id = Singleton<Globals>.Instance.MGameDataManager.MActorData.SociatyID;
			btn.gameObject.SetActiveRecursively(false);
			foreach(BI_UnionBattle_Knockout_Against_Mes mes in list)
			{
				if(mes.unionId1 == id || mes.unionId2 == id)
				{
					btn.gameObject.SetActiveRecursively(true);
					text.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText("24600072");
					break;
				}
			}
			break;
		case 4:
		case 6:
			btn.gameObject.SetActiveRecursively(false);
			break;
		case 8:
			btn.gameObject.SetActiveRecursively(true);
			text.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText("24600077");
			break; 
		}

		// The handler reads taotaisaiIndex when clicked. At 8 it asks for the ranking and the
		// reward; otherwise it sends Quit_Req with 3 and asks for the seat panel data.
		btn.SetValueChangedDelegate((IUIObject obj) => {
			if(taotaisaiIndex == 8)
			{
				NetSender.Instance.C2GS_UnionBattle_Get_History_Player_Top_Req();
				NetSender.Instance.C2GS_UnionBattle_Get_Reward_Req();
			}
			else
			{
				NetSender.Instance.C2GS_UnionBattle_Quit_Req(3);
				NetSender.Instance.C2GS_UnionBattle_Knockout_Get_Against_Req();
			}
		});
	}
	#endregion

	/// <summary>
	/// 特定文本设定
	/// </summary>
	/// <param name="text">文本</param>
	private void ControlTitle(string text)
	{
		// Every panel shares this one title label under the window root, so each Control method
		// sets it again.
		SpriteText titleText = (SpriteText)_mGonghuizhanUI.Find("CustomRoot/TitleBG/SpriteText").GetComponent(typeof(SpriteText));
		titleText.Text = text;
	}

	/// <summary>
	/// Shows or hides the countdown bar. StopAllCoroutines runs first so that only one countdown
	/// runs, and it stops every coroutine on this component. When the bar is visible but time is 0
	/// or less, no new countdown starts and the text keeps its last value.
	/// </summary>
	private void ControlTimeDeadline(bool isVisible, int time = -1, int continueTime = -1, EventTimeEnd del = null)
	{
		StopAllCoroutines();

		GameObject timeDeadline = _mGonghuizhanUI.Find("CustomRoot/TimeDeadline").gameObject;
		if(!isVisible)
		{
			timeDeadline.SetActiveRecursively(false);
			return;
		}
		else
		{
			if(!timeDeadline.active)
			{
				timeDeadline.SetActiveRecursively(true);
			}
		}

		if(time > 0)
		{
			this.timeDead = time;
			this.continueTimeS = continueTime;
			StartCoroutine(TimeControl(del));
		}
	}

	/// <summary>
	/// Once a second it updates the bar and text, then counts timeDead down by one. The bar value
	/// is elapsed over total; example: total 600 and 450 remaining give 0.25.
	/// </summary>
	IEnumerator TimeControl(EventTimeEnd e)
	{
		GameObject go = _mGonghuizhanUI.Find("CustomRoot/TimeDeadline").gameObject;
		
		SpriteText textDiscript = go.transform.Find("SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;

		UIProgressBar bar = go.transform.Find("Bar").GetComponent(typeof(UIProgressBar)) as UIProgressBar;

		while(timeDead > 0)
		{
			bar.Value = (continueTimeS - timeDead) / continueTimeS;
			// Whole hours are rounded down; below one hour, minutes are rounded up. Example: 5400
			// s shows 1 with the hour word; 3599 s shows 60 and 61 s shows 2 with the minute word.
			int hour = Mathf.FloorToInt(timeDead / 3600);
			if(hour > 0)
			{
				textDiscript.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24400013), hour) 
					+ Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000061);
			}
			else
			{
				int minute = Mathf.CeilToInt(timeDead / 60);
				textDiscript.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24400013), Mathf.CeilToInt(timeDead / 60)) 
					+ Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000062);
			}
			timeDead--;
			yield return new WaitForSeconds(1);
		}

		// At zero the bar is filled and the end text is set. The callback, if one was given, runs
		// before the coroutines are stopped.
		if(timeDead <= 0)
		{
			bar.Value = 1;
			textDiscript.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000060);
			if(e != null)
				e();
			StopAllCoroutines();
		}
	}

	/// <summary>
	/// Brings the window back by resetting x to 0 while keeping y and z, then turns the main camera
	/// off. Before InitializeGUI it does nothing.
	/// </summary>
	public void Resume()
	{
		if(this._mGonghuizhanUI != null)
		{
			Vector3 pos = this._mGonghuizhanUI.transform.localPosition;
			this._mGonghuizhanUI.transform.localPosition = new Vector3(0, pos.y, pos.z);

			this.isOutOfCamera = false;
			Singleton<Globals>.Instance.MGUIManager.EnableDisableMainCamera(false);
		}
	}

	/// <summary>
	/// Hides the window by moving it to x = 100000 rather than deactivating it. The main camera is
	/// turned back on.
	/// </summary>
	private void CloseUI()
	{
		this.isOutOfCamera = true;
		Singleton<Globals>.Instance.MGUIManager.EnableDisableMainCamera(true, true);
		Vector3 pos = this._mGonghuizhanUI.transform.localPosition;
		this._mGonghuizhanUI.transform.localPosition = new Vector3(100000, pos.y, pos.z);
	}
	
	/// <summary>
	/// Closing sends Quit_Req with 4 and only moves the window out of view; its state stays for the
	/// next Resume.
	/// </summary>
	public override void Close()
	{
		NetSender.Instance.C2GS_UnionBattle_Quit_Req(4);
		this.CloseUI();
	}

	/// <summary>
	/// Widgets and sea data of one mingesai row, stored as the row radio's Data. seaData is the
	/// same object as the row buttons' Data.
	/// </summary>
	public class MingeSaiRadioData
	{
		public SpriteText gonghui;
		public SpriteText haiyu;
		public SpriteText leizhu;

		public UIButton btnChakan;
		public UIButton btnGonglei;

		public BI_UnionBattle_Seas_Mes seaData;
	}

	/// <summary>
	/// One radio per sea, in reply order. Rebuilt only by ControlMingesai.
	/// </summary>
	List<UIRadioBtn> listMingesaiRadio = new List<UIRadioBtn>();
	
	/// <summary>
	/// Whether the player currently holds a sea in mingesai or a seat in the knockout; both phases
	/// share this flag.
	/// </summary>
	bool isInShoulei = false;
	int againstId = -1;
	private void test()
	{
		
	}
	/// <summary>
	/// Tap handler for the sea radios; other input events are ignored. In one pass it deselects any
	/// selected row and hides its buttons, then selects the tapped row. A tapped row that was
	/// already selected is therefore cleared and selected again in the same pass.
	/// </summary>
	private void test(ref POINTER_INFO ptr)
	{
		if(ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
			return;
		
		UIRadioBtn uirb = (UIRadioBtn)ptr.targetObj;

		MingeSaiRadioData dataRB = uirb.Data as MingeSaiRadioData;
		
		foreach(UIRadioBtn uir in listMingesaiRadio)
		{
			MingeSaiRadioData data = uir.Data as MingeSaiRadioData; 
			if(uir.Value)
			{
				uir.Value = false;
				BtnVisible(data.btnChakan, false);
				BtnVisible(data.btnGonglei, false);
			}
			
			if(uir ==  uirb)
			{
				uir.Value = true;
				// chakan appears with its own label whenever the sea has a leader.
				if(dataRB.seaData.battleLeaderId != -1)
				{
					BtnVisible(data.btnChakan, true, false, 1);
				}				
				// gonglei has three outcomes. The normal form appears for a sociaty leader who
				// holds no sea, on a sea led by someone else. The text-only form appears for a
				// sociaty leader on the sea they lead. Otherwise it is hidden.
				if(!isInShoulei && PlayerIsSociatyLeader() && dataRB.seaData.battleLeaderId != Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID)
				{
					BtnVisible(data.btnGonglei, true);
				}
				else if(PlayerIsSociatyLeader() && dataRB.seaData.battleLeaderId == Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID)
				{
					BtnVisible(data.btnGonglei, true, true);
				}
				else
				{
					BtnVisible(data.btnGonglei, false);
				}
			}
		}
	}

	/// <summary>
	/// Seat number the player holds in the knockout, or -1. Set and cleared only in
	/// SingleBattlePanel.
	/// </summary>
	int shouleiSeatID = -1;

	/// <summary>
	/// Last phase status from the server, or -1 before any reply.
	/// </summary>
	int taotaisaiIndex = -1;

	/// <summary>
	/// Time of the last contend request. Starting at -999 lets the first tap pass the 3-second
	/// check.
	/// </summary>
	float gongleiCD = -999;

	#endregion


}
