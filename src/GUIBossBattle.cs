/*
 * Runs the boss-battle window, which has an info page shown outside the fight and a battle page
 * shown while the boss status is 1. InitializeGUI asks the server for reward and battle info and
 * routes the buttons to ButtonDelegate. JudgeFighting later chooses the page and starts a
 * once-per-second countdown, and in battle mode it also builds a scene prefab and moves the main
 * camera onto it, which DestroyBossBattlePrefab undoes. One shared modal dialog serves many cases:
 * callers set theDialogType, ShowDialog fills in the text, and the OK branch of ButtonDelegate
 * reads theDialogType to pick the follow-up action. Most show and hide steps push objects to z = 5
 * or far along x instead of deactivating them.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using Engine.Utility;
using ProtoBuf;
using sg;

public class GUIBossBattle : GUIWindowForm
{
    /// <summary>
    /// Only one of pageInfo and pageBattle is on screen at a time; ShowPage puts the hidden one at
    /// x = 10000 and the visible one at the origin.
    /// </summary>
    public UnityEngine.GameObject pageInfo;
    public UnityEngine.GameObject pageBattle;
    public SpriteText labelTipsTitles;
    public SpriteText labelInfoTime;
    public SpriteText labelBattleTime;
    public SpriteText labelRuleInfo;
    public SpriteText labelTips;
    public SpriteText labelMyName;
    public SpriteText labelMyLevel;
    public SpriteText labelMyPaiMing;
    public SpriteText labelMyHunt;
    public PackedSprite myAvatar;
    public PackedSprite myShipRepair;
    public UIButton btnRuleInfo;
    public UIButton btnReturn;
    public UIButton btnAttackTop;
    public UIButton btnClosePageInfo;
    public UIButton btnCloseBattleInfo;
    public UIButton btnAttack;
    public UIButton btnChat;
    public UIProgressBar progressTime;
    public TScrollList tScrollList;
    public TScrollList tScrollAttackList;
    public PackedSprite bNumber;
    public UIProgressBar progressBarBlood;
    public UIButton _ShipButton;
    public Bubble m_chatBubble;
    public UnityEngine.GameObject theDialog;
    public SpriteText theShipName;
    public SpriteText labelBossName;
    public GameObject BossZhanScenePrefab;

    /// <summary>
    /// InitBossBattlePrefab saves the main camera's pose here before moving the camera, and
    /// DestroyBossBattlePrefab restores it.
    /// </summary>
    private Vector3 mFormerCameraPosInCamera = Vector3.zero;
    private Vector3 mFormerCameraRotInCamera = Vector3.zero;
    /// <summary>
    /// The battle scene instance is non-null only between InitBossBattlePrefab and
    /// DestroyBossBattlePrefab, and the destroy step does nothing unless it is set.
    /// </summary>
    private GameObject mBossZhanSceneInst;
    /// <summary>
    /// The value stays -1 until JudgeFighting runs, and Update skips the progress bar while it is
    /// -1.
    /// </summary>
    private int totalTime = -1;
    //dialog
    private int _shipID;
    private SpriteText theTitleText;
    private SpriteText theMsgText;
    private UIButton btnOk;
    private UIButton btnCancel;
    private UIStateToggleBtn theToggleButton;
    private SpriteText btnAttackTxt;

    /// <summary>
    /// ShowRuleInfo sets this flag and the Return button clears it; while it is true, Return does
    /// not switch pages or shift the title label.
    /// </summary>
    private bool isClickRule = false;
    private bool isNotShowClearCDTips = false;

    [HideInInspector]
    public int theCDTime = 30;

    [HideInInspector]
    public int nextTime = -1;

    private UnityEngine.Camera _uICamera;
    private UnityEngine.Camera _mainCamera;

    /// <summary>
    /// SetBloodProgressVisible looks this up by name on first use and keeps it afterwards.
    /// </summary>
    private GameObject bloodProgress;

    private SpriteText[] shipNames;

    [HideInInspector]
    public BattleBloodControl _bloodControl;

    private int mCurrSelectPlayerID;

    /// <summary>
    /// The _mIsLoaded guard makes this setup run once even if it is called again. The header label
    /// is several word-table entries joined with fixed runs of spaces, and the Return button
    /// rebuilds the same string, so the two must be changed together.
    /// </summary>
    public override void InitializeGUI()
    {
        if (_mIsLoaded)
            return;

        _mIsLoaded = true;

        GUILevel = 15;

        NetSender.Instance.RequestBossBattleGetReward();
        NetSender.Instance.RequestBossBattleInfo();

        theDialogType = EBossBattleDialogType.BOSS_BATTLE_EMPTY;
        labelTipsTitles.Text = "" + Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600004) +
            "    " + Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900037) + "     " +
            Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900038) + " " +
            Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700006) + "                 " +
            Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600007);
        btnRuleInfo.SetValueChangedDelegate(ButtonDelegate);
        btnReturn.SetValueChangedDelegate(ButtonDelegate);
        btnAttackTop.SetValueChangedDelegate(ButtonDelegate);
        btnCloseBattleInfo.SetValueChangedDelegate(ButtonDelegate);
        btnClosePageInfo.SetValueChangedDelegate(ButtonDelegate);
        btnAttack.SetValueChangedDelegate(ButtonDelegate);
        // The label is the button's first child, and its text also stores state: ButtonDelegate
        // compares it with word 24700017 to tell "ready to attack" from "cooling down".
        btnAttackTxt = btnAttack.transform.GetChild(0).GetComponent<SpriteText>();
        btnAttackTxt.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700017);

        // These dialog parts are found by child name, so renaming them in the prefab makes these
        // lookups return null.
        theTitleText = theDialog.transform.FindChild("Title").GetComponent<SpriteText>();
        theMsgText = theDialog.transform.FindChild("Msg").GetComponent<SpriteText>();
        btnOk = theDialog.transform.FindChild("Button1OK").GetComponent<UIButton>();
        btnCancel = theDialog.transform.FindChild("Button1Cancel").GetComponent<UIButton>();
        theToggleButton = theDialog.transform.FindChild("Toggle1").GetComponent<UIStateToggleBtn>();
        btnOk.SetValueChangedDelegate(ButtonDelegate);
        btnCancel.SetValueChangedDelegate(ButtonDelegate);

        m_chatBubble.SetVisible(false);

        // The starting layout shows the rule button rather than Return, brings the current ranking
        // list forward and hides the rule and history text.
        SetReturnVisiable(true);
        SetAttackListVisiable(true);
        SetHistoryListVisiable(false);

        // The chat button has its own handler instead of ButtonDelegate; it asks the GUI manager
        // to create the chat window and shows it in the creation callback.
        btnChat.SetValueChangedDelegate(delegate(IUIObject obj)
        {
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIChat>(delegate(GUIChat gui)
            {
                gui.SetVisible(true);
            });
        });
        
    }
		
	
	/// <summary>
	/// The icon is placed over a world point. The point is projected to viewport space (0..1),
	/// shifted so (0.5, 0.5) becomes the origin, scaled to screen pixels at z = 100, moved by the
	/// offset, and divided by the parent's scale. For example, viewport (0.75, 0.5) on a 960x640
	/// screen gives (240, 0, 100) before the offset. _mainCamera must already be set by NameStrip
	/// or ButtonStrip.
	/// </summary>
	public void DisplayShipRepairIcon(Vector3 position, Vector3 offset)
	{
        if (myShipRepair.gameObject.active == false)
        {
            myShipRepair.gameObject.active = true;
        }

        // The icon is re-parented to the 3D item layer on each call, and its scale is reset, so
        // the projected position is read in that parent's space.
        myShipRepair.transform.parent = Singleton<Globals>.Instance.M3DItemManager.EZ3DItemParent;
        myShipRepair.transform.localScale = Vector3.one;

        Vector3 nPos = _mainCamera.WorldToViewportPoint(position);
        Vector3 pos = new Vector3((nPos.x - 0.5f) * Screen.width, (nPos.y - 0.5f) * Screen.height, 100);
        Vector3 finalPos = pos + offset;
        finalPos.x *= Singleton<Globals>.Instance.M3DItemManager.EZ3DItemParentScaleInv.x;
        finalPos.y *= Singleton<Globals>.Instance.M3DItemManager.EZ3DItemParentScaleInv.y;

        myShipRepair.transform.localPosition = finalPos;
	}

    public void DisplayShipButton(int shipID, Vector3 position, Vector3 offset, ShipButton item)
    {
        ButtonStrip(_ShipButton, shipID, position, offset, item);
    }

    public void DisPlayShipName(int shipID, Vector3 position, Vector3 offset, string name)
    {
        NameStrip(theShipName, shipID, position, offset, name);
    }

    /// <summary>
    /// The cameras and ship id are cached before Init because UpdateBloodStripValue, which Init
    /// calls, projects through _mainCamera.
    /// </summary>
    public void NameStrip(SpriteText shipName, int shipID, Vector3 position, Vector3 offset, string name)
    {
        _uICamera = Singleton<Globals>.Instance.MGUIManager.MGUICamera;
        _mainCamera = Camera.main;
        _shipID = shipID;
        Init(shipName, position, offset, name);
    }

    /// <summary>
    /// The template is cloned and theShipName is then pointed at the clone. DisPlayShipName passes
    /// theShipName as the template, so each call copies the most recent label, and only the newest
    /// one stays reachable from this field.
    /// </summary>
    private void Init(SpriteText shipName, Vector3 position, Vector3 offset, string name)
    {
        theShipName = Instantiate(shipName) as SpriteText;
        
        C_BossBattle script = (C_BossBattle)FindObjectOfType(typeof(C_BossBattle));


        theShipName.gameObject.name = "TheShipName";
        theShipName.characterSize = 20;
        theShipName.gameObject.transform.parent = Singleton<Globals>.Instance.M3DItemManager.EZ3DItemParent;
        theShipName.gameObject.transform.localScale = Vector3.one;
        theShipName.Text = name;
        UpdateBloodStripValue(position, offset, true);
    }

    public void ButtonStrip(UIButton shipButton, int shipID, Vector3 position, Vector3 offset, ShipButton item)
    {
        _uICamera = Singleton<Globals>.Instance.MGUIManager.MGUICamera;
        _mainCamera = Camera.main;
        _shipID = shipID;
        Init(shipButton, position, offset, item);
    }

    /// <summary>
    /// Each call clones the template button and hands it to the ShipButton item. The item is also
    /// stored in the button's Data so that ShipButtonDelegate can recover it on click. _ShipButton
    /// is replaced by the new clone, just as theShipName is in the label path.
    /// </summary>
    private void Init(UIButton shipButton, Vector3 position, Vector3 offset, ShipButton item)
    {
        _ShipButton = Instantiate(shipButton) as UIButton;
        _ShipButton.gameObject.transform.parent = Singleton<Globals>.Instance.M3DItemManager.EZ3DItemParent;
        _ShipButton.gameObject.transform.localScale = Vector3.one;
        item.shipButton = _ShipButton;
        item.shipButton.Data = item;
        item.shipButton.SetValueChangedDelegate(ShipButtonDelegate);
        UpdateBloodStripValue(position, offset, false);
    }

    /// <summary>
    /// This uses the same world-to-screen projection as DisplayShipRepairIcon. It moves only the
    /// most recent clone: the button when isShipName is false, and the name label when it is true.
    /// </summary>
    public void UpdateBloodStripValue(Vector3 position, Vector3 offset, bool isShipName)
    {
        Vector3 nPos = _mainCamera.WorldToViewportPoint(position);
        Vector3 pos = new Vector3((nPos.x - 0.5f) * Screen.width, (nPos.y - 0.5f) * Screen.height, 100);
        Vector3 finalPos = pos + offset;
        finalPos.x *= Singleton<Globals>.Instance.M3DItemManager.EZ3DItemParentScaleInv.x;
        finalPos.y *= Singleton<Globals>.Instance.M3DItemManager.EZ3DItemParentScaleInv.y;
        if (!isShipName)
        {
            _ShipButton.transform.localPosition = finalPos;
        }
        else
        {
            theShipName.transform.localPosition = finalPos;
        }
    }

    /// <summary>
    /// The ShipButton is read back from the button's Data, and the handler acts only if the sender
    /// is that item's own button. It then fills the right-hand panel and moves the scene's
    /// selection frame onto the ship at the item's index in C_BossBattle.myShips, matching both
    /// position and rotation.
    /// </summary>
    private void ShipButtonDelegate(IUIObject _btn)
    {
        ShipButton item = (ShipButton)_btn.Data;
        if (_btn == item.shipButton)
        {
            UpdateRightInfo(item);

            C_BossBattle script = (C_BossBattle)FindObjectOfType(typeof(C_BossBattle));
            script.mySelectFrame.transform.position = script.myShips[item.GetC_BossBattleShipIndex()].transform.position;
            script.mySelectFrame.transform.rotation = script.myShips[item.GetC_BossBattleShipIndex()].transform.rotation;
            
        }
    }

    /// <summary>
    /// The level, rank and damage labels each join a word-table prefix and the value with one
    /// space.
    /// </summary>
    public void UpdateRightInfo(ShipButton t_data)
    {
        labelMyName.Text = t_data.GetRoleName();
        labelMyLevel.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20600032) + " " + t_data.GetRoleDegree();
        labelMyPaiMing.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900039) + " " + t_data.GetRoleHarmNo();
        labelMyHunt.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700006) + " " + t_data.GetRoleTotalHarm();
        myAvatar.PlayAnim(t_data.GetRoleImage());
    }

    /// <summary>
    /// The server is asked for the history ranking and the rules text in both modes. Boss status 1
    /// selects battle mode. The other mode's timer is cancelled first so that only one per-second
    /// countdown runs.
    /// </summary>
    public void JudgeFighting()
    {
        NetSender.Instance.RequestBossBattleGetHistoryPlayerTop();
        NetSender.Instance.RequestBossBattleDescription();

        if (Singleton<Globals>.Instance.MGameDataManager.GetBossStatus() == 1)
        {
            CancelInvoke("InvokeUpdateInfoTime");
            ShowPage(true);

            Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_BOSSBATTLE);
            InitBossBattlePrefab();

            // A fresh BattleBloodControl is built on each entry to battle, wired to the
            // damage-number prefab and the resized blood bar.
            progressBarBlood.width = 200;
            progressBarBlood.height = 10;
            _bloodControl = new BattleBloodControl();
            _bloodControl.numberPreb = bNumber;
            _bloodControl.progressBarBlood = progressBarBlood;
            totalTime = Singleton<Globals>.Instance.MGameDataManager.GetContinueSecond();
			nextTime = Singleton<Globals>.Instance.MGameDataManager.GetNextStatusRemainderSecond();
			// The first progress value divides elapsed time by remaining time. For example, with a
			// duration of 600 and 450 remaining, this gives 150 / 450 ≈ 0.33. Update then
			// recomputes the value every frame.
			UpdatePageProgress(Singleton<Globals>.Instance.MGameDataManager.GetContinueSecond()-nextTime, 
				Singleton<Globals>.Instance.MGameDataManager.GetNextStatusRemainderSecond());
            // A start delay of 0 makes the time label fill in at once instead of after one second.
            InvokeRepeating("InvokeUpdateBattleTime", 0, 1);
        }
        else
        {
            CancelInvoke("InvokeUpdateBattleTime");
            ShowPage(false);

            totalTime = Singleton<Globals>.Instance.MGameDataManager.GetContinueSecond();
            nextTime = Singleton<Globals>.Instance.MGameDataManager.GetNextStatusRemainderSecond();
            // The info branch sets the same timing fields as the battle branch; only the page, the
            // timer method and the label differ.
            UpdatePageProgress(Singleton<Globals>.Instance.MGameDataManager.GetContinueSecond() - nextTime,
                Singleton<Globals>.Instance.MGameDataManager.GetNextStatusRemainderSecond());
            InvokeRepeating("InvokeUpdateInfoTime", 0, 1);
        }
    }

    /// <summary>
    /// Once JudgeFighting has set totalTime, the bar shows the elapsed share of the full duration
    /// every frame. For example, a duration of 600 with nextTime at 450 gives 150 / 600 = 0.25.
    /// </summary>
    void Update()
    {
        if (totalTime != -1)
        {
            UpdatePageProgress(Singleton<Globals>.Instance.MGameDataManager.GetContinueSecond() - nextTime,
                Singleton<Globals>.Instance.MGameDataManager.GetContinueSecond());
        }
    }

    /// <summary>
    /// The scene prefab is placed at the x and z of the "BattleCamStartPos" object with y = 0. The
    /// main camera's pose is saved before anything moves. The prefab's own camera is disabled and
    /// its pose is copied onto the main camera, so only one camera renders the scene.
    /// </summary>
    private void InitBossBattlePrefab()
    {
        var startPos = GameObject.Find("BattleCamStartPos");
        mBossZhanSceneInst = (GameObject)Instantiate(BossZhanScenePrefab);
        mBossZhanSceneInst.transform.position = new Vector3(startPos.transform.position.x, 0, startPos.transform.position.z);

        mFormerCameraPosInCamera = Camera.main.transform.position;
        mFormerCameraRotInCamera = Camera.main.transform.localEulerAngles;

        var bossZhanSceneCam = GameObject.Find("BossZhanCamera").GetComponent<Camera>();
        bossZhanSceneCam.enabled = false;

        Camera.main.transform.position = bossZhanSceneCam.transform.position;
        Camera.main.transform.rotation = bossZhanSceneCam.transform.rotation;
    }

    /// <summary>
    /// If a battle scene exists, this removes it, restores the saved camera pose, shows the main
    /// tank window again and sets the game state back to the port state.
    /// </summary>
    public void DestroyBossBattlePrefab()
    {
        if (mBossZhanSceneInst != null)
        {
            DestroyObject(mBossZhanSceneInst);
            mBossZhanSceneInst = null;

            Camera.main.transform.position = mFormerCameraPosInCamera;
            Camera.main.transform.localEulerAngles = mFormerCameraRotInCamera;

            GUIMainTank guiMainTank = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
            guiMainTank.SetVisible(true);

            Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_PORT);
        }
    }

    /// <summary>
    /// Each row is "rank,name,level,damage,rewards", where rank = index + 1. The item reward is
    /// added only when its count is above 0 and its id is not -1, and the rewards are joined with
    /// "、". For example, index 0 with money 100 and feat 20 gives
    /// "1,Name,30,5000,&lt;money&gt;x100、&lt;feat&gt;x20、". The player's own row puts NewColor3H
    /// before every field. Otherwise the last-killer row uses NewColor8H, so the player's own
    /// colour wins if both apply.
    /// </summary>
    public void FillRewardTopList(BI_BossBattle_Player_Top_Mes _data, int index, ref string[] items)
    {
        string theRewarItems = string.Empty;
        if (_data.rewardItemNumber > 0 && _data.rewardItemId != -1)
        {
            string itemName = Singleton<Globals>.Instance.MDataTableManager.GetConfig<ItemConfig>().GetItemElementById(_data.rewardItemId).TmpName;
            theRewarItems = itemName + "x" + _data.rewardItemNumber + "、" + theRewarItems;
        }
        if (_data.rewardMoney > 0)
        {
            theRewarItems = theRewarItems + Singleton<Globals>.Instance.MDataTableManager.GetWordText(10810258) + 
                "x" + _data.rewardMoney + "、";
        }
        if (_data.rewardFeat > 0)
        {
            theRewarItems = theRewarItems + Singleton<Globals>.Instance.MDataTableManager.GetWordText(10810260) + 
                "x" + _data.rewardFeat + "、";
        }
        if (_data.rewardHonor > 0)
        {
            theRewarItems = theRewarItems + Singleton<Globals>.Instance.MDataTableManager.GetWordText(10810263) + 
                "x" + _data.rewardHonor;
        }
        items[index] = "" + (index + 1) + ","+ _data.roleName + "," + _data.roleDegree + 
            "," + _data.harm +"," + theRewarItems;
        if (_data.roleName == Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Name)
        {
            items[index] = "" + GUIFontColor.NewColor3H + (index + 1) + ","+ 
                GUIFontColor.NewColor3H + _data.roleName + "," + GUIFontColor.NewColor3H + _data.roleDegree + 
                "," + GUIFontColor.NewColor3H + _data.harm +"," + GUIFontColor.NewColor3H + theRewarItems;
        }
        else if (_data.isLastKilled)
        {
            items[index] = "" + GUIFontColor.NewColor8H + (index + 1) + ","+ 
                GUIFontColor.NewColor8H + _data.roleName + "," +GUIFontColor.NewColor8H + _data.roleDegree + 
                "," + GUIFontColor.NewColor8H + _data.harm +"," + GUIFontColor.NewColor8H + theRewarItems;
        }
    }

    /// <summary>
    /// This builds the same row without the reward column, and only the player's own row is
    /// coloured.
    /// </summary>
    public void FillAttackTopList(BI_BossBattle_Player_Top_Mes _data, int index, ref string[] items)
    {
        items[index] = "" + (index + 1) + ","+ _data.roleName + "," + _data.roleDegree + 
            "," + _data.harm;
        if (_data.roleName == Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Name)
        {
            items[index] = "" + GUIFontColor.NewColor3H + (index + 1) + ","+ 
                GUIFontColor.NewColor3H + _data.roleName + "," + GUIFontColor.NewColor3H + _data.roleDegree + 
                "," + GUIFontColor.NewColor3H + _data.harm;
        }
    }

    /// <summary>
    /// True shows the rule button and disables Return; false does the opposite. A button is hidden
    /// by moving it to z = 5 and turning off its collider, so it can't be clicked, and shown by
    /// moving it to z = -5.
    /// </summary>
    public void SetReturnVisiable(bool isVisiable)
    {
        if (isVisiable)
        {
            btnReturn.transform.localPosition = new Vector3(btnReturn.transform.localPosition.x, btnReturn.transform.localPosition.y, 5.0f);
            btnReturn.collider.enabled = false;
            btnRuleInfo.transform.localPosition = new Vector3(btnRuleInfo.transform.localPosition.x, btnRuleInfo.transform.localPosition.y, -5.0f);
            btnRuleInfo.collider.enabled = true;
        }
        else
        {
            btnReturn.transform.localPosition = new Vector3(btnReturn.transform.localPosition.x, btnReturn.transform.localPosition.y, -5.0f);
            btnReturn.collider.enabled = true;
            btnRuleInfo.transform.localPosition = new Vector3(btnRuleInfo.transform.localPosition.x, btnRuleInfo.transform.localPosition.y, 5.0f);
            btnRuleInfo.collider.enabled = false;
        }
    }

    /// <summary>
    /// True brings tScrollList forward with tips text 24700004 and puts tScrollAttackList behind
    /// it. False swaps the two lists and uses tips text 24700030.
    /// </summary>
    public void SetAttackListVisiable(bool isVisiable)
    {
        if (isVisiable)
        {
            tScrollList.transform.localPosition = new Vector3(tScrollList.transform.localPosition.x, tScrollList.transform.localPosition.y, -5.0f);
            labelTips.Text = "" + Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700004);
            tScrollAttackList.transform.localPosition = new Vector3(tScrollAttackList.transform.localPosition.x, tScrollAttackList.transform.localPosition.y, 5.0f);
        }
        else
        {
            tScrollList.transform.localPosition = new Vector3(tScrollList.transform.localPosition.x, tScrollList.transform.localPosition.y, 5.0f);
            labelTips.Text = "" + Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700030);
            tScrollAttackList.transform.localPosition = new Vector3(tScrollAttackList.transform.localPosition.x, tScrollAttackList.transform.localPosition.y, -5.0f);
        }
    }

    /// <summary>
    /// Callers set this before calling ShowDialog, and the OK button reads it to decide what
    /// confirming does.
    /// </summary>
    public EBossBattleDialogType theDialogType;

    /// <summary>
    /// With one button, OK is centred at x = 0 and Cancel is pushed back with its collider off.
    /// With two buttons, OK moves to x = -157 and Cancel takes OK's depth and is clickable again.
    /// </summary>
    private void SetDialogBtnType(bool isCancel)
    {
        if (!isCancel)
        {
            btnOk.transform.localPosition = new Vector3(0f, btnOk.transform.localPosition.y, btnOk.transform.localPosition.z);
            btnCancel.transform.localPosition = new Vector3(btnCancel.transform.localPosition.x, btnCancel.transform.localPosition.y, 5.0f);
            btnCancel.collider.enabled = false;
        }
        else
        {
            btnOk.transform.localPosition = new Vector3(-157f, btnOk.transform.localPosition.y, btnOk.transform.localPosition.z);
            btnCancel.transform.localPosition = new Vector3(btnCancel.transform.localPosition.x, btnCancel.transform.localPosition.y, btnOk.transform.localPosition.z);
            btnCancel.collider.enabled = true;
        }
    }

    /// <summary>
    /// The blood strip is found by its clone name on first use. If it isn't found, nothing happens
    /// and the lookup is tried again on the next call. Being visible means the Default layer, and
    /// hidden means the GUI layer.
    /// </summary>
    void SetBloodProgressVisible(bool isVisible)
    {
        if (bloodProgress == null)
        {
            bloodProgress = GameObject.Find("ProgressBarBloodStrip(Clone)");
        }

        if (bloodProgress != null)
        {
            bloodProgress.layer = isVisible ? LayerMask.NameToLayer("Default") : LayerMask.NameToLayer("GUI");
        }
    }

    /// <summary>
    /// This single handler serves every button wired in InitializeGUI, including the dialog's OK
    /// and Cancel, and it tells them apart by reference.
    /// </summary>
    public void ButtonDelegate(IUIObject _btn)
    {
        if (_btn == btnAttackTop)
        {
            NetSender.Instance.RequestBossBattleGetPlayerTop();

            SetBloodProgressVisible(true);
        }
        else if (_btn == btnReturn)
        {
            // Return switches to the battle page and moves the title 190 units left only when the
            // rule text was not what was showing.
            if (!isClickRule)
            {
                ShowPage(true);
                labelTipsTitles.transform.localPosition -= new Vector3(190f, 0.0f, 0.0f);
            }

            isClickRule = false;
            SetAttackListVisiable(true);
            labelTipsTitles.Text = "" + Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600004) +
                "    " + Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900037) + "     " +
                Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900038) + " " +
                Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700006) + "                 " +
                Singleton<Globals>.Instance.MDataTableManager.GetWordText(24600007);
            SetReturnVisiable(true);
            SetHistoryListVisiable(false);
            SetBloodProgressVisible(false);

        }
        else if (_btn == btnClosePageInfo || _btn == btnCloseBattleInfo)
        {
            // During a fight, the close buttons ask the server to quit instead of closing the
            // window.
            if (Singleton<Globals>.Instance.MGameDataManager.GetBossStatus() == 1)
            {
                NetSender.Instance.RequestBossBattleQuitFighting();
            }
            else
            {
                Close(true);
            }
        }
        else if (_btn == btnAttack)
        {
            // If the label reads "ready", a contend request is sent. The collider is disabled so
            // the button can't be pressed again until the HIT_BOSS dialog or Cancel turns it back
            // on.
            if (btnAttackTxt.Text.Equals(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700017)))
            {
                NetSender.Instance.RequestBossBattleContend();
                btnAttack.collider.enabled = false;
            }
            else
            {
                btnAttack.collider.enabled = false;
                // The per-player preference "ShowClearCDTip" + PlayerID holds "true" or "false".
                // When it is "true", a paid clear-cooldown confirmation is shown, unless a
                // battle-end dialog type is pending. When it is missing or "false", the clear
                // request is sent directly.
                if (PlayerPrefs.HasKey("ShowClearCDTip" +
                    Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID) &&
                    Convert.ToBoolean(PlayerPrefs.GetString("ShowClearCDTip" +
                    Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID)))
                {
                    if (theDialogType != EBossBattleDialogType.BOSS_BATTLE_NORMAL_END &&
                        theDialogType != EBossBattleDialogType.BOSS_BATTLE_PLAYER_KILL_END &&
                        theDialogType != EBossBattleDialogType.BOSS_BATTLE_BOSS_RETREAT_END)
                    {
                        theDialogType = EBossBattleDialogType.BOSS_BATTLE_CLEAR_CD;
                        ShowDialog (EBossBattleDialogType.BOSS_BATTLE_CLEAR_CD);
                    }
                } 
                else
                {
                    NetSender.Instance.RequestBossBattleClearCD ();
                }
            }
        }
        else if (_btn == btnRuleInfo)
        {
            ShowRuleInfo();
        }
        else if (_btn == btnOk)
        {
            switch (theDialogType)
            {
                // All three end types tear the battle down in this order: hide the repair icon,
                // switch to the info page, stop the blood bar, destroy the boss blood strip and
                // the ship UI, restore the scene and camera, then ask for rewards.
                case EBossBattleDialogType.BOSS_BATTLE_NORMAL_END:
                case EBossBattleDialogType.BOSS_BATTLE_PLAYER_KILL_END:
                case EBossBattleDialogType.BOSS_BATTLE_BOSS_RETREAT_END:
                    myShipRepair.gameObject.active = false;
                    ShowPage(false);

                    C_BossBattle script = (C_BossBattle)FindObjectOfType(typeof(C_BossBattle));
                    script.isDisplayBloodProgressBar = false;

                    BattleBloodControl.DestoryBloodStrip(Singleton<Globals>.Instance.MGameDataManager.GetBossNpcId());
                    script.DestroyShipUI();

                    DestroyBossBattlePrefab();

                    NetSender.Instance.RequestBossBattleGetReward();
                    break;
                case EBossBattleDialogType.BOSS_BATTLE_HIT_BOSS:
                    C_BossBattle script1 = (C_BossBattle)FindObjectOfType(typeof(C_BossBattle));
                    // The repair icon goes over the second-to-last ship in myShips, so that array
                    // needs at least two entries. The cooldown label is shown at once and
                    // UpdateCDTime first ticks after one second.
                    DisplayShipRepairIcon(script1.myShips[script1.myShips.Length-2].transform.position, new Vector3(0.0f, 0.0f, 220.0f));
                    string startTimeStr = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700018);
                    string startTimeStrResult = string.Format(startTimeStr, theCDTime);
                    btnAttackTxt.Text = startTimeStrResult;
                    InvokeRepeating("UpdateCDTime", 1, 1);
                    break;
                case EBossBattleDialogType.BOSS_BATTLE_CLEAR_CD:
                    // Toggle state "two" stores "true", which keeps the confirmation for later
                    // cooldown presses. Any other state stores "false", so later presses skip the
                    // dialog.
                    if (theToggleButton.StateName == "two")
                    {
                        PlayerPrefs.SetString("ShowClearCDTip" + 
                            Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID, "true");
                    }
                    else
                    {
                        PlayerPrefs.SetString("ShowClearCDTip" + 
                            Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID, "false");
                    }
                    NetSender.Instance.RequestBossBattleClearCD();
                    break;
                // Both reward cases claim the reward and then run JudgeFighting again to refresh
                // the page and timers.
                case EBossBattleDialogType.BOSS_BATTLE_REWARD_INFO:
                    NetSender.Instance.RequestBossBattleReceiveReward();
                    JudgeFighting();
                    break;
                case EBossBattleDialogType.BOSS_BATTLE_END_REWARD_INFO:
                    NetSender.Instance.RequestBossBattleReceiveReward();
                    JudgeFighting();
                    break;
                case EBossBattleDialogType.INGOT_NOT_ENOUGH:
                    break;
            }

            // Whatever the case, the dialog is hidden by moving it 5000 units left; ShowDialog
            // puts it back at the origin.
            theDialog.transform.localPosition -= new Vector3(5000.0f, 0f, 0f);

        }
        else if (_btn == btnCancel)
        {
            btnAttack.collider.enabled = true;
            theDialog.transform.localPosition -= new Vector3(5000.0f, 0f, 0f);
        }
    }
        
    /// <summary>
    /// The bubble is sized to the chat button and is skipped if no bubble is assigned.
    /// </summary>
    public void PopupChatBubble(string text)
    {
        if (m_chatBubble != null) {
            m_chatBubble.PopupText(text, new Vector2(btnChat.width, btnChat.height));
        }
    }

    /// <summary>
    /// The player attack starts as a coroutine on this window but runs the C_BossBattle routine.
    /// The boss's reply is scheduled one second later, and isPlayerAttack is set at the same time.
    /// </summary>
    public void Attack()
    {

        C_BossBattle script = (C_BossBattle)FindObjectOfType(typeof(C_BossBattle));
        StartCoroutine(script.PlayerAttack());
        script.Invoke("BossAttack", 1f);
        script.isPlayerAttack = true;
    }

    /// <summary>
    /// The rules text fills the format arguments in this order: open time, duration in minutes,
    /// level limit. Setting isClickRule tells the next Return press that it is leaving the rules
    /// view.
    /// </summary>
    public void ShowRuleInfo()
    {
        GS2C_BossBattle_Description_Res des = Singleton<Globals>.Instance.MGameDataManager.
            GetBossBattleDescription();
        SetReturnVisiable(false);
        SetHistoryListVisiable(true);

        string labelTipsText = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700009);
        string labelTipsTextResult = string.Format(labelTipsText, des.openTime, des.continueMinute, des.limitDegree);
        labelRuleInfo.Text = labelTipsTextResult;
        labelTips.Text = "" + Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700030);
        isClickRule = true;
    }

    /// <summary>
    /// This runs once per second after a boss hit. Starting from 30, it shows 29, 28, …, 1, and the
    /// tick after 1 resets everything, about 30 seconds in all. The reset restores the "ready"
    /// text, which is what lets ButtonDelegate send a contend request again, and it stops the timer
    /// and hides the repair icon.
    /// </summary>
    void UpdateCDTime()
    {
        if (theCDTime <= 1)
        {
            btnAttackTxt.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700017);
            theCDTime = 30;
            CancelInvoke("UpdateCDTime");
            myShipRepair.gameObject.active = false;
        }
        else
        {
            theCDTime--;
            string startTimeStr = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700018);
            string startTimeStrResult = string.Format(startTimeStr, theCDTime);
            btnAttackTxt.Text = startTimeStrResult;
        }
    }

    /// <summary>
    /// True shows the rule text and hides the title, tips and history list; false reverses each
    /// one. Items are shown at z = -5 and hidden at z = 5.
    /// </summary>
    private void SetHistoryListVisiable(bool isVisiable)
    {
        if (isVisiable)
        {
            labelTipsTitles.transform.localPosition = new Vector3(labelTipsTitles.transform.localPosition.x, labelTipsTitles.transform.localPosition.y, 5.0f);
            labelTips.transform.localPosition = new Vector3(labelTips.transform.localPosition.x, labelTips.transform.localPosition.y, 5.0f);
            labelRuleInfo.transform.localPosition = new Vector3(labelRuleInfo.transform.localPosition.x, labelRuleInfo.transform.localPosition.y, -5.0f);
            tScrollList.transform.localPosition = new Vector3(tScrollList.transform.localPosition.x, tScrollList.transform.localPosition.y, 5.0f);
        }
        else
        {
            labelTipsTitles.transform.localPosition = new Vector3(labelTipsTitles.transform.localPosition.x, labelTipsTitles.transform.localPosition.y, -5.0f);
            labelTips.transform.localPosition = new Vector3(labelTips.transform.localPosition.x, labelTips.transform.localPosition.y, -5.0f);
            labelRuleInfo.transform.localPosition = new Vector3(labelRuleInfo.transform.localPosition.x, labelRuleInfo.transform.localPosition.y, 5.0f);
            tScrollList.transform.localPosition = new Vector3(tScrollList.transform.localPosition.x, tScrollList.transform.localPosition.y, -5.0f);
        }
    }

    /// <summary>
    /// Both list handlers are empty, so clicking a row does nothing.
    /// </summary>
    public void ListItemButtonDelegate(int index, IUIObject obj)
    {
        
    }

    public void ListButtonDelegate(int index, IUIObject obj)
    {
        
    }

    public void UpdateCurrentList()
    {
        FillCurrentList(Singleton<Globals>.Instance.MGameDataManager.GetPlayerTopMesList());
    }

    /// <summary>
    /// The array is sized from the game data's ranking list, and rows are filled in list order with
    /// rank = position + 1 before the list is filled and its effect set to 0.
    /// </summary>
    public void FillCurrentList(List<BI_BossBattle_Player_Top_Mes> _List)
    {
        string[] items;
        items = new string[Singleton<Globals>.Instance.MGameDataManager.GetPlayerTopMesList().Count];
        int index = 0;
        foreach (BI_BossBattle_Player_Top_Mes item in _List)
        {
            FillAttackTopList(item, index, ref items);
            index++;
        }
        tScrollAttackList.AddItems(items, ListItemButtonDelegate);
        tScrollAttackList.SetEffect(0);
    }

    public void UpdateHistoryList()
    {
        FillHistoryList(Singleton<Globals>.Instance.MGameDataManager.GetPlayerTopMesList());
    }

    /// <summary>
    /// This matches FillCurrentList but builds reward rows into tScrollList instead of the attack
    /// list.
    /// </summary>
    private void FillHistoryList(List<BI_BossBattle_Player_Top_Mes> _List)
    {
        string[] items;
        items = new string[Singleton<Globals>.Instance.MGameDataManager.GetPlayerTopMesList().Count];
        int index = 0;
        foreach (BI_BossBattle_Player_Top_Mes item in _List)
        {
            FillRewardTopList(item, index, ref items);
            index++;
        }
        tScrollList.AddItems(items, ListItemButtonDelegate);
        tScrollList.SetEffect(0);
    }

    /// <summary>
    /// The "don't show again" toggle is in front at z = -1 and behind at z = 5.
    /// </summary>
    private void ShowDialogToggle(bool isShow)
    {
        if (isShow)
        {
            theToggleButton.transform.localPosition = new Vector3(theToggleButton.transform.localPosition.x, theToggleButton.transform.localPosition.y, -1f);
        }
        else
        {
            theToggleButton.transform.localPosition = new Vector3(theToggleButton.transform.localPosition.x, theToggleButton.transform.localPosition.y, 5f);
        }
    }

    /// <summary>
    /// Every call brings the dialog to (0, 0, -100), resets the OK text and hides the toggle; each
    /// case then sets its own button layout and text. This method does not set theDialogType.
    /// </summary>
    public void ShowDialog(EBossBattleDialogType type)
    {
        theDialog.transform.localPosition = new Vector3(0, 0, -100);
        btnOk.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21200024);
        ShowDialogToggle(false);

        switch (type)
        {
            case EBossBattleDialogType.BOSS_BATTLE_NORMAL_END:
                SetDialogBtnType(false);
                string titleStr = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700024);
                string titleStrResult = string.Format(titleStr, Singleton<Globals>.Instance.MGameDataManager.GetBossName());
                theTitleText.Text = titleStrResult;
                string msgStr = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700025);
                string playerName = string.Empty;
                // If no end data exists, the killer's name is left empty instead of being read.
                if (!ReferenceEquals(Singleton<Globals>.Instance.MGameDataManager.GetBossBattleEnd(), null))
                {
                    playerName = Singleton<Globals>.Instance.MGameDataManager.GetBossBattleEnd().lastKilledBossPlayerName;
                }
                string msgStrResult = string.Format(msgStr, playerName);
                theMsgText.Text = msgStrResult;
                break;

            case EBossBattleDialogType.BOSS_BATTLE_PLAYER_KILL_END:
                SetDialogBtnType(false);
                string titleStr1 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700020);
                string titleStr1Result = string.Format(titleStr1, Singleton<Globals>.Instance.MGameDataManager.GetBossName());
                theTitleText.Text = titleStr1Result;
                string msgStr1 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700021);
                string msgStr1Result = string.Format(msgStr1, Singleton<Globals>.Instance.MGameDataManager.GetBossBattleEnd().rewardLastKillMoney);
                theMsgText.Text = msgStr1Result;
                break;

            case EBossBattleDialogType.BOSS_BATTLE_BOSS_RETREAT_END:
                SetDialogBtnType(false);
                string titleStr2 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700026);
                string titleStr2Result = string.Format(titleStr2, Singleton<Globals>.Instance.MGameDataManager.GetBossName());
                theTitleText.Text = titleStr2Result;

                theMsgText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700027);

                break;

            case EBossBattleDialogType.BOSS_BATTLE_CLEAR_CD:
                SetDialogBtnType(true);
                ShowDialogToggle(true);
                string msgStr3 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700029);
                string msgStr3Result = string.Format(msgStr3, Singleton<Globals>.Instance.MGameDataManager.GetClearCDConsumeIngot());

                theTitleText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700028);
                theMsgText.Text = msgStr3Result;

                break;

            // The reward message fills its arguments in this order: total damage, money, feat,
            // honor, item text. The item text stays empty unless the count is above 0 and the id
            // is not -1. OK is relabelled with word 22200014.
            case EBossBattleDialogType.BOSS_BATTLE_REWARD_INFO:
                SetDialogBtnType(false);
                GS2C_BossBattle_Get_Reward_Res res = Singleton<Globals>.Instance.MGameDataManager.GetBossBattleReward();
                string str = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700002);
                int hunt1 = res.totalHarm;
                int money1 = res.rewardMoney;
                int tater1 = res.rewardFeat;
                int honour1 = res.rewardHonor;
                string count1 = string.Empty;
                if (res.rewardItemNumber > 0 && res.rewardItemId != -1)
                {
                    string itemName = Singleton<Globals>.Instance.MDataTableManager.GetConfig<ItemConfig>().GetItemElementById(res.rewardItemId).TmpName;
                    count1 = count1 + itemName + "x" + res.rewardItemNumber;
                }
                string msgStr4 = string.Format(str, hunt1, money1, tater1, honour1, count1);
                theMsgText.Text = msgStr4;

                theTitleText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700001);
                btnOk.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(22200014);
                break;
            case EBossBattleDialogType.BOSS_BATTLE_END_REWARD_INFO:
                SetDialogBtnType(false);
                GS2C_BossBattle_Notify_End_Res endRes = Singleton<Globals>.Instance.MGameDataManager.GetBossBattleEnd();
                string endStr = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700002);
                int hunt2 = endRes.totalHarm;
                int money2 = endRes.rewardMoney;
                int tater2 = endRes.rewardFeat;
                int honour2 = endRes.rewardHonor;
                string count2 = string.Empty;
                if (endRes.rewardItemNumber > 0 && endRes.rewardItemId != -1)
                {
                    string itemName = Singleton<Globals>.Instance.MDataTableManager.GetConfig<ItemConfig>().GetItemElementById(endRes.rewardItemId).TmpName;
                    count2 = count2 + itemName + "x" + endRes.rewardItemNumber;
                }
                string endMsgStr = string.Format(endStr, hunt2, money2, tater2, honour2, count2);
                theMsgText.Text = endMsgStr;

                theTitleText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700001);
                btnOk.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(22200014);
                break;
            // This case shows a message with an empty title and a single OK button that only
            // closes the dialog.
            case EBossBattleDialogType.INGOT_NOT_ENOUGH:
                SetDialogBtnType(false);
                string titleFirstStr = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500088);
                theMsgText.Text = titleFirstStr;

                theTitleText.Text = string.Empty;
                break;

            // Showing the hit result re-enables the attack button that the contend press disabled;
            // the cooldown itself starts only when OK is pressed.
            case EBossBattleDialogType.BOSS_BATTLE_HIT_BOSS:
                SetDialogBtnType(false);
                theTitleText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700022);
                
                string msgStr5 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24700023);
                string msgStr5Result = string.Format(msgStr5, Singleton<Globals>.Instance.MGameDataManager.GetBossName(), Singleton<Globals>.Instance.MGameDataManager.GetBossBattleContend().harm, Singleton<Globals>.Instance.MGameDataManager.GetBossBattleContend().totalHarm);
                theMsgText.Text = msgStr5Result;
                btnAttack.collider.enabled = true;
                break;
        }
    }
    
    /// <summary>
    /// The counter stops at 0, so once the status time runs out the label keeps showing zero.
    /// </summary>
    private void InvokeUpdateInfoTime()
    {
		if(nextTime > 0)
		    nextTime--;
        UpdateTimeText(labelInfoTime, nextTime, 24600002);
    }
    
    /// <summary>
    /// The battle countdown is also copied onto the info-page label, so both pages show the same
    /// time.
    /// </summary>
    private void InvokeUpdateBattleTime()
    {
	    if(nextTime > 0)
		  nextTime--;
        UpdateTimeText(labelBattleTime, nextTime, 24600016);
        labelInfoTime.Text = labelBattleTime.Text;
    }

    /// <summary>
    /// The seconds are split into hours, minutes and seconds, each padded to two digits, and the
    /// hours appear only when above 0. For example, 3725 becomes "01:02:05" and 125 becomes
    /// "02:05". The result fills the word-table format string.
    /// </summary>
    private void UpdateTimeText(SpriteText timeText, int theTotalTime, int wordId)
    {
        string s1 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(wordId);
        int hour1 = theTotalTime / 3600;
        int minute1 = (theTotalTime - hour1 * 3600) / 60;
        int second1 = (theTotalTime - hour1 * 3600 - minute1 * 60) % 60;
        string h = hour1.ToString();
        string m = minute1.ToString();
        string s = second1.ToString();
        if (hour1 < 10)
        {
            h = "0" + hour1;
        }
        if (minute1 < 10)
        {
            m = "0" + minute1;
        }
        if (second1 < 10)
        {
            s = "0" + second1;
        }
        string timeInfo = string.Empty;
        if (hour1 > 0)
        {
            timeInfo = h + ":" + m + ":" + s;
        }
        else
        {
            timeInfo = m + ":" + s;
        }
        string resultStr = string.Format(s1, timeInfo);
        timeText.Text = resultStr;
    }

	/// <summary>
	/// The bar value is the ratio of the two arguments, so callers pass elapsed time first and the
	/// divisor second.
	/// </summary>
	private void UpdatePageProgress(int theUsedTime, int theTotalTime)
    {
        progressTime.Value = theUsedTime / (float)theTotalTime;
    }

    /// <summary>
    /// Battle mode scales the pages' parent to the screen relative to a 960x640 layout and
    /// deactivates the form root recursively. Info mode restores the form's own zoom factors and
    /// reactivates the form root.
    /// </summary>
    public void ShowPage(bool isBattle)
    {
        if (isBattle)
        {
            pageInfo.transform.localPosition = new Vector3(10000, 0, 0);
            pageBattle.transform.localPosition = new Vector3(0, 0, 0);

            pageBattle.transform.parent.localScale = new Vector3(Screen.width / 960f, Screen.height/640f, 1);
            _mFormRoot.gameObject.SetActiveRecursively(false);

        }
        else
        {
            pageInfo.transform.localPosition = new Vector3(0, 0, 0);
            pageBattle.transform.localPosition = new Vector3(10000, 0, 0);
            

            pageBattle.transform.parent.localScale = new Vector3(_mWZoomFactor, _mHZoomFactor, 1);
            _mFormRoot.gameObject.SetActiveRecursively(true);
        }
    }
}
