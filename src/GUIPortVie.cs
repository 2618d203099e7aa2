/*
 * Runs the port-contest battle window. Awake caches the child widgets, and InitializeGUI attaches
 * the window to the GUI camera and registers it as sPortVie on the port-vie manager, which lets
 * the manager call its update methods. On entry, FirstEnterVieData sets the inspire and order
 * counters, applies any join cooldown still running, and fills the panels through UpdatePanelData
 * from data the manager holds. After each fight, BattleAnimationEnd logs the player's own result
 * and either switches the shared battle button to stop mode or locks it for a cooldown. Button
 * presses reach ButtonUpDelegate through the enum stored in each button's Data, and Close drops
 * the wealth subscription.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIPortVie : GUIWindowForm
{
	/// <summary>
	/// Each value is written into a button's Data and cast back in ButtonUpDelegate.
	/// btnInsertBattle and btnStopBattle both belong to the same button; SetBtnBattleState swaps
	/// its Data between them.
	/// </summary>
	public enum EButtonType
	{
		btnClose,
		btnIngotWard,
		btnMoneyWard,
		btnBattleOrder,
		btnInsertBattle,
		btnStopBattle
	}
	
	/// <summary>
	/// Selects which panel UpdatePlayerScrollList fills: Alliance means scrollAlliance (left) and
	/// Axis means scrollAxis (right). When portCampId is 1, UpdatePanelData passes the opposite
	/// camp's players to each panel.
	/// </summary>
	public enum ECampType
	{
		Alliance,
		Axis
	}

	/// <summary>
	/// Template cloned for every row added to the roster, feed and personal result lists.
	/// </summary>
	public SpriteText textPreb;
	int maxInfo = 30;
	
	//冷却时间
	float coolingEndTime = 0;
	bool isTimeGoing = false;
	
	/// <summary>
	/// Created by RegisterMoneyChange during InitializeGUI and released in Close. Because of the
	/// _mIsLoaded guard there is one subscription per loaded window.
	/// </summary>
	ISubscriber _mInfoUpdate;
	
	/// <summary>
	/// InitView is skipped outside play mode or before the GUI manager exists. In that case every
	/// widget field stays null, and later updates would fail.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		if (!Application.isPlaying || null == Singleton<Globals>.Instance.MGUIManager)
		{
			return;
		}
		InitView();
	}
	
	/// <summary>
	/// Runs only once per instance because of _mIsLoaded. The widgets used here (the battle button
	/// and the self-result list) come from InitView, so Awake must already have run.
	/// </summary>
	public override void InitializeGUI()
	{
		if (_mIsLoaded)
		{
			return;
		}
		
		_mIsLoaded = true;
		
		{
			_mPortVieUI = gameObject.transform;
			_mPortVieUI.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
			_mPortVieUI.localPosition = new Vector3(0, 0, 800);
			
			GUILevel = 15;
			Singleton<Globals>.Instance.MPortVieManager.sPortVie = this;
			
			// The subscription must exist before NotifyWorthUpdate fires. Otherwise the diamond
			// and money labels stay empty until the next wealth change.
			RegisterMoneyChange();
			Singleton<Globals>.Instance.MGameDataManager.MActorData.NotifyWorthUpdate();
			SetBtnBattleState(EButtonType.btnInsertBattle);
			scrollSelfBattleInfo.ClearList(true);
		}
	}
	
	#region 窗口界面
	Transform _mPortVieUI;
	
	PackedSprite allianceIcon;
	PackedSprite axisIcon;
	SpriteText BattleInfo;
	SpriteText FighterName;
	SpriteText FortInfo;
	SpriteText PortName;
	SpriteText TimeLeft;
	SpriteText YourName;
	SpriteText TextAttack; //进攻框文字
	SpriteText TextDefense;//防守框文字
	SpriteText TextAlliance;
	SpriteText TextAxis;
	
	Vector3	prAllianceLocalPosition;
	Vector3 prAxisLocalPosition;

	UIScrollList	scrollAlliance;//同盟列表框
	UIScrollList	scrollAxis;//轴心列表框
	UIScrollList	scrollAllBattleInfo;//全区战况框
	UIScrollList	scrollSelfBattleInfo;//个人战况框
	
	UIButton btnIngotWard;//元宝鼓舞按钮
	UIButton btnMoneyWard;//金钱鼓舞按钮
	SpriteText textWard;
	UIButton btnBattleOrder;//下达军令按钮
	SpriteText textOrder;
	UIButton btnInsertBattle;//开始战斗按钮
	SpriteText textBattleInsert;//无法加入战场文本
	SpriteText cTextDiamond, cTextMoney;
	UIButton btnChat;
	Bubble mChatBubble;

	/// <summary>
	/// Index of the next winTops entry for WinningStreak to show. Each refresh advances it and
	/// wraps it to 0, so repeated refreshes rotate through the streak list one entry at a time.
	/// </summary>
	int pointerListWinTop;//记录上一条显示的连胜
	#endregion
	#region 初始化界面控件
	/// <summary>
	/// Finds children by fixed names under CustomRoot and FormRoot. Any renamed or missing child
	/// throws here. Labels come from word-table ids, and member counts start at 0 until the first
	/// UpdatePanelData.
	/// </summary>
	public void InitView()
	{
		_mCloseBtn.Data = EButtonType.btnClose;
		_mCloseBtn.SetValueChangedDelegate(ButtonUpDelegate);
		
		var customRoot = transform.FindChild("CustomRoot");
		
		//同盟部分
		GameObject AlliancePackageBk = customRoot.Find("BackGround7PackageL").gameObject;
		TextAttack = AlliancePackageBk.transform.FindChild("TextAttack").GetComponent<SpriteText>();
		TextAttack.Text = GUIFontColor.NewColor8H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600039);//进攻方：同盟
		TextAlliance = AlliancePackageBk.transform.FindChild("TextAlliance").GetComponent<SpriteText>();
		TextAlliance.Text = GUIFontColor.NewColor6H + string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600001), 0);//战场成员(-/-)
		scrollAlliance = AlliancePackageBk.transform.FindChild("ScrollList").GetComponent<UIScrollList>();
		scrollAlliance.ClearList(true);
		scrollAlliance.clipWhenMoving = true;
		
		//轴心部分
		GameObject AxisPackageBk = customRoot.Find("BackGround7PackageR").gameObject;
		TextDefense = AxisPackageBk.transform.FindChild("TextDefense").GetComponent<SpriteText>();
		TextDefense.Text = GUIFontColor.NewColor8H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600040);
		TextAxis = AxisPackageBk.transform.FindChild("TextAxis").GetComponent<SpriteText>();
		TextAxis.Text = GUIFontColor.NewColor6H + string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600002), 0);
		scrollAxis = AxisPackageBk.transform.FindChild("ScrollList").GetComponent<UIScrollList>();
		scrollAxis.ClearList(true);
		scrollAxis.clipWhenMoving = true;
		
		//全服战况
		GameObject BattleInfoBk = customRoot.Find("BackGround7PackageM").gameObject;
		
		GameObject BattleInfoTitleBk = BattleInfoBk.transform.Find("BackGround8Package1").gameObject;
		BattleInfo = BattleInfoTitleBk.transform.Find("TextGroup").FindChild("BattleInfo").GetComponent<SpriteText>();//连胜播报		
		FighterName = BattleInfoTitleBk.transform.Find("TextGroup").FindChild("FighterName").GetComponent<SpriteText>(); //名称
		FortInfo = BattleInfoTitleBk.transform.Find("TextGroup").FindChild("FortInfo").GetComponent<SpriteText>();
		PortName = BattleInfoTitleBk.transform.Find("TextGroup").FindChild("PortName").GetComponent<SpriteText>();
		TimeLeft = customRoot.FindChild("TimeLeft").GetComponent<SpriteText>();
		SpriteText VS = BattleInfoTitleBk.transform.Find("TextGroup").FindChild("VS").GetComponent<SpriteText>();
		VS.SetColor(Color.red);
		YourName = BattleInfoTitleBk.transform.Find("TextGroup").FindChild("YourName").GetComponent<SpriteText>();
		allianceIcon = BattleInfoTitleBk.transform.Find("TextGroup").FindChild("AllianceIcon").GetComponent<PackedSprite>();
		axisIcon = BattleInfoTitleBk.transform.Find("TextGroup").FindChild("AxisIcon").GetComponent<PackedSprite>();
		// The starting icon positions are saved so UpdatePanelData can swap the two icons when
		// portCampId is 1.
		prAllianceLocalPosition = allianceIcon.transform.localPosition;
		prAxisLocalPosition = axisIcon.transform.localPosition;

		scrollAllBattleInfo = BattleInfoBk.transform.FindChild("ScrollList").GetComponent<UIScrollList>();
		scrollAllBattleInfo.ClearList(true);
		
		//个人战况
		GameObject SelfBattleInfoBk = BattleInfoBk.transform.Find("BackGround8Package3").gameObject;
		scrollSelfBattleInfo = SelfBattleInfoBk.transform.FindChild("ScrollList").GetComponent<UIScrollList>();
		scrollSelfBattleInfo.ClearList(true);
		// Personal result rows can contain a line break, so this list gets its own spacing.
		scrollSelfBattleInfo.itemSpacing = 20;
		scrollSelfBattleInfo.clipWhenMoving = true;
		
		//元宝鼓舞
		btnIngotWard = customRoot.FindChild("BtnIngotWard").GetComponent<UIButton>();
		btnIngotWard.Data = EButtonType.btnIngotWard;
		btnIngotWard.Text = GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600004);//元宝鼓舞
		btnIngotWard.SetValueChangedDelegate(ButtonUpDelegate);
		
		//金钱鼓舞
		btnMoneyWard = customRoot.FindChild("BtnMoneyWard").GetComponent<UIButton>();
		btnMoneyWard.Data = EButtonType.btnMoneyWard;
		btnMoneyWard.Text = GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600003);//金钱鼓舞
		btnMoneyWard.SetValueChangedDelegate(ButtonUpDelegate);
		
		//下达军令
		btnBattleOrder = customRoot.FindChild("BtnBattleOrder").GetComponent<UIButton>();
		btnBattleOrder.Data = EButtonType.btnBattleOrder;
		btnBattleOrder.Text = GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600005);//下达军令
		btnBattleOrder.SetValueChangedDelegate(ButtonUpDelegate);
		
		//开始战斗
		btnInsertBattle = customRoot.FindChild("BtnBattleInsert").GetComponent<UIButton>();
		btnInsertBattle.Data = EButtonType.btnInsertBattle;
		btnInsertBattle.Text = GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600017);//加入战场
		btnInsertBattle.SetValueChangedDelegate(ButtonUpDelegate);
		
		textWard = customRoot.transform.FindChild("TextWard").GetComponent<SpriteText>();
		textWard.SetColor(GUIFontColor.ConvertColor(GUIFontColor.NewColor10H));
		textOrder = customRoot.transform.FindChild("TextOrder").GetComponent<SpriteText>();
		textOrder.SetColor(GUIFontColor.ConvertColor(GUIFontColor.NewColor10H));
		textBattleInsert = customRoot.transform.FindChild("TextBattleInfo").GetComponent<SpriteText>();
		textBattleInsert.SetColor(GUIFontColor.ConvertColor(GUIFontColor.NewColor8H));

		var formRoot = transform.FindChild("FormRoot");
		cTextDiamond = formRoot.Find("Icon_Diamond/SpriteText").GetComponent<SpriteText>();
		cTextMoney = formRoot.Find("MoneyIcon/SpriteText").GetComponent<SpriteText>();

		btnChat = customRoot.Find("BtnChat").GetComponent<UIButton>();
		// Opens the chat window on press. The bubble stays hidden until PopupChatBubble shows a
		// message.
		btnChat.SetValueChangedDelegate((obj) => {
			Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIChat>(gui => {
				gui.SetVisible(true);
			});
		});
		mChatBubble = btnChat.gameObject.GetComponentInChildren<Bubble>();
		mChatBubble.SetVisible(false);
	}

	/// <summary>
	/// The handler expects a PlayerData in args[0]. It rewrites both currency labels every time the
	/// worth-update event fires.
	/// </summary>
	void RegisterMoneyChange()
	{
		//同步金钱
		_mInfoUpdate = EventManager.Subscribe(PlayerDataPublisher.NAME + ":" + PlayerDataPublisher.EVENT_WORTH_UPDATE);
		_mInfoUpdate.Handler = (args) => {
			PlayerData player = (PlayerData)args[0];
			cTextDiamond.Text = GUIFontColor.NewColor1H + player.WealthData.GoldIngot + "";
			cTextMoney.Text = GUIFontColor.NewColor1H + player.GetMoneyFormattedText();
		};
	}

	#endregion
	#region 战场界面更新函数
	/// <summary>
	/// 初次进入界面
	/// </summary>
	/// <param name="enterRes">进入界面消息数据</param>
	public void FirstEnterVieData(sg.GS2C_PortContend_Enter_Res enterRes)
	{
		UpdateAwardData(1, enterRes.inspire);
		UpdateAwardData(2, enterRes.command);
		Singleton<Globals>.Instance.MPortVieManager.sPortVieRemainTime = enterRes.battleInfo.remainSecond;
		
		if (Singleton<Globals>.Instance.MPortVieManager.isVieFailCD)
		{
			// Subtracts the time elapsed since Close stored lastCDDate from the cooldown. The span
			// is divided by 1000 and rounded. For example, 10 left and a span of 4600 gives 10 - 5
			// = 5, so the button stays disabled. A span of 12000 gives -2, so the cooldown is
			// cleared and the button returns to join mode.
			float timeSpan = HelpUtil.GetTimeSpan(Singleton<Globals>.Instance.MPortVieManager.lastCDDate);
			Singleton<Globals>.Instance.MPortVieManager.vieFailCDTime -= Mathf.RoundToInt(timeSpan/1000.0f);
			if (Singleton<Globals>.Instance.MPortVieManager.vieFailCDTime > 0)
			{
				btnInsertBattle.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
			else
			{
				Singleton<Globals>.Instance.MPortVieManager.isVieFailCD = false;
				Singleton<Globals>.Instance.MPortVieManager.vieFailCDTime = 0;
				SetBtnBattleState(EButtonType.btnInsertBattle);
			}
		}
		else
		{
			SetBtnBattleState(EButtonType.btnInsertBattle);
		}
		
		Singleton<Globals>.Instance.MPortVieManager.VieTimerStart();
		UpdatePanelData();
		if (enterRes.battleInfo.portCampId == (int)Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.CampID)//本地阵营与进入港口战阵营相同则不显示军令信息
		{
			// Zero scale hides the controls without deactivating them. Nothing in this class
			// restores their scale.
			btnBattleOrder.transform.localScale = Vector3.zero;
			textOrder.transform.localScale = Vector3.zero;
		}
		if (Singleton<Globals>.Instance.MGameDataManager.MActorData.VipData.Level < 3)//vip3级以下不显示元宝鼓舞
		{
			btnIngotWard.transform.localScale = Vector3.zero;
		}
	}
	
	/// <summary>
	/// 战场部分动画结束
	/// </summary>
	public void BattleAnimationEnd()
	{
		SelfBattleInsert();
		UpdatePanelData();
		//结束战斗时，如果个人战斗结果中自己输了，那么按钮为加入战场，但不可再次点击。记CD时间在服务器回执10s后开始
		//如果自己赢了，则点击按钮为停战按钮（停止战斗）
		if (Singleton<Globals>.Instance.MPortVieManager.puSelfBattleResult != null
			&& Singleton<Globals>.Instance.MPortVieManager.puSelfBattleResult.battleResult == 1)//个人战斗结果赢了，则继续战斗
		{
			// A win keeps the player fighting: the button becomes Stop and the next fight is
			// requested at once.
			SetBtnBattleState(EButtonType.btnStopBattle);
			NetSender.Instance.RequestPortVieStartBattle();
		}
		else //否则按钮disable
		{
			// Any other case, including a null result, a draw (0) or a loss (-1), starts a
			// 10-second join cooldown on the manager.
			Singleton<Globals>.Instance.MPortVieManager.isVieFailCD = true;
			Singleton<Globals>.Instance.MPortVieManager.vieFailCDTime = 10;
			btnInsertBattle.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
	}
	
	/// <summary>
	/// 控制加入战场CD时间
	/// </summary>
	/// <param name="timeCD">cd时间</param>
	public void VieFailCDControl(int timeCD, bool isVieFailCD)
	{
		textBattleInsert.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600047), timeCD);//{0}秒后可加入战场
		if (!isVieFailCD)
		{
			SetBtnBattleState(EButtonType.btnInsertBattle);
		}
	}


	/// <summary>
	/// 更新整个窗体的信息
	/// </summary>
	public void UpdatePanelData()
	{
		if (Singleton<Globals>.Instance.MPortVieManager.sIsVieBattling)//战斗动画未播放完则先不更新界面
		{
			return;
		}
		if (Singleton<Globals>.Instance.MPortVieManager.puAllPlayerBattleInfo == null)
		{
			return;
		}
		
		sg.BI_PortContend_Mes portBattleInfo = Singleton<Globals>.Instance.MPortVieManager.puAllPlayerBattleInfo;
		FortInfo.Text = GUIFontColor.NewColor10H + string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600009), portBattleInfo.artilleryLevel, (portBattleInfo.artilleryAttackAdditional)).ToString();	//炮台等级{0}  攻击力+{1}%
		
		SeaAreaConfig.SeaAreaObject cSeaAreaObj = null;
    	Singleton<Globals>.Instance.MDataTableManager.GetConfig<SeaAreaConfig>().GetSeaAreaElement(portBattleInfo.seaId, out cSeaAreaObj);
		PortName.Text = GUIFontColor.NewColor6H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600008) + Singleton<Globals>.Instance.MDataTableManager.GetWordText(cSeaAreaObj.PortNameID);
		
		// A null role list counts as zero members.
		int allianceCampCount = 0;
		int axisCampCount = 0;
		if (portBattleInfo.axisCampRoles != null)
		{
			axisCampCount = portBattleInfo.axisCampRoles.Count;
		}
		if (portBattleInfo.alliesCampRoles != null)
		{
			allianceCampCount = portBattleInfo.alliesCampRoles.Count;
		}
		
		// Sets the headers, scores, member counts and rosters for each portCampId. For camp 1,
		// allied players go to the right panel and axis players to the left, and the two icons
		// swap positions. Camps 2 and 3 put allies on the left and axis on the right, and leave
		// the icons where they are. Any other id leaves these widgets unchanged.
		switch (portBattleInfo.portCampId)
		{
		case 1://同盟
			TextAttack.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600039);//进攻方：同盟
			TextDefense.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600040);//防守方：轴心
			FighterName.Text = GUIFontColor.NewColor9H + portBattleInfo.alliesFraction; 
			YourName.Text = GUIFontColor.NewColor9H + portBattleInfo.axisFraction;
			TextAlliance.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600002), axisCampCount).ToString();
			TextAxis.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600001), allianceCampCount).ToString();
			
			allianceIcon.transform.localPosition = prAxisLocalPosition;
			axisIcon.transform.localPosition = prAllianceLocalPosition;

			UpdatePlayerScrollList(portBattleInfo.alliesCampRoles, ECampType.Axis, GUIFontColor.NewColor5H);
			UpdatePlayerScrollList(portBattleInfo.axisCampRoles, ECampType.Alliance, GUIFontColor.NewColor7H);
			break;
		case 2://轴心
			TextAttack.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600039);
			TextDefense.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600040);
			FighterName.Text = GUIFontColor.NewColor9H + portBattleInfo.axisFraction; 
			YourName.Text = GUIFontColor.NewColor9H + portBattleInfo.alliesFraction;
			TextAlliance.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600001), allianceCampCount).ToString();
			TextAxis.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600002), axisCampCount).ToString();

			UpdatePlayerScrollList(portBattleInfo.alliesCampRoles, ECampType.Alliance, GUIFontColor.NewColor5H);
			UpdatePlayerScrollList(portBattleInfo.axisCampRoles, ECampType.Axis, GUIFontColor.NewColor7H);
			break;
		case 3://自由阵营
			TextAttack.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600039);
			// For camp 3, both headers use the same word id, 23600039.
			TextDefense.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600039);
			FighterName.Text = GUIFontColor.NewColor9H + portBattleInfo.axisFraction; 
			YourName.Text = GUIFontColor.NewColor9H + portBattleInfo.alliesFraction;
			TextAlliance.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600001), allianceCampCount).ToString();
			TextAxis.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600002), axisCampCount).ToString();

			UpdatePlayerScrollList(portBattleInfo.alliesCampRoles, ECampType.Alliance, GUIFontColor.NewColor5H);
			UpdatePlayerScrollList(portBattleInfo.axisCampRoles, ECampType.Axis, GUIFontColor.NewColor7H);
			break;
		}
		
		//全部玩家战况(倒序添加)
		int allBattleInfoCount = scrollAllBattleInfo.Count;
		int i = 0;
		// A reversed copy is used, so the list held by the manager keeps its stored order. Row i of
		// the list is then matched with entry i of the reversed copy.
		List<sg.BI_PortContend_Mes.BattlePublish> reversedPublishes = new List<sg.BI_PortContend_Mes.BattlePublish>(portBattleInfo.battlePublishes);
		reversedPublishes.Reverse();
		foreach(sg.BI_PortContend_Mes.BattlePublish item in reversedPublishes)
		{
			if (i >= allBattleInfoCount)
			{
				PlayerBattleInsert(item);
			}
			else
			{
				IUIListObject obj = scrollAllBattleInfo.GetItem(i);
				SpriteText itemText = obj.transform.Find("Text").GetComponent(typeof(SpriteText)) as SpriteText;
				UpdateTextValue(itemText, item);
			}
			i++;
		}
		// Scrolls to the last row after all updates, because PlayerBattleInsert adds rows without
		// scrolling.
		scrollAllBattleInfo.ScrollToItem(scrollAllBattleInfo.Count - 1, 0);
		
		//连胜消息
		WinningStreak(portBattleInfo.winTops);
	}
	
	/// <summary>
	/// 更新鼓舞类型数据
	/// </summary>
	/// <param name="type">type = 1: 鼓舞, type = 2,：命令</param>
	/// <param name="value">消耗的元宝</param>
	public void UpdateAwardData(int type, int value)
	{
		switch(type)
		{
		case 1: //鼓舞
			Singleton<Globals>.Instance.MPortVieManager.puVieDiamondInspire = value;
			textWard.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600006) + value;
			if (value >= 100)
			{
				btnIngotWard.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				btnMoneyWard.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
			else
			{
				btnIngotWard.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				btnMoneyWard.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			break;
		case 2:	//命令
			Singleton<Globals>.Instance.MPortVieManager.puVieDiamondOrder = value;
			textOrder.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600007) + value;
			if (value >= 100)
			{
				btnBattleOrder.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
			else
			{
				btnBattleOrder.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			break;
		}
	}
	
	/// <summary>
	/// 更新剩余倒计时
	/// </summary>
	public void UpdateRemainTime()
	{
		// Splits the seconds into hours, minutes and seconds, padding values under 10 with a zero.
		// For example, 3725 gives 1, 2 and 5, shown as 01:02:05. Hours above 99 show three digits.
		int remainTime = Singleton<Globals>.Instance.MPortVieManager.sPortVieRemainTime;
		int hour = remainTime/3600;
		int min = (remainTime - hour*3600)/60;
		int sec = (remainTime - hour*3600 - min*60);
		
		TimeLeft.Text = GUIFontColor.NewColor8H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600010) + " " + (hour>9?(""+hour):("0"+hour)) + ":" + (min>9?(""+min):("0"+min)) + ":" + (sec>9?(""+sec):("0"+sec));
	}

	/// <summary>
	/// Shows the text only when the bubble exists and its parent object is active, sized to the
	/// chat button.
	/// </summary>
	public void PopupChatBubble(string text)
	{
		if (mChatBubble != null && mChatBubble.ParentGameObject.active) {
			mChatBubble.PopupText(text, new Vector2(btnChat.width, btnChat.height));
		}
	}
	
	/// <summary>
	/// 更新玩家列表
	/// </summary>
	/// <param name="listRoles">玩家信息队列</param>
	/// <param name="iCampType">玩家所属阵营</param>
	/// <param name="iFontColor">玩家字体颜色</param>
	void UpdatePlayerScrollList(List<sg.BI_PortContend_Mes.RoleInfo> listRoles, ECampType iCampType, string iFontColor)
	{
		UIScrollList cScrollList = null;
		switch (iCampType)
		{
		case ECampType.Alliance:
			cScrollList = scrollAlliance;
			break;
		case ECampType.Axis:
			cScrollList = scrollAxis;
			break;
		}
		//直接相互替换，添加或删除
		if (listRoles == null)
		{
			listRoles = new List<sg.BI_PortContend_Mes.RoleInfo>();
		}
		int i = 0;
		foreach (sg.BI_PortContend_Mes.RoleInfo item in listRoles)
		{
			if (i >= cScrollList.Count)
			{
				SpriteText NewText = Instantiate(textPreb) as SpriteText;
				NewText.SetCharacterSize(18);
				NewText.name = "Text";
				GameObject NewUIListItemContainer = new GameObject("container");
				UIListItemContainer uiItemContainer = NewUIListItemContainer.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;
				NewText.transform.parent = uiItemContainer.transform;
				NewText.transform.localPosition = new Vector3(0f, 0f, 0f);
				NewText.Text = iFontColor + item.roleName;
				cScrollList.AddItem(uiItemContainer);
			}
			else
			{
				IUIListObject obj = cScrollList.GetItem(i);
				SpriteText itemText = obj.transform.Find("Text").GetComponent(typeof(SpriteText)) as SpriteText;
				itemText.Text = iFontColor + item.roleName;
			}
			i++;
		}
		// Removes surplus rows from the end so the indices still to be removed stay valid. For
		// example, 5 rows and 3 roles removes rows 4 and 3.
		for (int j = cScrollList.Count - 1; j >= listRoles.Count; j--)
		{
			cScrollList.RemoveItem(j, true);
		}
		cScrollList.ScrollToItem(0,0);
	}

	/// <summary>
	/// Appends one row per call and never reuses rows. It does nothing while the manager holds no
	/// personal result.
	/// </summary>
	public void SelfBattleInsert()
	{
		sg.BI_PortContend_Battle_Result_Mes info = Singleton<Globals>.Instance.MPortVieManager.puSelfBattleResult;
		if (info == null)
		{
			return;
		}
		
		SpriteText NewText = Instantiate(textPreb) as SpriteText;
		NewText.SetCharacterSize(18);
		NewText.Anchor = SpriteText.Anchor_Pos.Middle_Left;
		GameObject NewUIListItemContainer = new GameObject("container");
		UIListItemContainer uiItemContainer = NewUIListItemContainer.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;
		NewText.transform.parent = uiItemContainer.transform;
		// With the Middle_Left anchor, the -262 x offset lines the text up to the left edge of the
		// row.
		NewText.transform.localPosition = new Vector3(-262.0f, 0f, 0f);
		
		string strPK = string.Empty;
		string strName = string.Empty;
		// The opponent's name is coloured by opponentCampId. Ids other than 1 and 2 get no colour
		// prefix.
		switch(info.opponentCampId)
		{
		case 1:
			strName = GUIFontColor.NewColor5H;
			break;
		case 2:
			strName = GUIFontColor.NewColor7H;
			break;
		}
		// Each result code picks a template. Every template receives the colour, the bracketed
		// opponent name, a line break and the four reward values, and the streak template (used
		// when winNumber is above 1) also receives the win count. An unlisted code still adds a
		// row, but with empty text.
		switch (info.battleResult)
		{
		case 1:	
			if (info.winNumber > 1)
			{
				strPK = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600015);
				strPK = string.Format(strPK, new object[]{GUIFontColor.White, strName + "[" + info.opponentRoleName + "]" + GUIFontColor.White, info.winNumber, "\n", info.rewardHonor, info.rewardContribution, info.rewardFeat, info.rewardFraction});
			}
			else
			{
				strPK = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600014);
				strPK = string.Format(strPK, new object[]{GUIFontColor.White, strName + "[" + info.opponentRoleName + "]" + GUIFontColor.White, "\n", info.rewardHonor, info.rewardContribution, info.rewardFeat, info.rewardFraction});
			}
			break;
		case -1:
			strPK = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600016);
			strPK = string.Format(strPK, new object[]{GUIFontColor.White, strName + "[" + info.opponentRoleName + "]" + GUIFontColor.White, "\n", info.rewardHonor, info.rewardContribution, info.rewardFeat, info.rewardFraction});
			break;
		case 0:
			strPK = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600042);
			strPK = string.Format(strPK, new object[]{GUIFontColor.White, strName + "[" + info.opponentRoleName + "]" + GUIFontColor.White, "\n", info.rewardHonor, info.rewardContribution, info.rewardFeat, info.rewardFraction});
			break;
		}
		
		NewText.Text = strPK;
		scrollSelfBattleInfo.AddItem(uiItemContainer);
		scrollSelfBattleInfo.ScrollToItem(scrollSelfBattleInfo.Count-1, 0);
	}

	/// <summary>
	/// The clone is named "Text" so UpdatePanelData can find and rewrite it later. The row is only
	/// appended here; scrolling happens in UpdatePanelData.
	/// </summary>
	public void PlayerBattleInsert(sg.BI_PortContend_Mes.BattlePublish info)
	{
		SpriteText NewText = Instantiate(textPreb) as SpriteText;
		NewText.name = "Text";
		NewText.SetCharacterSize(18);
		NewText.Anchor = SpriteText.Anchor_Pos.Middle_Left;
		GameObject NewUIListItemContainer = new GameObject("container");
		UIListItemContainer uiItemContainer = NewUIListItemContainer.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;
		NewText.transform.parent = uiItemContainer.transform;
		NewText.transform.localPosition = new Vector3(-262.0f, 0f, 0f);
		
		UpdateTextValue(NewText, info);
		scrollAllBattleInfo.AddItem(uiItemContainer);
	}

	/// <summary>
	/// 对全部玩家战况，字段赋值
	/// </summary>
	/// <param name="text">文本对象</param>
	/// <param name="info">战斗播报信息</param>
	void UpdateTextValue (SpriteText text, sg.BI_PortContend_Mes.BattlePublish info)
	{
		string strPK = "";
		string strWinName = "";
		string strFailName = "";
		string strEnd = GUIFontColor.NewColorWhite;
		if (info.winCampId == 1)//同盟赢
		{
			strWinName = GUIFontColor.NewColor5H;
			strFailName = GUIFontColor.NewColor7H;
		}
		else //轴心赢
		{
			strWinName = GUIFontColor.NewColor7H;
			strFailName = GUIFontColor.NewColor5H;
		}
		
		if (info.isFlat)//战平
		{
			string baseText = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600041);
			strPK = string.Format(baseText, (strWinName + info.winRoleName + strEnd), (strFailName + info.failRoleName + strEnd), info.rewardFraction);
			text.Text = strPK;
		}
		else if (info.winNumber > 1)//连胜
		{
			string baseText = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600012);
			strPK = string.Format(baseText, strWinName + info.winRoleName + strEnd, strFailName + info.failRoleName + strEnd, info.winNumber, Singleton<Globals>.Instance.MDataTableManager.GetWordText(info.winCampId), info.rewardFraction);
			text.Text = strPK;
		}
		else 
		{
			string baseText = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600013);
			strPK = string.Format(baseText, strWinName + info.winRoleName + strEnd, strFailName + info.failRoleName + strEnd, Singleton<Globals>.Instance.MDataTableManager.GetWordText(info.winCampId), info.rewardFraction);
			text.Text = strPK;
		}
	}
	
	/// <summary>
	/// 连胜信息
	/// </summary>
	public void WinningStreak(List<sg.BI_PortContend_Mes.WinTop> listWinTops)
	{
		// Clearing the banner first means an empty list leaves it blank.
		BattleInfo.Text = string.Empty;
		if (listWinTops.Count < 1)
		{
			return;
		}
		// The pointer wraps when the list has shrunk or been fully shown. For example, with 3
		// entries and the pointer at 3, entry 0 is shown and the pointer becomes 1.
		if (pointerListWinTop >= listWinTops.Count)
		{
			pointerListWinTop = 0;
		}
		
		sg.BI_PortContend_Mes.WinTop battleInfo = listWinTops[pointerListWinTop];
		
		if (battleInfo != null)
		{
			string strContent = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600011);//" [F7857E]{0}[ffffff]的战场勇士[ffff00]{1}[ffffff]，目前连胜{2}场，请广大玩家前往消灭！";
			string strCamp = Singleton<Globals>.Instance.MDataTableManager.GetWordText(battleInfo.campId); //连胜阵营
			string strCampColor = ""; //阵营颜色
			// Only camps 1 and 2 get a colour; any other id leaves the name uncoloured.
			switch(battleInfo.campId)
			{
			case 1://同盟
				strCampColor = GUIFontColor.NewColor5H;
				break;
			case 2://轴心
				strCampColor = GUIFontColor.NewColor7H;
				break;
			}
			string strTopInfo = string.Format(strContent, strCamp, strCampColor + battleInfo.roleName + GUIFontColor.NewColorWhite, battleInfo.winNumber).ToString();	
			BattleInfo.Text = strTopInfo;
		}
		// Advances even when the entry is null, so a null entry is skipped rather than retried.
		pointerListWinTop++;
	}
	#endregion
	
	/// <summary>
	/// Reads the enum back from the button's Data. For the shared battle button, that value is
	/// whatever SetBtnBattleState wrote last.
	/// </summary>
	private void ButtonUpDelegate(IUIObject obj)
	{
		if (null == obj) return;
		
		EButtonType buttonType = (EButtonType)(int)((IEZDragDrop)obj).Data;
		switch(buttonType)
		{
		case EButtonType.btnBattleOrder://军令
			Debug.Log(new object[]{"btnBattleOrder"});
			Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(gui =>
    		 {
    		 	gui.SetDialogType(EDialogType.PORT_VIE_ORDER);
    		 	gui.SetTextAnchor(ETextAnchor.MiddleLeft, true);
    		 }, EDialogStyle.DialogOkCancel, null);
			break;
		case EButtonType.btnIngotWard://鼓舞
			Debug.Log(new object[]{"btnIngotWard"});
			Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(gui =>
			{
    		 	gui.SetDialogType(EDialogType.PORT_VIE_INGOT_INSPIRE);
    		}, EDialogStyle.DialogOkCancel, null);
			break;
		case EButtonType.btnInsertBattle://开战
			Debug.Log(new object[]{"btnInsertBattle"});
			NetSender.Instance.RequestPortVieStartBattle();//个人发送开始战斗消息
			break;
		case EButtonType.btnMoneyWard://金钱鼓舞
			Debug.Log(new object[]{"btnMoneyWard"});
			Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(gui => 
			{
    		 	gui.SetDialogType(EDialogType.PORT_VIE_MONEY_INSPIRE);
             }, EDialogStyle.DialogOkCancel, null);
			break;
		case EButtonType.btnStopBattle:
			NetSender.Instance.RequestPortVieStopBattle();
			break;
		case EButtonType.btnClose://关闭
			// The close time is saved only while a cooldown is running, so that FirstEnterVieData
			// can subtract the time spent away on the next entry.
			if (Singleton<Globals>.Instance.MPortVieManager.isVieFailCD)
			{
				Singleton<Globals>.Instance.MPortVieManager.lastCDDate = System.DateTime.Now;
			}
			Singleton<Globals>.Instance.MPortVieManager.MCancelInvoke();
			NetSender.Instance.RequestPortVieExit();
			Close();
			break;
		}
	}

	/// <summary>
	/// Both states set the button to NORMAL, which also clears any disabled cooldown state.
	/// Rewriting Data switches what ButtonUpDelegate does on the next press. Other button types are
	/// ignored.
	/// </summary>
	public void SetBtnBattleState(EButtonType type)
	{
		switch (type)
		{
		case EButtonType.btnInsertBattle:
			btnInsertBattle.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			btnInsertBattle.Data = EButtonType.btnInsertBattle;
			btnInsertBattle.Text = GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600017);//加入战场
			textBattleInsert.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600018);//点击加入战场战斗
			break;
		case EButtonType.btnStopBattle:
			btnInsertBattle.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			btnInsertBattle.Data = EButtonType.btnStopBattle;
			btnInsertBattle.Text = GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600043);//停战
			textBattleInsert.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23600019);//点击停战结束战斗
			break;
		}
	}
	
	/// <summary>
	/// The subscription exists only after InitializeGUI, hence the null check. It is released
	/// before the base close.
	/// </summary>
	public override void Close()
	{
		if (_mInfoUpdate != null) {
			_mInfoUpdate.Unsubscribe();
		}
		base.Close(true);
	}
}
