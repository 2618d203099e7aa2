/*
 * Builds and runs the in-game settings window. InitializeGUI runs once: it loads the sliders and
 * toggles from the GameDefines settings, attaches a handler to each control, and shows or hides
 * buttons according to the build in GameDefines.OutputVerDefs. Choosing a tab calls ShowTab, which
 * moves the tab's panel into view, refreshes the player card through UpdateUserData and records
 * mCurrTabIndex, which DefaultConfigBtnEvent reads to decide what to reset. The quality and
 * gravity toggles write to GameDefines as soon as they change. Volumes, camera skip, shake and
 * language are only written in OnClose, which then saves everything with WriteConfigFile.
 */
using UnityEngine;

/// <summary>
/// 用于处理 游戏设置，视频设置，spoilcamp的逻辑
/// </summary>
public class GUIConfig : GUIWindowForm
{
	// Tab 1 Audio
	public SpriteText textInfo; 
	/// <summary>
	/// Float-button toggle. InitializeGUI only shows it and wires it for the three UC OutputVerDefs
	/// values; other builds may scale it to zero.
	/// </summary>
	public UIStateToggleBtn mBarConfig;
	/// <summary>
	/// ToggleBtnChangeDelegate reads the array position: index 0 sets screen quality, index 1 sets
	/// gravity, and every later index is a "don't show again" switch whose Data holds the
	/// EDialogType it controls.
	/// </summary>
	public UIStateToggleBtn[] m_arrPromptConfig;	//['0'] 屏幕质量 [1] 固定屏幕导航
	
	
	public UIRadioBtn[] m_languageRadio;

	public UISlider m_musicSliderVolume;
	public UISlider m_soundSliderVolume;
	
	// Tab 2 Video

	public UIRadioBtn[] m_tabsRadioBtn;		//标签
	/// <summary>
	/// One panel per tab, matched to m_tabsRadioBtn by index. ShowTab moves the selected panel to y
	/// 0 and the others to y 1000.
	/// </summary>
	public GameObject[] m_settingParent;	//装032的标要内容的对象

	public GameObject m_container;			//显示 spoilcamp的容器

	public UIScrollList m_promptScrollList;
	public GameObject m_promptCheckParent;

	public UIButton m_defaultConfigBtn;

	public UIButton mFeedbackBtn;

    public UIStateToggleBtn mNewbieIndicatorBtn; 
	
	// 是否跳过过场摄像机视角
	public UIStateToggleBtn SkipCopyCameraTrackBtn;
	
	public UIStateToggleBtn ShakeEnableBtn;
	
	// 不能连接WIFI时显示的提示窗口
	public Transform LowPerformencePrompgDlg;
	
	// 不能连接WIFI时显示的提示窗口的“确定”按钮， 将关闭画质优化
	public UIButton LowPerformencePrompgDlgOKBtn;
	
	// 不能连接WIFI时显示的提示窗口的“取消”按钮
	public UIButton LowPerformencePrompgDlgCancelBtn;
	
	//完善信息
	public UIButton mImproveInfoBtn;
	//充值记录
	public UIButton mTradeRecordBtn;
	//切换游戏卡
	public UIButton mSwitchServerBtn;
	//注销
	public UIButton mLogoutBtn;
	//91社区
	public UIButton m91CommunityBtn;
	
	public PackedSprite roleAvatarIcon;
	public SpriteText roleNameText ;
	public SpriteText roleLevelText;
	public SpriteText roleGServerText ; 
	
	public UIStateToggleBtn toggleClosePrompt;
	
	//移动MM按钮 
	public UIButton btnChinaMobileAbout;
	public UIButton btnChinaMobileHelp;
	
	//MM关于 帮助面板
	public Transform panelChinaMobileAbout;
	public Transform panelChinaMobileHelp;
	//移动关于 帮助关闭按钮
	public UIButton btnChinaMobileAboutClose;
	public UIButton btnChinaMobileHelpClose;
    //移动退出
    public UIButton btnChinaMobileExit;
	
	//当前tab index
	private int mCurrTabIndex = 0;
	//游戏弹狂隐藏
	private static readonly EDialogType[] PromptDialog = new EDialogType[]{
		EDialogType.Friend_delete_ask,
		EDialogType.Nothing,
		EDialogType.FREE_ADD_BLOOD,
		EDialogType.EXTEND_BAG,
		EDialogType.SELL_ITEM,
		EDialogType.TEMP_BAG,
		EDialogType.HQ_DISMISS_GENERAL,
		EDialogType.Nothing,
		EDialogType.ADD_BATTLE_NUM,
		EDialogType.REDUCE_BATTLE_CD,
		EDialogType.JUNHUN_GOLD_DIG,
		EDialogType.JUNHUN_BUY_TREASURE_MAP,
		EDialogType.Nothing,
		EDialogType.Nothing,
		EDialogType.CARD_GOLD_REINFORCE,
		EDialogType.CARD_ACTIVE_SLOT,
		EDialogType.SWEEP_SPEED, 
		EDialogType.INGOT_EXCHANGE,
		EDialogType.PORT_VIE_ORDER ,
		EDialogType.PORT_VIE_MONEY_INSPIRE ,
		EDialogType.PORT_VIE_INGOT_INSPIRE ,
		EDialogType.PORT_DEFENSE_MONEY, 
		EDialogType.PORT_DEFENSE_INGOT, 
		EDialogType.EQUIPMENT_REINFORCE,
		EDialogType.EQUIPMENT_REINFORCE_BATCH,
		EDialogType.Nothing ,
		EDialogType.INGOT_ADD_BLOOD,
		EDialogType.JUNHUN_UNSEAL_BAG,
		EDialogType.LANTU_SHIP,
		EDialogType.MULTIPLE_LOGIN,
		EDialogType.PORT_INVEST_OK, 
		EDialogType.PORT_INVEST,
		EDialogType.SELL_SHIP,
		EDialogType.TASKDAILY_GAVEUP,
		EDialogType.TASKDAILY_IMMEDIATELY,
		EDialogType.USE_GOLD_POTION, 
	};
		

	
	#region FUNCTION
	public override void InitializeGUI()
	{
        // The guard makes the setup below run once, so handlers are not attached twice when the
        // window is reused.
        if (_mIsLoaded)
		{
			return ;
		}
		_mIsLoaded = true;
		
		
		
		
		// tab 1 初始化
		
		// 初始化声音音量、音效音量滑动条
		m_musicSliderVolume.Value = (float)GameDefines.Setting_MusicVol/100f;
		// Settings hold volumes as 0–100 and sliders use 0–1, so a stored 75 becomes 0.75. OnClose
		// multiplies by 100 and truncates to convert back.
		m_soundSliderVolume.Value = (float)GameDefines.Setting_SoundVol/100f;
		m_musicSliderVolume.SetValueChangedDelegate(MusicSoundVolChange);
		m_soundSliderVolume.SetValueChangedDelegate(MusicSoundVolChange);

		// 画质和重力感应复选框
		m_arrPromptConfig[0].Checked = (GameDefines.Setting_ScreenQuality == 1) ? true : false;
		// Quality is stored as an int, and only the value 1 counts as checked.
		m_arrPromptConfig[0].SetValueChangedDelegate(ToggleBtnChangeDelegate);
		m_arrPromptConfig[1].Checked = GameDefines.Setting_Gravity;
		m_arrPromptConfig[1].SetValueChangedDelegate(ToggleBtnChangeDelegate);
		
		
		// These two toggles have no change handler, so GameDefines only picks up their state in
		// OnClose, or when the defaults button sets it directly.
		SkipCopyCameraTrackBtn.Checked = GameDefines.Setting_SkipCopyCameraTrack;
		ShakeEnableBtn.Checked = GameDefines.Setting_ShakeEnable;
		
		// l语言配置
		m_languageRadio[GameDefines.Setting_Language].Value = true;
		
		
		// Selecting a tab drives ShowTab, which sets mCurrTabIndex and the visibility of the
		// default button.
		for (int i = 0; i < m_tabsRadioBtn.Length; i++)
		{
			// The copy is needed because a C# for loop shares one variable across iterations.
			// Without it, every closure would see the final value of i.
			int tab = i;
			m_tabsRadioBtn[i].SetValueChangedDelegate(delegate(IUIObject obj)
			{
				// A radio change also reaches the button being turned off, so only the newly
				// selected tab should switch the view.
				if (m_tabsRadioBtn[tab].Value)
				{
					ShowTab(tab);
				}
			});
		}
		// This runs after the delegates are attached, so selecting the first tab can go through
		// ShowTab and set up the panel positions and the default button.
		m_tabsRadioBtn[0].Value = true;
        
		GUILevel = 10 ;
		
		// tab 3 玩家信息初始化
		UpdateUserData();
		// 设置tab2 Spoilcamp的信息
		GameObject copyInst = Object.Instantiate(m_container) as GameObject;
		UIListItemContainer item = copyInst.GetComponent<UIListItemContainer>();
		

		
		m_defaultConfigBtn.SetValueChangedDelegate(DefaultConfigBtnEvent);
		mFeedbackBtn.SetValueChangedDelegate(delegate(IUIObject obj){
			Globals.Instance.MGUIManager.CreateWindow<GUIFeedback>();
		});
		
		// The newbie toggle starts in state 1 when teaching is open and state 0 otherwise. Its
		// handler treats state name "two" as open.
		if(Globals.Instance.MTeachManager.IsOpenTeach)
        {
            mNewbieIndicatorBtn.SetToggleState(1);
        }
        else
        {
            mNewbieIndicatorBtn.SetToggleState(0);
        }

        mNewbieIndicatorBtn.SetValueChangedDelegate(delegate(IUIObject obj)
        {
            // The chosen constant is stored in TeachManager.mMiJiNum, then NewOpenFirstTeach
            // applies it and a timed tip is shown for 3 seconds.
            string newTeach = mNewbieIndicatorBtn.StateName.Equals("two") ?
                TeachManager.MI_JI_TEACH_OPEN : TeachManager.MI_JI_TEACH_CLOSE;

            TeachManager.mMiJiNum = newTeach;
            Globals.Instance.MTeachManager.NewOpenFirstTeach();
            Globals.Instance.MGUIManager.ShowSimpleCenterTips(24300001, 3.0f);
        });
		
		//中国移动切换按钮的事件绑定
		btnChinaMobileHelpClose.SetValueChangedDelegate(delegate(IUIObject obj)
		{
			panelChinaMobileHelp.localScale = Vector3.zero;	
		});
		
		btnChinaMobileAboutClose.SetValueChangedDelegate(delegate(IUIObject obj)
		{
			panelChinaMobileAbout.localScale = Vector3.zero;	
		});
		
		// Both info panels start hidden at scale zero. Their buttons show them, and their close
		// buttons shrink them again.
		panelChinaMobileAbout.localScale = Vector3.zero;	
		panelChinaMobileHelp.localScale = Vector3.zero;
		// The help, about and exit buttons only get handlers in this branch. In every other build
		// they are scaled to zero, and for these builds the trade-record, logout and improve-info
		// buttons are hidden instead.
		if((GameDefines.Setting_IsUseSDK && GameDefines.OutputVerDefs == OutputVersionDefs.ChinaMobile)
			|| (GameDefines.OutputVerDefs == OutputVersionDefs.NGSteam))
		{
			mTradeRecordBtn.transform.localScale = Vector3.zero;
			mLogoutBtn.transform.localScale = Vector3.zero;
			mImproveInfoBtn.transform.localScale = Vector3.zero;
			
		btnChinaMobileHelp.SetValueChangedDelegate(delegate(IUIObject obj)
			{
				Debug.Log("help");
				panelChinaMobileHelp.localScale = Vector3.one;
				// A shown panel is reset to local x/y 0 and z -20 each time it opens.
				panelChinaMobileHelp.transform.localPosition = new Vector3(0f,0f,-20f);
			});
		
			btnChinaMobileAbout.SetValueChangedDelegate(delegate(IUIObject obj)
			{
				Debug.Log("about");
				panelChinaMobileAbout.localScale = Vector3.one;
				panelChinaMobileAbout.transform.localPosition = new Vector3(0f,0f,-20f);
			});
			
			//移动cp二点几版本 需要退出显示游戏对话，退出游戏走获取mgpID逻辑
			btnChinaMobileExit.SetValueChangedDelegate(delegate(IUIObject obj)
			{
                   // The billing exit dialog is called before the game quits.
                   CmBillingAndroid.Instance.ExitWithUI();
                   Globals.Instance.QuitGame();
			});
                   	
		}
		else
		{
			btnChinaMobileAbout.transform.localScale = Vector3.zero;	
			btnChinaMobileHelp.transform.localScale = Vector3.zero;	
            btnChinaMobileExit.transform.localScale = Vector3.zero;	
		}
		
		mImproveInfoBtn.SetValueChangedDelegate(delegate(IUIObject obj)
		{
			ThirdPartyPlatform.Guest2Official();
		});
		
		m91CommunityBtn.SetValueChangedDelegate(delegate(IUIObject obj)
		{
			ThirdPartyPlatform.EnterGameCenter();
		});
		
		mTradeRecordBtn.SetValueChangedDelegate(delegate(IUIObject obj)
		{
			ThirdPartyPlatform.EnterTradeRecord();
		});
		
		mSwitchServerBtn.SetValueChangedDelegate(delegate(IUIObject obj)
		{
			// The OK callback runs only after the player confirms the SWITCH_SERVER dialog.
			Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
			{	
				gui.SetTextAnchor(ETextAnchor.MiddleCenter);
				gui.SetDialogType(EDialogType.SWITCH_SERVER);
			},EDialogStyle.DialogOkCancel, delegate(){
				//手机版选择中国1线2线随便玩
				if(GameDefines.Setting_IsUseSDK && GameDefines.OutputVerDefs == OutputVersionDefs.ChinaMobile)
				{
					GameDefines.chinaMobileNoRegister = false;
				}
				// The window closes first, then control returns to the server list.
				Close();
				Globals.Instance.GameInsideToServerList();
			});
		});

		mLogoutBtn.SetValueChangedDelegate(delegate(IUIObject obj)
		{
			// Guests get the LOGOUT_GUEST dialog with three buttons. Other users get LOGOUT with
			// OK/Cancel.
			if(ThirdPartyPlatform.IsGuestLogined())
			{
				Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
				{
					gui.SetTextAnchor(ETextAnchor.MiddleLeft);
					gui.SetDialogType(EDialogType.LOGOUT_GUEST);
				},EDialogStyle.DialogOkCancelGoto, delegate(){
					Close();
					ThirdPartyPlatform.Logout(true);
				});
			}
			else
			{
				Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
				{	
					gui.SetDialogType(EDialogType.LOGOUT );
					gui.SetTextAnchor(ETextAnchor.MiddleCenter);
				},EDialogStyle.DialogOkCancel, delegate(){
					// One build logs out through TankSDK; every other build uses
					// ThirdPartyPlatform.Logout(true).
					if(GameDefines.OutputVerDefs == OutputVersionDefs.FLAndroid)
					{
						Close();
						TankSDK.Logout();
					}
					else
					{
						Close();
						ThirdPartyPlatform.Logout(true);
					}

				});
			}
            
		});
		
		// 不能连接WIFI时显示的提示窗口的“确定”按钮， 将关闭画质优化
		LowPerformencePrompgDlgOKBtn.SetValueChangedDelegate(delegate(IUIObject obj){
			// Turns quality off both in the settings and on the checkbox, then hides the dialog
			// and resumes a paused copy.
			GameDefines.Setting_ScreenQuality = 0;
			m_arrPromptConfig[0].SetToggleState(0);
			HideLowPerformenceDlg(true);
		});
		
		// 不能连接WIFI时显示的提示窗口的“取消”按钮
		LowPerformencePrompgDlgCancelBtn.SetValueChangedDelegate(delegate(IUIObject obj){
			HideLowPerformenceDlg(true);
		});
		
		// Each build check below is a separate if, not an else-if chain, so a build that matches
		// several blocks gets all of them. FLIOS, for example, is handled here and again in the
		// iOS block further down.
		if(GameDefines.OutputVerDefs == OutputVersionDefs.FLAndroid
			|| GameDefines.OutputVerDefs == OutputVersionDefs.FLIOS)
		{
			mLogoutBtn.Text = Globals.Instance.MDataTableManager.GetWordText(30000263);
			m91CommunityBtn.transform.localScale = Vector3.zero;
			mImproveInfoBtn.transform.localScale = Vector3.zero;		
		}
		
		if(GameDefines.OutputVerDefs == OutputVersionDefs.UCAndroid || 
			GameDefines.OutputVerDefs == OutputVersionDefs.UCiPhone ||
			GameDefines.OutputVerDefs == OutputVersionDefs.UCTW)
		{
			m91CommunityBtn.transform.localScale = Vector3.zero;
			mImproveInfoBtn.transform.localScale = Vector3.zero;
			mLogoutBtn.transform.localScale = Vector3.zero;
			
			mBarConfig.transform.localScale = Vector3.one;
				// An empty saved state or one starting with "true" counts as on, so the float
				// button defaults to shown. The handler saves the strings "true" and "false",
				// which this check reads back.
				string barConfigString = UCSDKAgent.ReadBarState();
				if(string.IsNullOrEmpty(barConfigString ) || barConfigString.StartsWith("true"))
				{
					mBarConfig.Checked = true;
				}
				else
				{
					mBarConfig.Checked = false;
				}
				mBarConfig.SetValueChangedDelegate(delegate(IUIObject obj)
				{
					Debug.LogError("mBarConfig : " + mBarConfig.Checked);
					// The float button is shown or hidden at once, and the new state is saved so
					// the next InitializeGUI restores it.
					UCSDKAgent.ShowFloatButton(mBarConfig.Checked);
					if( mBarConfig.Checked )
					{
						UCSDKAgent.SaveBarState("true");
					}
					else
					{
						UCSDKAgent.SaveBarState("false");
					}		
					Debug.LogError("Set barInt : " + mBarConfig.Checked);
				});
			}
			// Each build block from here down hides buttons by scaling them to zero, which leaves
			// the objects active. Only the iOS block at ItoolsIOS shows something, by scaling
			// textInfo to one.
			if(GameDefines.OutputVerDefs == OutputVersionDefs.Nd91Android ||
				GameDefines.OutputVerDefs == OutputVersionDefs.Duoku)
			{
				mBarConfig.transform.localScale = Vector3.zero;
				m91CommunityBtn.transform.localScale = Vector3.zero;
				mImproveInfoBtn.transform.localScale = Vector3.zero;
				mLogoutBtn.transform.localScale = Vector3.zero;
				mTradeRecordBtn.transform.localScale = Vector3.zero;
				mFeedbackBtn.transform.localScale = Vector3.zero;
			}
			
			if(GameDefines.OutputVerDefs == OutputVersionDefs.WDJAndroid)
            {
				m91CommunityBtn.transform.localScale = Vector3.zero;
				mImproveInfoBtn.transform.localScale = Vector3.zero;
				mTradeRecordBtn.transform.localScale = Vector3.zero;
				mFeedbackBtn.transform.localScale = Vector3.zero;
			}
			
			if(GameDefines.OutputVerDefs == OutputVersionDefs.AZAndroid)
			{
				m91CommunityBtn.transform.localScale = Vector3.zero;
				mImproveInfoBtn.transform.localScale = Vector3.zero;
				mLogoutBtn.transform.localScale = Vector3.zero;
				mBarConfig.transform.localScale = Vector3.zero;
				mTradeRecordBtn.transform.localScale = Vector3.zero;
				mFeedbackBtn.transform.localScale = Vector3.zero;
			}
			
			if(GameDefines.OutputVerDefs == OutputVersionDefs.DLAndroid)
			{
				m91CommunityBtn.transform.localScale = Vector3.zero;
				mImproveInfoBtn.transform.localScale = Vector3.zero;
				mLogoutBtn.transform.localScale = Vector3.zero;
				mBarConfig.transform.localScale = Vector3.zero;
				mTradeRecordBtn.transform.localScale = Vector3.zero;
				mFeedbackBtn.transform.localScale = Vector3.zero;
			}
			
			
			if(GameDefines.OutputVerDefs == OutputVersionDefs.MiAndroid)
			{
				m91CommunityBtn.transform.localScale = Vector3.zero;
				mTradeRecordBtn.transform.localScale = Vector3.zero;
				mFeedbackBtn.transform.localScale = Vector3.zero;
			}
			
			if(GameDefines.OutputVerDefs == OutputVersionDefs.Android360)
			{
				m91CommunityBtn.transform.localScale = Vector3.zero;
				mImproveInfoBtn.transform.localScale = Vector3.zero;
				mBarConfig.transform.localScale = Vector3.zero;
				mTradeRecordBtn.transform.localScale = Vector3.zero;
				mFeedbackBtn.transform.localScale = Vector3.zero;
			}
			
			if(GameDefines.OutputVerDefs == OutputVersionDefs.ItoolsIOS||
				GameDefines.OutputVerDefs == OutputVersionDefs.PPiPhone||
				GameDefines.OutputVerDefs == OutputVersionDefs.KYIOS||
				GameDefines.OutputVerDefs == OutputVersionDefs.AisiIOS)
			{
				mImproveInfoBtn.transform.localScale = Vector3.zero;
				mBarConfig.transform.localScale = Vector3.zero;
				mTradeRecordBtn.transform.localScale = Vector3.zero;
				mFeedbackBtn.transform.localScale = Vector3.zero;
				mLogoutBtn.transform.localScale = Vector3.zero;
				textInfo.transform.localScale = Vector3.one;
			}
			
			if(GameDefines.OutputVerDefs == OutputVersionDefs.TBTIOS ||
				GameDefines.OutputVerDefs == OutputVersionDefs.HaimaIOS ||
				GameDefines.OutputVerDefs == OutputVersionDefs.Nd91iPhone ||
				GameDefines.OutputVerDefs == OutputVersionDefs.FLIOS)
			{
				m91CommunityBtn.transform.localScale = Vector3.zero;
				mImproveInfoBtn.transform.localScale = Vector3.zero;
				mBarConfig.transform.localScale = Vector3.zero;
				mTradeRecordBtn.transform.localScale = Vector3.zero;
				mFeedbackBtn.transform.localScale = Vector3.zero;
				mLogoutBtn.transform.localScale = Vector3.zero;
			}
			
			//Lenovo need: hide some buttons
			if (GameDefines.OutputVerDefs == OutputVersionDefs.AndroidLenovo)
			{
				m91CommunityBtn.transform.localScale = Vector3.zero;
				mImproveInfoBtn.transform.localScale = Vector3.zero;
				mBarConfig.transform.localScale = Vector3.zero;
				mTradeRecordBtn.transform.localScale = Vector3.zero;
				mFeedbackBtn.transform.localScale = Vector3.zero;
				mLogoutBtn.transform.localScale = Vector3.zero;	
			}
			
	}
	
	// 设置 不能连接WIFI时显示的提示窗口的隐藏和显示状态
	public void HideLowPerformenceDlg(bool hide)
	{
		if(hide)
		{
			// The dialog is hidden by moving it to y 30000, keeping z, rather than by deactivating
			// it. Inside a copy, the copy state resumes.
			LowPerformencePrompgDlg.localPosition = new Vector3(0,30000,LowPerformencePrompgDlg.localPosition.z);
		
			if (Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_COPY)
			{
				Singleton<GameStatusManager>.Instance.MCopyStatus.Resume();				
			}
		}
		else
		{
			LowPerformencePrompgDlg.localPosition = new Vector3(0,0,LowPerformencePrompgDlg.localPosition.z);
			
			// Selecting tab 1 runs its radio delegate, so ShowTab(1) brings that panel forward
			// behind the dialog.
			m_tabsRadioBtn[1].Value = true;
			
			if (Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_COPY)
			{
				// A copy is paused while the dialog is up and resumed by the hide branch, so the
				// two calls should come in pairs.
				Singleton<GameStatusManager>.Instance.MCopyStatus.Pause();				
			}
		}
	}
	
	private void DefaultConfigBtnEvent(IUIObject btn)
	{
		// Which settings get reset depends on mCurrTabIndex, which ShowTab sets. Tab 0 resets
		// nothing.
		if (mCurrTabIndex == 0)
		{

		}
		else if (mCurrTabIndex == 1)
		{
			// 声音默认设置
			m_musicSliderVolume.Value = 0.5f;
			m_soundSliderVolume.Value = 0.5f;
			
			// 视频默认设置
			GameDefines.Setting_ScreenQuality = 1;
			// Each default is written to GameDefines and also mirrored on its control, so the
			// display matches before OnClose saves.
			m_arrPromptConfig[0].SetToggleState(1);
			
			GameDefines.Setting_Gravity = true;
			m_arrPromptConfig[1].SetToggleState(1);
            mNewbieIndicatorBtn.Checked = true;

			GameDefines.Setting_SkipCopyCameraTrack = false;
			SkipCopyCameraTrackBtn.Checked = false;
			
			GameDefines.Setting_ShakeEnable = true;
			ShakeEnableBtn.Checked = true;
			
		}
		else if (mCurrTabIndex == 2)
		{
			// Starts at 2 so the quality and gravity toggles at indices 0 and 1 are left alone.
			// Only the dialog switches are cleared.
			for (int i = 2; i < m_arrPromptConfig.Length; i++)
			{
				m_arrPromptConfig[i].Checked = false;
			}
			
		}
	}
	
	// Function : MusicSoundVolChange
	// Description : 音量变化事件
	private void MusicSoundVolChange(IUIObject _ui)
	{
		// Both sliders use this handler, but only music changes the live audio right away. The
		// sound value takes effect when OnClose saves it.
		if (_ui == m_musicSliderVolume)
		{
			if (SoundManager.CurrentPlayingMusicAudio != null)
			{
				float _curConfigVol = 1f;
				if (SoundManager.CurrentPlayingMusicConfig != null)
				{
					_curConfigVol = SoundManager.CurrentPlayingMusicConfig.volume;
				}
				// The track's configured volume is scaled by the slider. With a config volume of
				// 0.8 and a slider at 0.5, the source plays at 0.4. With no config, the factor is
				// 1.
				SoundManager.CurrentPlayingMusicAudio.volume = _curConfigVol * m_musicSliderVolume.Value;
			}
		}
		
	}
	
	// Function : ShowTab 显示标签
	private void ShowTab(int _index)
	{
		for (int i=0; i< m_settingParent.Length; i++)
		{
			// 像标签i的位置移动 显示i标签的内容  让其余的内容隐藏
			if (i == _index)
			{
				// Only x and y change; each panel keeps its own z.
				m_settingParent[i].transform.localPosition = new Vector3(0,0,m_settingParent[i].transform.localPosition.z);
			}
			else
			{
				m_settingParent[i].transform.localPosition = new Vector3(0,1000,m_settingParent[i].transform.localPosition.z);
			}
		}
		// The player card is refreshed on every tab switch, so name, level and server are current
		// whenever a tab is shown.
		UpdateUserData();
		mCurrTabIndex = _index;
		
		if (_index == 0) // 对于“玩家信息”标签隐藏“恢复默认设置”按钮
		{
			 // Tab 0 has no settings to reset, so the defaults button is hidden there.
			 m_defaultConfigBtn.Hide(true);
		}
		else
		{
			m_defaultConfigBtn.Hide(false);
		}

	}
	
	// Function : ToggleBtnChangeDelegate  切换游戏开关
	private void ToggleBtnChangeDelegate(IUIObject _ui)
	{
		UIStateToggleBtn elem = (UIStateToggleBtn)_ui;
		
		for (int i=0; i< m_arrPromptConfig.Length; i++)
		{
			// The loop finds the sender's position in the array, and that position picks the
			// setting to change.
			if ( m_arrPromptConfig[i] == _ui)
			{
				switch (i) 
				{
				case 0://Quality
				{
					// State name "two" means on: quality becomes 1 and gravity becomes true. Any
					// other state stores 0 or false.
					GameDefines.Setting_ScreenQuality = elem.StateName.Equals("two") ? 1 : 0;
					break;
				}
				case 1://Gravity

					GameDefines.Setting_Gravity = 
						elem.StateName.Equals("two") ? true : false;
					break;
				default:
					{					
						// The toggle's Data is cast to EDialogType. Its Checked state is passed as
						// the "don't show again" flag for that dialog.
						GUIDialog.SetPopTipsDontShowAgain((EDialogType)elem.Data, elem.Checked, true);
					}
					break;
				}
			}
		}
		
	}
	
	protected override void OnClose (IUIObject obj)
	{
		base.OnClose (obj);
		// Truncation, not rounding: a slider at 0.499 is saved as 49.
		GameDefines.Setting_MusicVol = (int)(m_musicSliderVolume.Value*100f);
		GameDefines.Setting_SoundVol = (int)(m_soundSliderVolume.Value*100f);
		GameDefines.Setting_SkipCopyCameraTrack = SkipCopyCameraTrackBtn.Checked;
		GameDefines.Setting_ShakeEnable = ShakeEnableBtn.Checked;
		// The last checked radio wins; if none is checked, Setting_Language keeps its old value.
		for (int i = 0; i < m_languageRadio.Length; i++)
		{
			if (m_languageRadio[i].Value)
			{
				GameDefines.Setting_Language = i;
			}
		}

		// Saving comes last, so it includes both these values and anything the toggle handlers
		// wrote earlier.
		GameDefines.WriteConfigFile(); 
	}
	
	private void UpdateUserData()
	{
		PlayerData _player = Globals.Instance.MGameDataManager.MActorData;
		// Reads the current actor from MGameDataManager. The avatar animation is chosen by its
		// AvatarName.
		roleAvatarIcon.PlayAnim (_player.BasicData.AvatarName);
		
		// Each label comes from a word-table template filled with string.Format, so each template
		// needs a {0} slot for its value.
		string szText = Globals.Instance.MDataTableManager.GetWordText(24300005);
		roleNameText.Text = string.Format(szText, _player.BasicData.Name);
		szText = Globals.Instance.MDataTableManager.GetWordText(24300006);
		roleLevelText.Text = string.Format(szText, _player.BasicData.Level);
		szText = Globals.Instance.MDataTableManager.GetWordText(24300007);
		roleGServerText.Text = string.Format(szText, _player.PresentServerName);
	}
	#endregion
}
