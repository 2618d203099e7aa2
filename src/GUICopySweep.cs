/*
 * Drives the copy sweep window: it lets the player pick a sweep count, checks its cost at five oil
 * per sweep, starts, speeds up or ends a sweep through network requests, and lists the results of
 * each copy. The chosen count, the auto-sell choice, the time left and the result data all live on
 * the sweep manager singleton, which this window both reads and writes. Server timer events are
 * subscribed in Awake and dropped in OnDestroy. They update the countdown, switch the main button
 * between start and speed-up, and rebuild the result list. Each button stores an EButtonType in
 * its Data, and one shared handler switches on it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Engine.Utility;
using UnityEngine;

public class GUICopySweep : GUIWindowForm
{
    /// <summary>
    /// Tags stored in each button's Data so that ButtonUpDelegate can tell the buttons apart.
    /// ButtonSweep swaps between StartSweep and SpeedSweep as the sweep state changes, and
    /// ButtonMax swaps between Max and Reset on each press.
    /// </summary>
    public enum EButtonType
    {
        StartSweep, //开始扫荡
        SpeedSweep, //加速扫荡
        EndSweep, //结束扫荡
        Plus, //加号
        Minus, //减号
        Max, //最大值
        Reset, //最大值的特殊状态
        AutoSell, //自动出售
        Null,
    }

    [SerializeField]
    public UIButton ButtonSweep;

    [SerializeField]
    public UIButton ButtonEndSweep;

    [SerializeField]
    public UIButton ButtonPlus;

    [SerializeField]
    public UIButton ButtonMinus;

    [SerializeField]
    public UIButton ButtonMax;

    [SerializeField]
    public SpriteText textSweepCount;

    [SerializeField]
    public SpriteText textCosumeOil;

    [SerializeField]
    public SpriteText textAllOil;

    [SerializeField]
    public UIStateToggleBtn ToggleAutoSell;

    [SerializeField]
    public SpriteText TextTime;

    [SerializeField]
    public SpriteText TextBottomInfo;

    [SerializeField]
    public UIScrollList ScrollList;

    [SerializeField]
    public SpriteText TextPreb;
    [SerializeField]
    public PackedSprite PackedBgPreb;

    [SerializeField]
    public UIButton ButtonInvisible;
    
    /// <summary>
    /// Set in InitializeGUI, where the window is reparented under the GUI camera.
    /// </summary>
    private Transform _mCopySweepUI;
    /// <summary>
    /// These four timer subscriptions are made in RegisterTimer during Awake and released together
    /// in UnRegisterTimer.
    /// </summary>
    private ISubscriber _mTimerTick;
    private ISubscriber _mTimerEnd;
    private ISubscriber _mTimerStart;
    private ISubscriber _mTimerRefresh;
    /// <summary>
    /// The worth subscription is separate from the timers: it is made in InitializeGUI and released
    /// on its own in OnDestroy.
    /// </summary>
    private ISubscriber _mWorthUpdate;

    /// <summary>
    /// Last countdown text built by CovertTimeFormate, in hh:mm:ss form.
    /// </summary>
    private string _textTimeLeft;
    
    /// <summary>
    /// 存储着色str链表的链表
    /// 格式为(list((str1, str2, str3, str4), (), ...)
    /// </summary>
    List<List<SpriteText.TagColorCollider>> m_tagColorList = new List<List<SpriteText.TagColorCollider>>();

    /// <summary>
    /// 存储着色str的item链表的链表
    /// 格式为(list(item1, item2, item3, item4), ...)
    /// </summary>
    List<List<CopySweepData.ItemInfo>> m_tagColorItemInfoList = new List<List<CopySweepData.ItemInfo>>();

    /// <summary>
    /// 着色非法字符点击标记
    /// </summary>
    bool isClickedColorFont = false;

    /// <summary>
    /// One tip data object is reused for every item tooltip; each click overwrites its MItemData
    /// before the tooltip window reads it.
    /// </summary>
    ItemSlotData m_itemTipsData = new ItemSlotData();
    
    private void Awake()
    {
        base.Awake();

        //进入PlayMode才执行
        if (!Application.isPlaying)
        {
            // Outside play mode Awake stops here, so no subscriptions are made; OnDestroy skips
            // timer removal under the same test.
            return;
        }

        // Subscribed here rather than in InitializeGUI, matching the UnRegisterTimer call in
        // OnDestroy, which runs under the same play-mode test.
        RegisterTimer();

        // All five buttons share ButtonUpDelegate, so each one must carry its EButtonType in Data
        // for the handler's switch.
        ButtonSweep.SetValueChangedDelegate(ButtonUpDelegate);
        ButtonSweep.Data = EButtonType.StartSweep;
        ButtonEndSweep.SetValueChangedDelegate(ButtonUpDelegate);
        ButtonEndSweep.Data = EButtonType.EndSweep;
        ButtonPlus.Data = EButtonType.Plus;
        ButtonPlus.SetValueChangedDelegate(ButtonUpDelegate);
        ButtonMinus.Data = EButtonType.Minus;
        ButtonMinus.SetValueChangedDelegate(ButtonUpDelegate);
        ButtonMax.Data = EButtonType.Max;
        ButtonMax.SetValueChangedDelegate(ButtonUpDelegate);
        TextBottomInfo.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100018);
        TextBottomInfo.Color = Color.red;

        ToggleAutoSell.AddValueChangedDelegate(ToggleDelegate);
        ToggleAutoSell.Data = EButtonType.AutoSell;
        ToggleAutoSell.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100013);
        ToggleAutoSell.spriteText.Anchor = SpriteText.Anchor_Pos.Middle_Left;
        ToggleAutoSell.spriteText.transform.localPosition = new Vector3(30, 5, 0);
        ToggleAutoSell.spriteText.SetCharacterSize(20);
        ToggleAutoSell.spriteText.Color = Color.yellow;
        // Toggle state "two" means auto-sell on and "one" means off, the same mapping that
        // ToggleDelegate uses when writing back to the manager.
        if (Singleton<Globals>.Instance.MCopySweepManager.autoSaleItem)
        {
            ToggleAutoSell.SetToggleState("two");
        }
        else
        {
            ToggleAutoSell.SetToggleState("one");
        }

        // Shows the manager's current time left at once, so a window opened mid-sweep starts with
        // the right countdown instead of waiting for the next tick.
        CovertTimeFormate(Singleton<Globals>.Instance.MCopySweepManager.TimeLeft);
        TextTime.SetCharacterSize(30);
        TextTime.Color = Color.red;

		ButtonEndSweep.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText (23100015);
		ButtonEndSweep.spriteText.Anchor = SpriteText.Anchor_Pos.Bottom_Center;
		ButtonEndSweep.spriteText.transform.localPosition = new Vector3 (0, 3, 0);
		ButtonEndSweep.spriteText.SetCharacterSize (20);
		ButtonEndSweep.spriteText.Color = Color.yellow;

        // Restores the mode of a sweep already running: the main button becomes speed-up, ending
        // is allowed and the countdown is visible. Otherwise the idle state is set, the same one
        // ResponseSweepEnd sets.
        if (Singleton<Globals>.Instance.MCopySweepManager.IsSweeping)
        {
            ButtonEndSweep.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            ButtonSweep.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100016);
            ButtonSweep.Data = EButtonType.SpeedSweep;
            TextTime.gameObject.active = true;
		}
		else
		{
            ButtonEndSweep.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            ButtonSweep.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100014);
            ButtonSweep.Data = EButtonType.StartSweep;
            TextTime.gameObject.active = false;
        }
		ButtonSweep.spriteText.Anchor = SpriteText.Anchor_Pos.Bottom_Center;
		ButtonSweep.spriteText.transform.localPosition = new Vector3 (0, 3, 0);
		ButtonSweep.spriteText.SetCharacterSize (20);
		ButtonSweep.spriteText.Color = Color.yellow;

    }

    public override void InitializeGUI()
    {
        // This guard keeps repeated calls from subscribing to the worth event twice or rebinding
        // the close button again.
        if (_mIsLoaded)
        {
            return;
        }
        _mIsLoaded = true;
        
        _mCopySweepUI = gameObject.transform;
        // Reparented under the GUI camera at local z 800, with GUILevel 4.
        _mCopySweepUI.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
        _mCopySweepUI.localPosition = new Vector3(0, 0, 800f);
        GUILevel = 4;
        
        RegisterInfoChange();
        //flush all oil
        //显示数据
        Singleton<Globals>.Instance.MCopySweepManager._copySweepData.isClearCopyData = true;
        // The clear flag set just above marks the listed results as stale, so the next sweep start
        // wipes them once. The count is passed with init true, so a stored count the player can no
        // longer afford is lowered to allOil / 5 instead of raising an error.
        ControlConsuleOil(Singleton<Globals>.Instance.MCopySweepManager.copySweepCount, true);
        // When ShowSweepUI is set, the results come from the server through the raid request;
        // otherwise the list is rebuilt from data the manager already holds.
        if (Singleton<Globals>.Instance.MCopySweepManager.ShowSweepUI)
        {
            NetSender.Instance.RequestGetRaid(Singleton<Globals>.Instance.MCopySweepManager.CopyID);
        }
        else
        {
            FlushScrollList();
        }

        //这里需要特殊处理，把默认的关闭方法抽掉
        _mCloseBtn.SetValueChangedDelegate((obj) =>
        {
            //进入精英副本时点击关闭按钮直接返回至上一级界面
            int prevPort = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.PortID;
            // A port ID at or above the elite entry base means the player is in an elite copy. In
            // that case the map info is requested again and the world map window is closed,
            // instead of running the default close.
            if(prevPort >= GUIWorldMap.EliteCopyEntryBaseId)
            {
                int playerId = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                NetSender.Instance.RequestMapInfo(playerId);
                GUIWorldMap worldMap = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIWorldMap>();
                if (worldMap != null)
                {
                    worldMap.Close();
                }
            }
            else
            {
                // This is the default close path for every other port.
                base.OnClose(obj);
            }
        });
    }

    private void RegisterInfoChange()
    {
        // The oil text is shown once here from the current wealth, then kept current by the worth
        // handler below, which reads the new PlayerData from args[0].
        textAllOil.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000016) +
             Singleton<Globals>.Instance.MGameDataManager.MActorData.WealthData.Oil + Singleton<Globals>.Instance.MDataTableManager.GetWordText(10810261);
      
        _mWorthUpdate = EventManager.Subscribe(PlayerDataPublisher.NAME + ":" + PlayerDataPublisher.EVENT_WORTH_UPDATE);
        _mWorthUpdate.Handler = (args) =>
        {
            PlayerData playerData = (PlayerData)args[0];
            textAllOil.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000016) +
                 playerData.WealthData.Oil + Singleton<Globals>.Instance.MDataTableManager.GetWordText(10810261);
        };
    }

    private void ControlConsuleOil(int count, bool init = false)
    {   
        // A negative count, such as Minus pressed at zero, is ignored, so the stored count never
        // drops below zero.
        if (count < 0)
        {
            return;
        }

        //控制总油量和扫荡两的
        int allOil = Singleton<Globals>.Instance.MGameDataManager.MActorData.WealthData.Oil;
        // Each sweep costs five oil. Example: count 10 with 42 oil costs 50, which is over the
        // limit. From Plus or Max the error tip shows and the old count stays; with init true the
        // count is cut to 42 / 5 = 8, costing 40.
        int curConsumeOil = count*5;
        if (curConsumeOil > allOil)
        {
            if (!init)
            {
                //gm上提示直接报错提示
                Singleton<Globals>.Instance.MGUIManager.ShowErrorTips(31002);
                return;
            }
            count = allOil / 5;
        }
        curConsumeOil = count*5;
        textSweepCount.Text = count + string.Empty;
        textCosumeOil.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500035), curConsumeOil) +
            Singleton<Globals>.Instance.MDataTableManager.GetWordText(10810261);
        // The manager's copySweepCount is the value RequestStartSweep sends, and the base that
        // Plus and Minus step from.
        Singleton<Globals>.Instance.MCopySweepManager.copySweepCount = count;
    }

    #region TimerTest

    /// <summary>
    /// 每秒
    /// </summary>
    /// <param name="timeLeft"></param>
    public void TimerTick(int timeLeft)
    {
        CovertTimeFormate(timeLeft);
    }

    /// <summary>
    /// 服务器计时器扫荡转换成客户端的话是没有误差的
    /// </summary>
    /// <param name="timeLeft"></param>
    public void CovertTimeFormate(int timeLeft)
    {
        Debug.Log("扫荡剩余时间： " + timeLeft);
        // Zero or less blanks the countdown text and leaves _textTimeLeft unchanged.
        if (timeLeft <= 0)
        {
            timeLeft = 0;
            TextTime.Text = string.Empty;
        }
        else
        {
            // Splits the seconds into zero-padded fields; for example, 3725 gives hour 1, minute
            // 2, second 5 and the text 01:02:05. Hours of 100 or more keep all their digits.
            int hour = timeLeft / 3600;
            int minute = (timeLeft - hour * 3600) / 60;
            int second = timeLeft - hour * 3600 - minute * 60;
            _textTimeLeft =
                 (hour < 10 ? "0" + hour : hour + string.Empty) + ":" +
                 (minute < 10 ? "0" + minute : minute + string.Empty) + ":" +
                 (second < 10 ? "0" + second : second + string.Empty);
            TextTime.Text = _textTimeLeft;
        }
    }

    public void RegisterTimer()
    {
        // Tick and start pass args[0] as seconds to the countdown. End restores the idle buttons
        // and refresh only rebuilds the list.
        _mTimerTick = EventManager.Subscribe(TimerTickPublisher.NAME + ":" + TimerTickPublisher.TIMER_TICK);
        _mTimerTick.Handler = (args) =>
        {
            int timeLeft = (int)args[0];
            TimerTick(timeLeft);
        };

        _mTimerEnd = EventManager.Subscribe(TimerTickPublisher.NAME + ":" + TimerTickPublisher.TIMER_END);
        _mTimerEnd.Handler = (args) =>
        {
            int timeCount = (int)args[0];
            ResponseSweepEnd(timeCount);
        };

        _mTimerStart = EventManager.Subscribe(TimerTickPublisher.NAME + ":" + TimerTickPublisher.TIMER_START);
        _mTimerStart.Handler = (args) =>
        {
            int timeCount = (int)args[0];
            ResponseSweepStart(timeCount);
        };

        _mTimerRefresh = EventManager.Subscribe(TimerTickPublisher.NAME + ":" + TimerTickPublisher.TIMER_REFRESH);
        _mTimerRefresh.Handler = (args) =>
        {
            ResponseSweepRefresh();
        };
    }

    protected void Update ()
    {
        // A release is a left mouse button up in the editor; elsewhere it is the first touch
        // ending or being cancelled, and other touches are not checked.
        bool isClickRelease = false;
        if(Application.isEditor)
        {
            isClickRelease = Input.GetMouseButtonUp(0);
        }
        else
        {
            isClickRelease = Input.touchCount > 0 &&
                             ((Input.touches[0].phase == TouchPhase.Ended) ||
                              (Input.touches[0].phase == TouchPhase.Canceled));
        }
        
        if(isClickRelease)
        {
            //如果点击后松开，且未点击着色字符，则注销tooltip
            if(isClickedColorFont)
            {
                // The flag set by ColorTagColliderTestDelegate makes the first release after an
                // item click hide the tooltip and clear the flag. Later releases do nothing until
                // another item is clicked.
                isClickedColorFont = false;
                GUIToolTips tooltips = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIToolTips>();
                if(tooltips != null)
                {
                    tooltips.SetVisible(false);
                }
            }
        }
    }


    /// <summary>
    /// item着色点击回调
    /// </summary>
    /// <param name="_text"></param>
    /// <param name="_collider"></param>
    void ColorTagColliderTestDelegate(SpriteText _text, SpriteText.TagColorCollider _collider)
    {
		
		 // GameData was set to an ItemInfo in Add2ScrollList, pairing each colored item name with
		 // its item. That item is copied into the shared tip data the tooltip reads.
		 m_itemTipsData.MItemData = ((CopySweepData.ItemInfo)_collider.GameData).mItemData;
       
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIToolTips>(delegate (GUIToolTips gui)
        { 
           // The tooltip is anchored at the clicked text's collider, using its position and size.
           gui.ShowTips(typeof(ItemTipsContent), _collider.GameObj.transform.position, 
			             _collider.GameObjCollider.size,
                            m_itemTipsData);
        });

        // Lets Update hide this tooltip on the next touch or mouse release.
        isClickedColorFont = true;

    }

    #endregion

    //当销毁扫荡界面时取消定时刷新计时器
    public void UnRegisterTimer()
    {
        // Called only from OnDestroy in play mode, which is when Awake has made all four
        // subscriptions.
        _mTimerTick.Unsubscribe();
        _mTimerEnd.Unsubscribe();
        _mTimerStart.Unsubscribe();
        _mTimerRefresh.Unsubscribe();
    }

    public void ButtonUpDelegate(IUIObject obj)
    {
        UIButton button = obj as UIButton;
        // The tag set in Awake, or swapped later by the response methods and by the Max and Reset
        // cases, decides the action.
        EButtonType type = (EButtonType)button.data;
        switch (type)
        {
            case EButtonType.StartSweep:
                Debug.Log("开始扫荡");
                // If the main avatar is not in the ship, an OK/Cancel dialog asks first. Only OK
                // runs the same clear and start steps as the direct path; Cancel does nothing.
                if (!Singleton<Globals>.Instance.MCopySweepManager.IsMainAvatarInShip())
                {
                    Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
                    {
                        gui.SetDialogType(EDialogType.PORT_SWEEP_AVATAR_NOT_IN_SHIP);
						gui.SetTextAnchor(ETextAnchor.MiddleLeft,false);
                    }, EDialogStyle.DialogOkCancel, delegate()
                    {
                        if (Singleton<Globals>.Instance.MCopySweepManager._copySweepData.isClearCopyData)
                        {
                            Singleton<Globals>.Instance.MCopySweepManager._copySweepData.isClearCopyData = false;
                            Singleton<Globals>.Instance.MCopySweepManager._copySweepData.ClearCopyData();
                            ScrollList.ClearList(true);
                        }
                        RequestStartSweep();
                    });
                }
                else
                {
                    // Old results are cleared only while the flag is set, which happens on opening
                    // and on ending, and the flag is reset at once. A second start in the same run
                    // therefore does not wipe them.
                    if (Singleton<Globals>.Instance.MCopySweepManager._copySweepData.isClearCopyData)
                    {
                        Singleton<Globals>.Instance.MCopySweepManager._copySweepData.isClearCopyData = false;
                        Singleton<Globals>.Instance.MCopySweepManager._copySweepData.ClearCopyData();
                        ScrollList.ClearList(true);
                    }
                    RequestStartSweep();
                }
                break;
            case EButtonType.SpeedSweep:
                Debug.Log("加速扫荡");
                Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
                {
					// Passes the minutes left, rounded up, to the speed-up dialog; for example,
					// 125 seconds gives 125 / 60 = 2.08, passed as 3.
					gui.SetDialogType(EDialogType.SWEEP_SPEED,Mathf.CeilToInt(Singleton<Globals>.Instance.MCopySweepManager.TimeLeft / 60f));
                }, EDialogStyle.DialogOkCancel, null);
                break;
            case EButtonType.EndSweep:
                //结束扫荡时应该清屏的
                Singleton<Globals>.Instance.MCopySweepManager._copySweepData.isClearCopyData = true;
                Debug.Log("结束扫荡");
                // The flag is set before the server replies, so the next start clears this run's
                // results. The buttons change only when the end timer event reaches
                // ResponseSweepEnd.
                NetSender.Instance.RequestRaidEnd(Singleton<Globals>.Instance.MCopySweepManager.CopyID);
                break;
            case EButtonType.Max:
                //直接花费所有行动力计算出扫荡次数
                int allOil = Singleton<Globals>.Instance.MGameDataManager.MActorData.WealthData.Oil;
                // Spends all the oil: with 42 oil the count becomes 8, costing 40. The button then
                // swaps to Reset, so its next press restores a count of 4.
                ControlConsuleOil(allOil / 5);
                //reset 扫荡数目的值
                ButtonMax.Data = EButtonType.Reset;
                ButtonMax.Text = "RESET";
                break;
            case EButtonType.Reset:
                ButtonMax.Data = EButtonType.Max;
                ButtonMax.Text = "MAX";
                // Uses init true, so a count of 4 the player cannot pay for is cut to what the oil
                // allows instead of raising an error.
                ControlConsuleOil(4, true);
                break;
            case EButtonType.Plus:
                // Steps the count by one. Going past the oil shows the error tip and keeps the
                // count; going below zero is ignored.
                ControlConsuleOil(Singleton<Globals>.Instance.MCopySweepManager.copySweepCount + 1);
                break;
            case EButtonType.Minus:
                ControlConsuleOil(Singleton<Globals>.Instance.MCopySweepManager.copySweepCount - 1);
                break;
        }
    }

    private void RequestStartSweep()
    {
        // Only a positive count is sent, together with the copy ID and the auto-sell choice; a
        // count of zero shows a centered tip for three seconds.
        if (Singleton<Globals>.Instance.MCopySweepManager.copySweepCount > 0)
        {
            NetSender.Instance.RequestRaidStart(Singleton<Globals>.Instance.MCopySweepManager.CopyID, Singleton<Globals>.Instance.MCopySweepManager.copySweepCount,
            Singleton<Globals>.Instance.MCopySweepManager.autoSaleItem);
        }
        else
        {
            string errorText = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000017);
            Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(errorText, 3.0f);
        }
    }

    public void ResponseSweepSpeed(bool flag)
    {
        // With flag true the main button is enabled and ending is disabled; with false both
        // buttons are disabled.
        if (flag)
        {
            ButtonSweep.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            ButtonEndSweep.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }
        else
        {
            ButtonSweep.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            ButtonEndSweep.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }
    }

    public void ResponseSweepStart(int timeCount)
    {
        // Mirrors the running state that Awake sets: the countdown is visible and starts from
        // timeCount, the main button is speed-up, and ending is enabled.
        TextTime.gameObject.active = true;
        CovertTimeFormate(timeCount);
        ButtonSweep.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100016);
        ButtonSweep.Data = EButtonType.SpeedSweep;
        ButtonEndSweep.SetControlState(UIButton.CONTROL_STATE.NORMAL);
    }

    public void ResponseSweepEnd(int timeCount)
    {
        TextTime.gameObject.active = false;
        ButtonSweep.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100014);
        ButtonSweep.Data = EButtonType.StartSweep;
        ButtonEndSweep.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        // Marks the shown results stale for the next start, then rebuilds the list so this run's
        // final results are shown.
        Singleton<Globals>.Instance.MCopySweepManager._copySweepData.isClearCopyData = true;
        FlushScrollList();
    }

    public void ResponseSweepImmediate()
    {
        // Re-enables the main button, which ResponseSweepSpeed may have disabled, then rebuilds
        // the list.
        ButtonSweep.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        FlushScrollList();
    }

    public void ResponseSweepRefresh()
    {
        FlushScrollList();
    }

    public void ToggleDelegate(IUIObject obj)
    {
        UIStateToggleBtn toggle = obj as UIStateToggleBtn;
        // The toggle's state name holds the choice, with "two" meaning auto-sell on. It is stored
        // on the manager and sent with the next start request.
        if (toggle.StateName == "one")
        {
            Debug.Log("one");
            Singleton<Globals>.Instance.MCopySweepManager.autoSaleItem = false;
        }
        else if (toggle.StateName == "two")
        {
            Debug.Log("two");
            Singleton<Globals>.Instance.MCopySweepManager.autoSaleItem = true;
        }
    }


    public void Add2ScrollList(CopySweepData.SingleCopyData singleCopyData)
    {
        // Each copy becomes one list entry: a title from MakeTitle, followed by one text object
        // holding its battle results.
        GameObject container = new GameObject("Container");
        UIListItemContainer uiItem = container.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;
        uiItem.MakeChild(MakeTitle(singleCopyData.copyIndex));

        SpriteText sampleObj = UnityEngine.Object.Instantiate(TextPreb) as SpriteText;
        sampleObj.alignment = SpriteText.Alignment_Type.Left;
        sampleObj.Anchor = SpriteText.Anchor_Pos.Upper_Left;

		// Colored-tag colliders are enabled for the light blue color, and each item name below is
		// written in light blue, so clicks on item names reach ColorTagColliderTestDelegate.
		sampleObj.m_hasColorTagCollider = true;
        sampleObj.GetTagColorCreateList().Add(GUIFontColor.ConvertColor(GUIFontColor.LightBlue));
        
        sampleObj.SetTagColorColliderDelegate(ColorTagColliderTestDelegate);


        // Items are collected in the order their names are written, so they line up by position
        // with the colliders once the text is set.
        List<CopySweepData.ItemInfo> curItemInfoList = new List<CopySweepData.ItemInfo>();
        StringBuilder stringBuilder = new StringBuilder(string.Empty);
        SortedDictionary<int, CopySweepData.SingleBattleData> dictBattleData = singleCopyData.dictSingleBattleData;

        // Battles come out of the SortedDictionary in ascending key order.
        foreach (CopySweepData.SingleBattleData curBattleData in dictBattleData.Values)
        {
            string curBattleName = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100001), curBattleData.battleIndex);
            stringBuilder.Append(GUIFontColor.Color1H + curBattleName + "\n");
            stringBuilder.Append(GUIFontColor.Color1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100003) + GUIFontColor.Color15H + " " + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100004) + " +" + curBattleData.battleBaseInfo.basicExp + "\n");
            
            if (curBattleData.listBattleItemInfo.Count > 0)
            {
                stringBuilder.Append(GUIFontColor.Color1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100023));
                foreach (CopySweepData.ItemInfo iteminfo in curBattleData.listBattleItemInfo)
                {
                    //带有HEX标识的字符串比系统提供的赖皮色彩模型好用
                    if (iteminfo.isSale)
                    {
                        // A sold item is followed by a sale label and its sell price; any other
                        // item shows only its name. Both kinds start the name with the same light
                        // blue tag.
                        stringBuilder.Append(" " + GUIFontColor.LightBlue + iteminfo.mItemData.BasicData.Name + " "
                            + GUIFontColor.NewColor9H
                            + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100017)
                            + GUIFontColor.NewColor5H
                            + " +" + iteminfo.mItemData.BasicData.SellPrice + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100006) + " \n" );
                    }
                    else
                    {
                        stringBuilder.Append(" "
                           + GUIFontColor.LightBlue + iteminfo.mItemData.BasicData.Name + " \n"
                           );
                    }
                    curItemInfoList.Add(iteminfo);
                    
                }
            }
        }

        //显示最后的基础财富
        if (singleCopyData.isFinished)
        {
            // The copy-wide rewards of money, contribution and technology are added only once the
            // copy is finished.
            stringBuilder.Append(GUIFontColor.White + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100005) + "\n");
            stringBuilder.Append(GUIFontColor.Color16H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100006)
                + " +" + singleCopyData.CopyBaseInfo.basicMoney + "  ");
            stringBuilder.Append(GUIFontColor.Color17H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(10810259) + " +" + singleCopyData.CopyBaseInfo.basicContribution + "  ");
            stringBuilder.Append(GUIFontColor.Color14H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100009) + " +" + singleCopyData.CopyBaseInfo.teachnology);
        }
        stringBuilder.Append("\n");

        sampleObj.Text = stringBuilder.ToString();

        // Colliders are read after the text is set and paired with items by position. The Min
        // bound keeps the loop in range if the two counts differ.
        List<SpriteText.TagColorCollider> strList = sampleObj.GetTagColorColliderList();
        for (int idx = 0; idx < Mathf.Min(strList.Count, curItemInfoList.Count); ++idx)
        {
            strList[idx].GameData = curItemInfoList[idx];
        }

        uiItem.MakeChild(sampleObj.gameObject);
        // Puts the text to the left of and below the container origin, where MakeTitle's title
        // sits, and slightly forward in z.
        sampleObj.transform.localPosition = new Vector3(-285.0f, -18.8f, -0.01f);
        ScrollList.AddItem(uiItem);
    }

    public void FlushScrollList()
    {
        // The list is rebuilt from scratch each time: it is cleared, then every copy in the
        // manager's data is added in ascending key order, so repeated refresh events do not
        // duplicate entries.
        m_tagColorList.Clear();
        m_tagColorItemInfoList.Clear();
        SortedDictionary<int, CopySweepData.SingleCopyData> dict = Singleton<Globals>.Instance.MCopySweepManager._copySweepData.DictSingleCopyData;
        ScrollList.ClearList(true);
        int ListCount = dict.Count;
        foreach (CopySweepData.SingleCopyData singleCopyData in dict.Values)
        {
            Add2ScrollList(singleCopyData);
        }
        // Scrolls to the newest entry after the rebuild, then hides the radar scan.
        ScrollList.ScrollToItem(ScrollList.Count - 1, 0.0f);
        GUIRadarScan.Hide();
    }

    public GameObject MakeTitle(int index)
    {
        // The title background is a 616 by 33 sprite; its text child sits 6 units up and 0.01
        // forward, and shows index through the title format.
        PackedSprite title = UnityEngine.Object.Instantiate(PackedBgPreb) as PackedSprite;
        title.transform.localPosition = Vector3.zero;
        title.SetSize(616, 33);

        SpriteText sampleObj = UnityEngine.Object.Instantiate(TextPreb) as SpriteText;
        sampleObj.transform.parent = title.transform;
        sampleObj.transform.localPosition = new Vector3(0, 6, -0.01f);
        sampleObj.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(23100002), index);
        return title.gameObject;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The worth subscription is released whenever it exists, since InitializeGUI may not have
        // run.
        if (_mWorthUpdate != null)
        {
            _mWorthUpdate.Unsubscribe();
            _mWorthUpdate = null;
        }
        // The timers were registered only in play mode, so their removal is skipped otherwise.
        if (!Application.isPlaying)
        {
            return;
        }
        UnRegisterTimer();
    }

    public void ShowOilShortageTips(int errorCode)
    {
        // Opens a self-hiding tooltip that shows the error text for errorCode in red for two
        // seconds, at the origin with zero size, and plays the fail sound.
        Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIToolTips>(delegate(GUIToolTips gui)
        {
            gui.IsAutoHide = true;
            gui.Duration = 2f;
            String errorReason = Singleton<Globals>.Instance.MDataTableManager.GetErrorCodeText(errorCode);
            gui.ShowTips(typeof(SimpleTipsContent), Vector3.zero, Vector2.zero, 
                GUIFontColor.PureRed + errorReason);
            Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/NormalFail");
        });
    }
}
