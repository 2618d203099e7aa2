/*
 * Runs the technology research screen: three tabbed scroll lists (produce, battle, formation) of
 * tech items built from the game data manager's lists, with a row of page-indicator dots under the
 * visible list. UpdateData fills all three lists through CreateAllTechList, which builds each item
 * with InsertScrollItem and UpdateTechItemGUI, then sets a tab button. OnTabPageChanged maps the
 * selected radio button to a page, and UpdateUIPage brings that list forward and rebuilds the
 * dots. Start/stop and accelerate presses send requests or open windows; the Server* and
 * OnAccelerateResponse handlers later find the matching item, copy the server values into its
 * TechInfo and redraw it. pressedStartBtn is the state shared between a start/stop press and its
 * response, and it blocks new presses until a response or a failure clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using sg;

public class GUITechnology : GUIWindowForm
{
	/// <summary>
	/// Prefab cloned by InsertScrollItem for every real tech entry; the clone is renamed "techItem"
	/// so later lookups can find it.
	/// </summary>
	public UIButton technologyItemPrefab;   //科技图标
    public UIButton technologyItemNullPrefab;  //等待研究
	/// <summary>
	/// Prefab for one page-indicator dot; UpdateUIPage clones one for every three list items.
	/// </summary>
	public PackedSprite _scrollPosPrefab;

	private Transform _mRootTransform;

	private UIScrollList produceScrollList;
	private UIScrollList battleScrollList;
	private UIScrollList formationScrollList;
	/// <summary>
	/// Dots for the visible page, rebuilt by UpdateUIPage and re-highlighted every frame by
	/// updateScrollPositionSpot.
	/// </summary>
	private List<PackedSprite> _scrollPosSprites = new List<PackedSprite>();
	public UIRadioBtn produceBtn;
	public UIRadioBtn battleBtn;
	public UIRadioBtn formationBtn;
	private SpriteText tipsText;
	public SpriteText currTechValText;
	/// <summary>
	/// Page whose scroll list is in front and whose scroll position drives the dots.
	/// </summary>
	private PageType currentPageType = PageType.ProducePage;
	/// <summary>
	/// Start button waiting for a server reply; while it is not null, OnSearchButton ignores
	/// presses. ServerOperateResponse, ServerRecountResponse and ServerOperateResponseFailed set it
	/// back to null.
	/// </summary>
	[System.NonSerialized] public UIButton pressedStartBtn = null;
	/// <summary>
	/// Container of the last item whose start/stop request was sent.
	/// </summary>
	private UIListItemContainer selectContainer = null;
	/// <summary>
	/// Accelerate button last pressed; OnAccelerateResponse walks up from it to find the item to
	/// refresh, so it must be set before the response arrives.
	/// </summary>
	private UIButton pressedAccelerateBtn = null;
	/// <summary>
	/// TechInfo of the item whose accelerate button was pressed, passed to the GUITechAccele
	/// window.
	/// </summary>
	private GameData.TechInfo m_accelerateCallBackInfo = null;
	/// <summary>
	/// Horizontal gap between page-indicator dots, in local units.
	/// </summary>
	private float scrollSpace = 50;

	public UIButton AccelerateBtn
	{
		get { return pressedAccelerateBtn; }
	}

    public enum PageType
    {
        ProducePage,
        BattlePage,
        FormationPage,
    }

	/// <summary>
	/// Refreshes the dot highlight every frame, but only once the GUI manager exists.
	/// </summary>
	private void Update()
	{
		if(null != Globals.Instance.MGUIManager)
		{
			updateScrollPositionSpot();
		}
	}

	/// <summary>
	/// Turns the visible list's scroll position (0 to 1) into a dot index and plays "Selected" on
	/// that dot and "Normall" on the others.
	/// </summary>
	private void updateScrollPositionSpot()
	{
		int selectedIndex = 0;
		if(battleScrollList != null && currentPageType == PageType.BattlePage)
		{
			// Example: position 0.5 with 4 dots gives floor(2.0) = 2, the third dot. A position of
			// exactly 1 gives an index equal to the dot count.
			selectedIndex = Mathf.FloorToInt(battleScrollList.ScrollPosition * _scrollPosSprites.Count);
		}
		else if(produceScrollList != null && currentPageType == PageType.ProducePage)
		{
			selectedIndex = Mathf.FloorToInt(produceScrollList.ScrollPosition * _scrollPosSprites.Count);
		}
		else if(formationScrollList != null && currentPageType == PageType.FormationPage)
		{
			selectedIndex = Mathf.FloorToInt(formationScrollList.ScrollPosition * _scrollPosSprites.Count);
		}

		// An index outside the dot range, such as the one from position 1, or an empty dot list,
		// leaves the current animations unchanged.
		if(selectedIndex >= 0 && selectedIndex < _scrollPosSprites.Count && _scrollPosSprites[selectedIndex] != null)
		{
			for(int i = 0; i < _scrollPosSprites.Count; i++)
			{
				if(i == selectedIndex)
				{
					_scrollPosSprites[i].PlayAnim("Selected");
				}
				else
				{
					_scrollPosSprites[i].PlayAnim("Normall");
				}
			}
		}
	}

    /// <summary>
    /// Shows or hides a control only by moving it in depth: z = -2 when shown, z = 10 when hidden.
    /// x and y are kept, and the object stays active.
    /// </summary>
    private void HiddenControl(Component obj,bool isShow)
    {
        if(isShow)
        {
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x,obj.transform.localPosition.y, -2);
        }
        else
        {
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x,obj.transform.localPosition.y,10);
        }
    }
	
	/// <summary>
	/// Runs its setup only once, guarded by _mIsLoaded; it finds the three lists and the tips text
	/// by child name under the custom root and wires the close and tab buttons.
	/// </summary>
	public override void InitializeGUI()
	{
		if (_mIsLoaded)
			return;
		_mIsLoaded = true;
		// Parents the window under the GUI camera at depth 140.
		this.gameObject.transform.parent = Globals.Instance.MGUIManager.MGUICamera.transform;
		this.gameObject.transform.localPosition = new Vector3(0, 0, 140);
		_mRootTransform = _CustomRoot;

		((AutoSpriteControlBase)_mCloseBtn).SetValueChangedDelegate(new EZValueChangedDelegate(OnClose));


		// These child names must match the prefab hierarchy, or the lookup has no component to
		// return.
		produceScrollList = _mRootTransform.FindChild("ProduceScrollList").GetComponent<UIScrollList>();
        battleScrollList = _mRootTransform.FindChild("BattleScrollList").GetComponent<UIScrollList>();
        formationScrollList = _mRootTransform.FindChild("FormationScrollList").GetComponent<UIScrollList>();

		((AutoSpriteControlBase)produceBtn).SetValueChangedDelegate(new EZValueChangedDelegate(OnTabPageChanged));
        ((AutoSpriteControlBase)battleBtn).SetValueChangedDelegate(new EZValueChangedDelegate(OnTabPageChanged));
		((AutoSpriteControlBase)formationBtn).SetValueChangedDelegate(new EZValueChangedDelegate(OnTabPageChanged));

		tipsText = _mRootTransform.FindChild("TipsText").GetComponent<SpriteText>();
        // Starts on the produce tab.
        produceBtn.Value = true;
		GUILevel = 9;
	}

	/// <summary>
	/// 生产、战斗、阵型 页面切换
	/// </summary>
	/// <param name="obj"></param>
	public void OnTabPageChanged(IUIObject obj)
	{
		// Radio events also come from the button being turned off; these are ignored so the page
		// is rebuilt once, for the selected button. A sender that is not a radio button still
		// falls through to the check.
		UIRadioBtn rb = (obj as UIRadioBtn);
        if(rb != null && !rb.Value)
        {
            return;
        }
            
		if(produceBtn.Value)
            currentPageType = PageType.ProducePage;
		else if(battleBtn.Value)
            currentPageType = PageType.BattlePage;
        else if(formationBtn.Value)
            currentPageType = PageType.FormationPage;

        UpdateUIPage();
	}

	/// <summary>
	/// Handles an accelerate reply: it stores the new study speed, refreshes the tips, then updates
	/// the item whose accelerate button was pressed and shows a success dialog if its degree went
	/// up.
	/// </summary>
	public void OnAccelerateResponse(GameData.Accelerate_Res res)
	{
		// Speed in study points per second. Example: 30 points over 60 seconds gives 0.5.
		Globals.Instance.MGameDataManager.techStudySpeed = (float)res.studySpeedPoint/(float)res.studySpeedSecond;
		UpdateTips();
		if(pressedAccelerateBtn != null)
		{
			// The button sits under the "techItem" button, which sits under the list container, so
			// two parent steps reach the container that holds the TechInfo.
			UIListItemContainer pressedContainer = pressedAccelerateBtn.transform.parent.parent.GetComponent<UIListItemContainer>();
			GameData.TechInfo currentInfo = pressedContainer.Data as GameData.TechInfo;
			// The degree before the update is kept so the check below can tell whether the
			// speed-up finished a level.
			int orginDegree = currentInfo.TechnologyDegree;
			currentInfo.TechnologyTypeId = res.technologyTypeId;
			currentInfo.TechnologyDegree = res.technologyCurrentDegree;
			currentInfo.IsStudy = true;
			currentInfo.IsResearch = true;
            currentInfo.IsMaxDegree = res.isMaxDegree;
			currentInfo.StudyStart = res.studyStart;
			currentInfo.StudyPoints = res.studyPoints;
			
			UpdateTechItemGUI(currentInfo,pressedContainer);

			// A dialog appears only when the degree rose. Category 3 items get the formation
			// success dialog with a goto button; the others get a plain OK dialog.
			if(orginDegree < res.technologyCurrentDegree)
			{
				if(currentInfo.TechnologyCategory == 3)
				{
					Globals.Instance.MGUIManager.CreateGUIDialog(
					(gui) => { 
						gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
						gui.SetDialogType(EDialogType.TECH_FORMATION_SUCCESS,currentInfo);
					},
					EDialogStyle.DialogOkGoto);
				}
				else
				{
					Globals.Instance.MGUIManager.CreateGUIDialog(
					(gui) => { 
						gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
						gui.SetDialogType(EDialogType.TECH_SUCCESS,currentInfo);
					},
					EDialogStyle.DialogOk);
				}
			}
		}
	}
	/// <summary>
	/// 点击元宝加速按钮响应
	/// </summary>
	/// <param name="obj"></param>
	private void OnYuanBaoAccelerateButton(IUIObject obj)
	{
		// Keeps the button and its TechInfo in fields so OnAccelerateResponse can find the same
		// item when the reply comes back.
		pressedAccelerateBtn = obj as UIButton;
		UIListItemContainer container = pressedAccelerateBtn.transform.parent.parent.GetComponent<UIListItemContainer>();
		m_accelerateCallBackInfo = container.Data as GameData.TechInfo;
		Globals.Instance.MGUIManager.CreateWindow<GUITechAccele>(
			(gui) => {
			gui.SetVisible(true);
            gui.SetAccelerateType(GUITechAccele.AccelerateType.YuanBao,m_accelerateCallBackInfo);
        });
	}

	/// <summary>
	/// 点击一般加速按钮响应
	/// </summary>
	/// <param name="obj"></param>
	private void OnNormallAccelerateButton(IUIObject obj)
	{
		// Same as the YuanBao handler, but it opens the accelerate window in Normall mode.
		pressedAccelerateBtn = obj as UIButton;
		UIListItemContainer container = pressedAccelerateBtn.transform.parent.parent.GetComponent<UIListItemContainer>();
		m_accelerateCallBackInfo = container.Data as GameData.TechInfo;
        Globals.Instance.MGUIManager.CreateWindow<GUITechAccele>(
            (gui) => {
            gui.SetVisible(true);
            gui.SetAccelerateType(GUITechAccele.AccelerateType.Normall,m_accelerateCallBackInfo);
            });
	}
	/// <summary>
	/// 研究按钮响应
	/// </summary>
	/// <param name="obj"></param>
	public void OnSearchButton(IUIObject obj)
    {
        // Sends stop for an item being researched; otherwise it checks the player level and the
        // number of studies running, then sends append (never studied) or continue. After a
        // request it disables the button and holds it in pressedStartBtn until a reply comes.
        UIButton btn = obj as UIButton;
        if (pressedStartBtn != null)
            Debug.Log("waiting server process");
        else
        {
            UIListItemContainer container = btn.transform.parent.parent.GetComponent<UIListItemContainer>();
            GameData.TechInfo itemInfo = container.Data as GameData.TechInfo;
            // A running study can always be stopped; the level and VIP checks apply only to
            // starting one.
            if(itemInfo.IsResearch)
            {
                NetSender.Instance.RequestTechnologyOperate(itemInfo.TechnologyTypeId,(int)StudyTechnologyOperateType.STO_STOP);
            }
            else
            {
                PlayerData playerData = Globals.Instance.MGameDataManager.MActorData;
                int currentLevel = playerData.BasicData.Level;
                if (currentLevel < itemInfo.NeedAdmiralLevel)
                {
                    string text = Globals.Instance.MDataTableManager.GetWordText(30000071);
                    // Example: needed level 20 at player level 15 puts 5 into the tip text, which
                    // is shown for 3 seconds with no request sent.
                    int differenceLevel = itemInfo.NeedAdmiralLevel - currentLevel;
                    string tipsContent = string.Format(text, differenceLevel);
                    Globals.Instance.MGUIManager.ShowSimpleCenterTips(GUIFontColor.NewColor8H + tipsContent, 3);    //研发的科技的等级不符合要求
                    return;
                }
                List<GameData.TechInfo> currentStudyTechs = Globals.Instance.MGameDataManager.GetStudyingList();
                // VIP below 4 with one or more studies running gets the VIP dialog. The second
                // branch is reached with two or more studies only at VIP 4 or higher. Example: VIP
                // 5 with one study passes both checks and sends the request. Both dialog paths
                // return before the lock is set.
                if(playerData.VipData.Level < 4 && currentStudyTechs.Count >= 1)
                {
                    Globals.Instance.MGUIManager.CreateGUIDialog(
                    (gui) => { 
                        gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
                        gui.SetDialogType(EDialogType.TECH_NEEDVIP_RESEARCH,itemInfo);
                    },
                    EDialogStyle.DialogOkCancelGoto);
                    return;
                }
                else if(playerData.VipData.Level >= 2 && currentStudyTechs.Count >= 2)
                {
                    Globals.Instance.MGUIManager.CreateGUIDialog(
                    (gui) => { 
                        gui.SetTextAnchor(ETextAnchor.MiddleCenter, false);
                        gui.SetDialogType(EDialogType.TECH_NORMAL_RESEARCH,itemInfo);
                    },
                    EDialogStyle.DialogOkCancel);
                    return;
                }
                else
                {
                    // IsStudy tells an item that was never studied (append) from one that was
                    // paused (continue).
                    if(!itemInfo.IsStudy)
                    {
                        NetSender.Instance.RequestTechnologyOperate(itemInfo.TechnologyTypeId,(int)StudyTechnologyOperateType.STO_APPEND);
                    }
                    else
                    {
                        NetSender.Instance.RequestTechnologyOperate(itemInfo.TechnologyTypeId,(int)StudyTechnologyOperateType.STO_CONTINUE);
                    }
                }
            }
            // The lock is set only after a request was sent; it stays until a server reply or a
            // failure arrives.
            btn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			pressedStartBtn = btn;
            selectContainer = container;
        }
    }

    /// <summary>
    /// For error codes 30016 and 53014 it also sends a stop for the pending item. For any error, it
    /// re-enables the pending start button and releases the lock; without a pending button it does
    /// nothing.
    /// </summary>
    public void ServerOperateResponseFailed(int errorCode)
    {
		
		if(null != pressedStartBtn)
		{
			// Takes the TechInfo from the pending button's container to send the stop.
			if(errorCode == 30016 || errorCode == 53014)
			{
                GameData.TechInfo info = null;
                if (null != pressedStartBtn)
                {
                    UIListItemContainer container = pressedStartBtn.transform.parent.parent.GetComponent<UIListItemContainer>();
                    info = container.Data as GameData.TechInfo;
                }
                else
                {
                    info = selectContainer.Data as GameData.TechInfo;
                }
				NetSender.Instance.RequestTechnologyOperate(info.TechnologyTypeId,(int)StudyTechnologyOperateType.STO_STOP);
                selectContainer = null;
			}

			// Without this the start button would stay disabled and every later press would only
			// log.
			pressedStartBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			pressedStartBtn = null;
		}
    }
    
    
    /// <summary>
    /// Finds the item for the reply's tech type in all three lists, copies the reply into its
    /// TechInfo, redraws it and sets the start text and extra controls for the new state.
    /// </summary>
    public void ServerOperateResponse(GameData.Operate_Res res)
    {
		UIListItemContainer searchPressedContainer = null;
        // Placeholder containers carry no TechInfo, so the null check skips them. The three
        // searches run one after another, so a match in a later list replaces one found earlier.
        for(int i = 0; i < produceScrollList.Count; i++)
        {
			UIListItemContainer container = produceScrollList.GetItem(i) as UIListItemContainer;
			GameData.TechInfo info = container.Data as GameData.TechInfo;
			if(info != null && info.TechnologyTypeId == res.technologyTypeId)
			{
				searchPressedContainer = container;
				break;
			}
        }

        for(int i = 0; i < battleScrollList.Count; i++)
        {
			UIListItemContainer container = battleScrollList.GetItem(i) as UIListItemContainer;
			GameData.TechInfo info = container.Data as GameData.TechInfo;
			if(info != null && info.TechnologyTypeId == res.technologyTypeId)
			{
				searchPressedContainer = container;
				break;
			}
        }

        for (int i = 0; i < formationScrollList.Count; i++)
        {
			UIListItemContainer container = formationScrollList.GetItem(i) as UIListItemContainer;
			GameData.TechInfo info = container.Data as GameData.TechInfo;
			if(info != null && info.TechnologyTypeId == res.technologyTypeId)
			{
				searchPressedContainer = container;
				break;
			}
        }

		UIButton btn = searchPressedContainer.transform.FindChild("techItem").GetComponent<UIButton>();
        // pressedStartBtn is reused here to point at the found item's start button and is set back
        // to null at the end, which also releases the lock taken in OnSearchButton.
        pressedStartBtn = btn.transform.FindChild("StartBtn").GetComponent<UIButton>();
        UIButton accelerByYBBtn = btn.transform.FindChild("AcceleByYuanBaoBtn").GetComponent<UIButton>();
        UIButton accelerByNormlBtn = btn.transform.FindChild("AcceleByNormalBtn").GetComponent<UIButton>();
        SpriteText leftTimeText = btn.transform.FindChild("LeftTimeText").GetComponent<SpriteText>();
        pressedStartBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		
		GameData.TechInfo searchTechItem = searchPressedContainer.Data as GameData.TechInfo;
        
		searchTechItem.TechnologyTypeId = res.technologyTypeId;
		searchTechItem.TechnologyDegree = res.technologyDegree;
		searchTechItem.IsStudy = true;
		// Only a stop reply marks the item as not researching; append and continue both mark it as
		// researching.
		searchTechItem.IsResearch = res.operateType == (int)StudyTechnologyOperateType.STO_STOP ? false : true;
		searchTechItem.StudyPoints = res.studyPoints;
		searchTechItem.StudyStart = res.studyStart;
        searchTechItem.IsMaxDegree = res.isMaxDegree;
		UpdateTechItemGUI(searchTechItem,searchPressedContainer);
        // Running studies show the acceleration buttons and the time left. After a stop they are
        // pushed back and the start button gets the other text.
        if (res.operateType == (int)StudyTechnologyOperateType.STO_APPEND || res.operateType == (int)StudyTechnologyOperateType.STO_CONTINUE)
        {
            pressedStartBtn.Text = Globals.Instance.MDataTableManager.GetWordText(21700009);
            HiddenControl(accelerByYBBtn,true);
            HiddenControl(accelerByNormlBtn,true);
            HiddenControl(leftTimeText,true);
        }
        else
        {
            pressedStartBtn.Text = Globals.Instance.MDataTableManager.GetWordText(21700008);
            HiddenControl(accelerByYBBtn,false);
            HiddenControl(accelerByNormlBtn,false);
            HiddenControl(leftTimeText,false);
        }
        // Clears the lock whether or not this reply matched the pressed button.
        pressedStartBtn = null;
    }
    /// <summary>
    /// Works like ServerOperateResponse, but it takes the researching flag straight from the
    /// recount data rather than from an operate type.
    /// </summary>
    public void ServerRecountResponse(GS2C_Technology_Recount_Res.StudyTechnologyInfo serverInfo)
    {
        UIListItemContainer searchPressedContainer = null;
        for (int i = 0; i < produceScrollList.Count; i++)
        {
            UIListItemContainer container = produceScrollList.GetItem(i) as UIListItemContainer;
            GameData.TechInfo info = container.Data as GameData.TechInfo;
            if (info != null && info.TechnologyTypeId == serverInfo.technologyTypeId)
            {
                searchPressedContainer = container;
                break;
            }
        }

        for (int i = 0; i < battleScrollList.Count; i++)
        {
            UIListItemContainer container = battleScrollList.GetItem(i) as UIListItemContainer;
            GameData.TechInfo info = container.Data as GameData.TechInfo;
            if (info != null && info.TechnologyTypeId == serverInfo.technologyTypeId)
            {
                searchPressedContainer = container;
                break;
            }
        }

        for (int i = 0; i < formationScrollList.Count; i++)
        {
            UIListItemContainer container = formationScrollList.GetItem(i) as UIListItemContainer;
            GameData.TechInfo info = container.Data as GameData.TechInfo;
            if (info != null && info.TechnologyTypeId == serverInfo.technologyTypeId)
            {
                searchPressedContainer = container;
                break;
            }
        }

        UIButton btn = searchPressedContainer.transform.FindChild("techItem").GetComponent<UIButton>();
        pressedStartBtn = btn.transform.FindChild("StartBtn").GetComponent<UIButton>();
        pressedStartBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        UIButton accelerByYBBtn = btn.transform.FindChild("AcceleByYuanBaoBtn").GetComponent<UIButton>();
        UIButton accelerByNormlBtn = btn.transform.FindChild("AcceleByNormalBtn").GetComponent<UIButton>();
        SpriteText leftTimeText = btn.transform.FindChild("LeftTimeText").GetComponent<SpriteText>();
        GameData.TechInfo searchTechItem = searchPressedContainer.Data as GameData.TechInfo;
        searchTechItem.TechnologyTypeId = serverInfo.technologyTypeId;
        searchTechItem.TechnologyDegree = serverInfo.technologyDegree;
        searchTechItem.IsStudy = true;
        // The server's flag, not an operation, decides the item's state and so which text and
        // controls are shown below.
        searchTechItem.IsResearch = serverInfo.isResearch;
        searchTechItem.StudyPoints = serverInfo.studyPoints;
        searchTechItem.StudyStart = serverInfo.studyStart;
        searchTechItem.IsMaxDegree = serverInfo.isMaxDegree;
        UpdateTechItemGUI(searchTechItem, searchPressedContainer);
        if (searchTechItem.IsResearch)
        {
            pressedStartBtn.Text = Globals.Instance.MDataTableManager.GetWordText(21700009);
            HiddenControl(accelerByYBBtn,true);
            HiddenControl(accelerByNormlBtn,true);
            HiddenControl(leftTimeText,true);
        }
        else
        {
            pressedStartBtn.Text = Globals.Instance.MDataTableManager.GetWordText(21700008);
            HiddenControl(accelerByYBBtn,false);
            HiddenControl(accelerByNormlBtn,false);
            HiddenControl(leftTimeText,false);
        }
        pressedStartBtn = null;
    }

	/// <summary>
	/// Closes the window, then plays the button sound.
	/// </summary>
	protected void OnClose(IUIObject obj)
	{
		this.Close ();
		Globals.Instance.MSoundManager.PlaySoundEffect ("Sounds/UISounds/Button");
	}
            
	/// <summary>
    /// 更新科技建筑物显示
	/// </summary>
	/// <param name="info"></param>
	/// <param name="container"></param>
    private void UpdateTechItemGUI(GameData.TechInfo info, UIListItemContainer container)
    {
		// Redraws one item from its TechInfo and the config row of the next degree, writes the
		// config's level, category, name and description back into the TechInfo, and sets the
		// three button handlers again.
		UIButton btn = container.transform.FindChild("techItem").GetComponent<UIButton>();
        TechnologyConfig tc = Globals.Instance.MDataTableManager.GetConfig<TechnologyConfig>();
        TechnologyConfig.TechnologyObject to = new TechnologyConfig.TechnologyObject();
        // Looks up the next degree unless the tech is at max. Example: degree 3 not at max reads
        // the row for 4; at max it reads the row for 3.
        int searchDegree = info.TechnologyDegree;
        if(!info.IsMaxDegree)
            searchDegree ++;
        bool isSus = tc.GetObject(info.TechnologyTypeId, searchDegree, out to);
        // With no config row the item keeps its old display and the handlers are not set.
        if(!isSus)
        {
            Debug.LogWarning("Unable Find Technology type:" + info.TechnologyTypeId+ "degree:" + info.TechnologyDegree);
            return;
        }

        info.NeedAdmiralLevel = to.LearnGeneralLevel;
        info.TechnologyCategory = to.TechnologyCategory;
		info.TechnologyName = Globals.Instance.MDataTableManager.GetWordText(to.TechnologyTypeName);
		info.TechnologyDesc = Globals.Instance.MDataTableManager.GetWordText(to.TechnologyDesc);
		container.Data = info;
        // Child names below must match the tech item prefab.
        UIButton accelerByYBBtn = btn.transform.FindChild("AcceleByYuanBaoBtn").GetComponent<UIButton>();
        UIButton accelerByNormlBtn = btn.transform.FindChild("AcceleByNormalBtn").GetComponent<UIButton>();
		UIButton startBtn = btn.transform.FindChild("StartBtn").GetComponent<UIButton>();
		((AutoSpriteControlBase)startBtn).SetValueChangedDelegate(new EZValueChangedDelegate(OnSearchButton));
		((AutoSpriteControlBase)accelerByYBBtn).SetValueChangedDelegate(new EZValueChangedDelegate(OnYuanBaoAccelerateButton));
		((AutoSpriteControlBase)accelerByNormlBtn).SetValueChangedDelegate(new EZValueChangedDelegate(OnNormallAccelerateButton));
		
        PackedSprite basicIcon = btn.transform.FindChild("TechBasic").GetComponent<PackedSprite>();
		basicIcon.PlayAnim(to.TechnologyIcon);

        SpriteText titleText = btn.transform.FindChild("TitleText").GetComponent<SpriteText>();
        SpriteText levelText = btn.transform.FindChild("TechBasic").FindChild("RequiredLevelText").GetComponent<SpriteText>();
        SpriteText descText = btn.transform.FindChild("DescText").GetComponent<SpriteText>();
		SpriteText leftTimeText = btn.transform.FindChild("LeftTimeText").GetComponent<SpriteText>();
		PackedSprite UIIcon0 = btn.transform.FindChild("TechLevel0").GetComponent<PackedSprite>();
		PackedSprite UIIcon1 = btn.transform.FindChild("TechLevel1").GetComponent<PackedSprite>();
		GUITechItem item = btn.transform.GetComponent<GUITechItem>();

		titleText.Text = info.TechnologyName;
		// The ones digit goes on one icon and the tens digit on a second icon, which comes forward
		// only from degree 10. Example: 23 shows "Gray3" and "Gray2"; 7 shows "Gray7" and moves
		// the tens icon back to z = 2.
		UIIcon0.PlayAnim("Gray" + (info.TechnologyDegree % 10));
		int degree = info.TechnologyDegree / 10;
		if(degree > 0)
		{
			UIIcon1.transform.localPosition = new Vector3(UIIcon1.transform.localPosition.x,UIIcon1.transform.localPosition.y, -2);
			UIIcon1.PlayAnim("Gray" + degree);
		}
		else
		{
			UIIcon1.transform.localPosition = new Vector3(UIIcon1.transform.localPosition.x,UIIcon1.transform.localPosition.y, 2);
		}
		descText.Text = info.TechnologyDesc;
        string colors = string.Empty;
        // The required level is colored only when it is above the player's current level.
        if (to.LearnGeneralLevel > Globals.Instance.MGameDataManager.MActorData.BasicData.Level)
            colors = GUIFontColor.NewColor8H;     //不够的话，科技的要求等级显示为黄色
		levelText.Text = colors + string.Format(Globals.Instance.MDataTableManager.GetWordText(21700005), to.LearnGeneralLevel);

        if (info.IsResearch)
        {
            startBtn.Text = Globals.Instance.MDataTableManager.GetWordText(21700009);
        }
        else
        {
            startBtn.Text = Globals.Instance.MDataTableManager.GetWordText(21700008);
        }
       
		item.SetProgress(info,to);
        // Seconds left equal the points still needed divided by points per second. Example: 600
        // needed, 150 done, speed 0.5 gives 900.
        float time = (to.ConsumeStudyPoints - info.StudyPoints)/Globals.Instance.MGameDataManager.techStudySpeed;
	    item.SetLeftTime(true,(int)time);

        // Items that are not researching hide the time and acceleration controls. For researching
        // items this method does not bring them forward; the server reply handlers do that.
        if (!info.IsResearch)
        {
            item.SetLeftTime(false, (int)time);
            HiddenControl(accelerByYBBtn,false);
            HiddenControl(accelerByNormlBtn,false);
            HiddenControl(leftTimeText,false);
        }
    }

	/// <summary>
	/// 插入无科技图标
	/// </summary>
	/// <param name="_type"></param>
	/// <param name="idx"></param>
	private void InsertScrollItemNull(PageType _type, int idx)
	{
		// Adds a "waiting for research" placeholder with no TechInfo, so data lookups and the
		// reply searches skip it.
		GameObject itemHolder = new GameObject("Container" + idx);
		UIListItemContainer uiContainer = itemHolder.AddComponent<UIListItemContainer>();

		
		UIButton item = UnityEngine.Object.Instantiate(technologyItemNullPrefab) as UIButton;
		// The name "techItem" is what later FindChild calls look up.
		item.name = "techItem";  
		item.transform.localPosition = new Vector3(0,15.0f,-1.0f);
		uiContainer.MakeChild(item.gameObject);

		if(_type == PageType.ProducePage)
		    produceScrollList.AddItem(uiContainer);
        else if (_type == PageType.BattlePage)
            battleScrollList.AddItem(uiContainer);
        else if (_type == PageType.FormationPage)
            formationScrollList.AddItem(uiContainer);
	}

    /// <summary>
	/// 插入滚动条（显示研究建筑物）
	/// </summary>
	/// <param name="_type"></param>
	/// <param name="idx"></param>
	private void InsertScrollItem(PageType _type, GameData.TechInfo info, int idx)
    {
        // Builds a real tech entry: it clones the prefab, draws it from info, then appends it to
        // the list for the given page.
        GameObject itemHolder = new GameObject("Container" + idx);
        UIListItemContainer uiContainer = itemHolder.AddComponent<UIListItemContainer>();

        UIButton item = UnityEngine.Object.Instantiate(technologyItemPrefab) as UIButton;
		item.name = "techItem";
		item.transform.localPosition = new Vector3(0,15.0f,-1.0f);

        uiContainer.MakeChild(item.gameObject);

        // Runs before AddItem, so the item is filled in when the list lays it out.
        UpdateTechItemGUI(info, uiContainer);

		if(_type == PageType.ProducePage)
		    produceScrollList.AddItem(uiContainer);
        else if (_type == PageType.BattlePage)
            battleScrollList.AddItem(uiContainer);
        else if (_type == PageType.FormationPage)
            formationScrollList.AddItem(uiContainer);
    }

	/// <summary>
	/// 更新总界面（比如 选择生产 战斗 阵型，就会更新对应的界面)
	/// </summary>
    private void UpdateUIPage()
    {
		// Brings the current page's list forward, pushes the other two back, then rebuilds one dot
		// for every three items in that list.
		int highLightCount = 0;
        if (currentPageType == PageType.ProducePage)
        {
            HiddenControl(produceScrollList,true);
			HiddenControl(battleScrollList,false);
			HiddenControl(formationScrollList,false);

			// Counts the items under the list's "Mover" child to size the dot row.
			highLightCount = produceScrollList.transform.FindChild("Mover").transform.GetChildCount();
        }
        else if (currentPageType == PageType.BattlePage)
        {
			HiddenControl(produceScrollList,false);
			HiddenControl(battleScrollList,true);
			HiddenControl(formationScrollList,false);
			highLightCount = battleScrollList.transform.FindChild("Mover").transform.GetChildCount();
        }
		else if(currentPageType == PageType.FormationPage)
		{
			HiddenControl(produceScrollList,false);
			HiddenControl(battleScrollList,false);
			HiddenControl(formationScrollList,true);
			highLightCount = formationScrollList.transform.FindChild("Mover").transform.GetChildCount();
		}

		//更新下面闪动的
		Transform highLightRoot = _mRootTransform.FindChild("ScrollPosGroup");

		// Unity delays Destroy until the end of the frame, so the child count stays fixed while
		// this loop runs.
		for(int i = 0; i<highLightRoot.GetChildCount(); i++)
		{
			UnityEngine.Object.Destroy(highLightRoot.GetChild(i).gameObject);
		}

		
		// Example: 7 items gives ceil(7/3) = 3 dots. With scrollSpace 50, the offset is -50 *
		// ceil(3/2) = -100, so the dots sit at x = 100, 150 and 200.
		int totalPageNum = Mathf.CeilToInt(highLightCount/3.0f);
		float debugPos = -scrollSpace * Mathf.CeilToInt(totalPageNum / 2.0f);
		// The old dots are dropped from the list right away, even though their objects are
		// destroyed later.
		_scrollPosSprites.Clear();
		for(int i = 0; i < totalPageNum; i++)
		{
			PackedSprite posSprite = UnityEngine.Object.Instantiate(_scrollPosPrefab) as PackedSprite;
			posSprite.gameObject.transform.parent = highLightRoot;
			posSprite.transform.localPosition = new Vector3(i * scrollSpace - debugPos, 7, 0);
			_scrollPosSprites.Add(posSprite);
		}
		updateScrollPositionSpot();
    }

    /// <summary>
    /// Updates the data.
    /// </summary>
    public void UpdateData()
    {
        // Does nothing before InitializeGUI has run.
        if (!_mIsLoaded)
            return;
		
		// Hides the radar scan, then builds all three tech lists.
		GUIRadarScan.Hide();
        //更新技术数据
		CreateAllTechList();

        //跳转
		GUIFormation formationGUI = Globals.Instance.MGUIManager.GetGUIWindow<GUIFormation>();
		// A pending jump from the formation window opens the formation tab and clears its flag.
		// Otherwise the produce tab is set, which replaces any tab chosen while the lists were
		// built.
		if(formationGUI != null &&  formationGUI.isFormation2Technology)
		{
			formationGUI.isFormation2Technology = false;
			formationBtn.Value = true;
		}
		else
		{
			produceBtn.Value = true;
		}
		// Shows the current study speed and technology value.
		UpdateTips();
    }


	private void CreateAllTechList()
	{
		// Builds the three lists in order. Each is padded with placeholders up to 3 entries.
		// Example: one produce tech adds placeholders at indexes 1 and 2. A researching tech
		// selects its page's tab, and a later list's researching tech replaces an earlier choice.
		int idx = 0;
		float topValue = 0;
		foreach(GameData.TechInfo info in Globals.Instance.MGameDataManager.produceTeches)
		{
			InsertScrollItem(PageType.ProducePage, info, idx);
			if(info.IsResearch)
			{
				produceBtn.Value = true;
				currentPageType = PageType.ProducePage;
				topValue = (float)idx/ (float)Globals.Instance.MGameDataManager.produceTeches.Count;
			}
			idx++;
		}

        // idx carries on from the real entries, so the placeholders continue the container
        // numbering.
        for (; idx < 3; idx++)
        {
			InsertScrollItemNull(PageType.ProducePage, idx);
        }

		idx = 0;
        foreach (GameData.TechInfo info in Globals.Instance.MGameDataManager.warTeches)
        {
			InsertScrollItem(PageType.BattlePage, info, idx);
			if(info.IsResearch)
			{
				battleBtn.Value = true;
                currentPageType = PageType.BattlePage;
				topValue = (float)idx/ (float)Globals.Instance.MGameDataManager.warTeches.Count;
			}
			idx++;
        }

        for (; idx < 3; idx++)
        {
			InsertScrollItemNull(PageType.BattlePage, idx);
        }

		idx = 0;
        foreach (GameData.TechInfo info in Globals.Instance.MGameDataManager.formationTeches)
        {
			InsertScrollItem(PageType.FormationPage, info, idx);
            if (info.IsResearch)
            {
                formationBtn.Value = true;
                currentPageType = PageType.FormationPage;
				topValue = (float)idx/ (float)Globals.Instance.MGameDataManager.formationTeches.Count;
            }
			idx++;
        }


        for (; idx < 3; idx++)
        {
			InsertScrollItemNull(PageType.FormationPage, idx);
        }

		// Sends every list back to its first item, with no animation.
		produceScrollList.ScrollToItem(0, 0.0f);
		battleScrollList.ScrollToItem(0, 0.0f);
		formationScrollList.ScrollToItem(0, 0.0f);
	}
	/// <summary>
	/// 更新速度
	/// </summary>
	public void UpdateTips()
	{
		Debug.Log("Speed:" + Globals.Instance.MGameDataManager.techStudySpeed);
		PlayerData  playerData = Globals.Instance.MGameDataManager.MActorData;
		
		// The speed is shown times 10. Example: 0.5 points per second appears as 5.
		tipsText.Text = string.Format(Globals.Instance.MDataTableManager.GetWordText(21700011), Globals.Instance.MGameDataManager.techStudySpeed*10);
		currTechValText.Text = Globals.Instance.MDataTableManager.GetWordText(21700012) + playerData.WealthData.TechnologyValue;
	}
}
