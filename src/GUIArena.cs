/*
 * Drives the arena lobby window: at load it wires its buttons, then rebuilds a scrolling strip of
 * up to five opponent slots from actor data and lets the player pick one and start a PVP battle.
 * Per-frame Update runs four timers, each gated by its own bool flag: the slide-and-trim of the
 * opponent list, a ranking reward countdown, a battle cooldown countdown, and a rotating ticker of
 * arena push messages. SetRefreshTime must be called to start the countdowns and the ticker, and
 * UpdateData(true) to add a new opponent strip. Event subscriptions reopen the window when its
 * child windows close or a battle ends, and shorten the countdowns by the time the app spent
 * unfocused.
 */
using System;
using UnityEngine;

/// <summary>
/// 战斗大厅GUI
/// </summary>
public class GUIArena : GUIWindowForm
{
    private Transform _mRootTransform = null;

    private UIButton _mCloseBTN = null;

    private UIButton _mPVPInfoBTN = null;

    private UIButton _mAddYBBTN = null;

    private UIButton _mPVPListButton = null;

    private UIButton _mStartPVPButton = null;

    public SpriteText _mStartPVPText = null;

    public SpriteText _mMessageText = null;

    public UIButton _mTopListBTN = null;

    public UIButton _mGeneralInfo = null;

    public UIButton _mShipButton = null;

    public UIButton _mFormationBTN = null;

    public UIButton _mViewOppositeBtn = null;

    public SpriteText _mRankingBattleNum = null;

    public SpriteText _mPopMessage = null;

    public SpriteText mWindowTitle = null;

    /// <summary>
    /// Number of opponent slots per list item; UpdateData and CheckListItemIsChange look up
    /// children named "General1" up to "General" plus this value, so the prefab must contain that
    /// many.
    /// </summary>
    private int mShowGeneralNum = 5;

    public bool mShowWindow = true;

    /// <summary>
    /// True while the push ticker in Update is running; set by SetRefreshTime and cleared once
    /// freshArenaPushIdx reaches 5.
    /// </summary>
    private bool isRefreshArenaPush = false;

    /// <summary>
    /// True while a push message is on screen and the next wait is 5 seconds; false during the
    /// 1-second blank gap before the next message.
    /// </summary>
    private bool isinterval = false;

    /// <summary>
    /// Seconds the ticker waits before its next step; SetRefreshTime sets it to 0 so the first
    /// message appears on the next frame.
    /// </summary>
    private int mIntervalTime = 0;

    /// <summary>
    /// 1-based index of the last push entry requested from actor data.
    /// </summary>
    private int freshArenaPushIdx = 0;

    private float mArenaPushStartTime;

    /// <summary>
    /// Enables the ranking reward countdown in Update; RankingRewardTimeTicks clears it when the
    /// time runs out.
    /// </summary>
    private bool isRefreshTime = false;

    /// <summary>
    /// Time of the last reward tick rather than of the countdown start, because
    /// RankingRewardTimeTicks resets it on every tick.
    /// </summary>
    private float mRankingRewardStartTime;

    /// <summary>
    /// Time.time at which the reward countdown reaches zero; the focus handler moves it earlier by
    /// the time spent unfocused.
    /// </summary>
    private float mRankingRewardEndTime = 0;

    /// <summary>
    /// 0 right after SetRefreshTime so the first tick happens at once, then 1 so the text updates
    /// about once a second.
    /// </summary>
    private int mRankingRewardIntervalTime = 0;

    /// <summary>
    /// Enables the battle cooldown countdown; the three fields below work like the reward countdown
    /// fields.
    /// </summary>
    private bool isRefreshRankingBattleCDTime = false;

    private float mCDStartTime;

    private float mCDEndTime = 0;

    private int mCDIntervalTime = 0;

    public GameObject singleGeneral = null;

    private UIScrollList mScrollList;

    /// <summary>
    /// Set by UpdateData when a new item leaves the list with two or more items; Update then slides
    /// to the newest item and starts the trim step.
    /// </summary>
    private bool isRefreshScrollList = false;

    /// <summary>
    /// Trim step flag; with mDelScrollStartTime it delays removing the older items until 0.3
    /// seconds after the slide starts.
    /// </summary>
    private bool isDelScrollListFirstItem = false;
    private float mDelScrollStartTime;

    /// <summary>
    /// roleId of the selected opponent slot, 0 when none; set by OnAvatarClickUp and reset by
    /// SetVisible(true) and UpdateData.
    /// </summary>
    private int mCurrSelectPlayerID = 0;

    private ISubscriber _mEnterBattle = null;

    private ISubscriber _mLeaveBattle = null;

    private ISubscriber _mGUIVisibleSub = null;

    private ISubscriber _mCloseOtherWindows = null;

    private ISubscriber appFocusSub = null;

    private ISubscriber playerVipDataSub = null;

    private ISubscriber actorWealthUpdate = null;

    /// <summary>
    /// Battle reward values stored by SetBattleRewardInfo and shown by ShowBattleReward once the
    /// list trim finishes.
    /// </summary>
    private int _marenaBattleFeat = 0;
    private int _marenaBattleMoney = 0;

    /// <summary>
    /// Result received on leaving battle; OnClickStartPVPButton clears it before requesting a new
    /// battle.
    /// </summary>
    private GameData.BattleGameData.BattleResult mBattleResult = null;

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    protected void OnDestroy()
    {
        // Clears the repeat-event entries added by RegisterRepeateEvents.
        UnRegisterRepeateEvents();
        // Each subscription is unsubscribed and its field nulled; the null checks let OnDestroy
        // run even if InitializeGUI never subscribed.
        if (_mLeaveBattle != null)
        {
            _mLeaveBattle.Unsubscribe();
        }
        _mLeaveBattle = null;
        if (_mCloseOtherWindows != null)
        {
            _mCloseOtherWindows.Unsubscribe();
        }
        _mCloseOtherWindows = null;
        if (_mGUIVisibleSub != null)
        {
            _mGUIVisibleSub.Unsubscribe();
        }
        _mGUIVisibleSub = null;
        if (actorWealthUpdate != null)
        {
            actorWealthUpdate.Unsubscribe();
        }
        actorWealthUpdate = null;
        if (appFocusSub != null)
        {
            appFocusSub.Unsubscribe();
        }
        appFocusSub = null;
        base.OnDestroy();
        
    }

    /// <summary>
    /// GUIs the initialize.
    /// </summary>
    public override void InitializeGUI()
    {
        // The _mIsLoaded guard makes repeat calls return early, so buttons and subscriptions are
        // wired only once.
        if (this._mIsLoaded)
        {
            return;
        }
        this._mIsLoaded = true;
        isRefreshScrollList = false;
        isDelScrollListFirstItem = false;
        _mRootTransform = this.transform;
        // Parents the window under the GUI camera, with a z offset of 0.1 in camera-local space.
        _mRootTransform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
        _mRootTransform.localPosition = new Vector3(0, 0, 0.1f);

        mScrollList = _mRootTransform.FindChild("CustomRoot/GeneralList").GetComponent<UIScrollList>();

        mWindowTitle.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900030);

        _mPVPInfoBTN = _mRootTransform.FindChild("CustomRoot/PVPInfoButton").GetComponent<UIButton>();
        _mPVPInfoBTN.SetValueChangedDelegate(new EZValueChangedDelegate(OnClickPVPInfoBtn));
        _mPVPInfoBTN.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900031);

        _mAddYBBTN = _mRootTransform.FindChild("CustomRoot/AddYBButton").GetComponent<UIButton>();
        _mAddYBBTN.SetValueChangedDelegate(new EZValueChangedDelegate(OnClickAddYBBtn));

        _mPVPListButton = _mRootTransform.FindChild("CustomRoot/PVPListButton").GetComponent<UIButton>();
        _mPVPListButton.SetValueChangedDelegate(new EZValueChangedDelegate(OnClickPVPListButton));
        _mPVPListButton.Text = "[#u]" + Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900032);

        _mStartPVPButton = _mRootTransform.FindChild("CustomRoot/StartPVPButton").GetComponent<UIButton>();
        _mStartPVPButton.SetValueChangedDelegate(new EZValueChangedDelegate(OnClickStartPVPButton));
        _mStartPVPText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900011);

        // Looked up by path, overwriting whatever the public field held.
        _mRankingBattleNum = ((Component)transform).transform.FindChild("CustomRoot/RankingBattleNum").GetComponent<SpriteText>();
        // Both texts start empty; the reward countdown and the push ticker fill them later.
        _mPopMessage.Text = string.Empty;
        _mMessageText.Text = string.Empty;

        int windowLevel = 15;
        GUILevel = windowLevel;

        RegisterRepeateEvents();

        // After a battle ends, the handler stores the result, plays its effect when there is one,
        // shows the radar scan, reopens this window and asks the server for fresh arena info for
        // the local player.
        _mLeaveBattle = EventManager.Subscribe(BattleStatusPublisher.NAME + ":" + BattleStatusPublisher.EVENT_LEAVE_BATTLE);
        _mLeaveBattle.Handler = (args) =>
        {
            mBattleResult = (GameData.BattleGameData.BattleResult)args[0];
            if (mBattleResult != null)
            {
                Singleton<Globals>.Instance.M3DItemManager.PlayBattleEffect(mBattleResult, null);
            }
            GUIRadarScan.Show();
            SetVisible(true);
            int playerId = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
            NetSender.Instance.RequestArenaInfo(playerId, null);
        };


        //刷新GUI
        _mGUIVisibleSub = EventManager.Subscribe(GUIWindowPublisher.NAME + ":" + GUIWindowPublisher.EVENT_CHANGE_VISIBLE);
        // When one of the four child windows opened from this lobby is hidden, the lobby is shown
        // again. It calls base.SetVisible rather than the override, so the current opponent
        // selection is kept. The null != this check uses UnityEngine.Object's overloaded equality,
        // which skips the call once this window has been destroyed.
        _mGUIVisibleSub.Handler = (args) =>
        {
            GUIWindow window = (GUIWindow)args[0];
            bool visible = (bool)args[1];
            if (!visible)
            {
                if (window.GetType() == typeof(GUIArenaInfo) ||
                    window.GetType() == typeof(GUIShipInfo) ||
                    window.GetType() == typeof(GUIGeneralInfo) ||
                    window.GetType() == typeof(GUIFormation))
                {
                    if (null != this)
                    {
                        base.SetVisible(true);
                    }
                }
            }
        };

        //关闭窗口
        _mCloseOtherWindows = EventManager.Subscribe(GUIWindowPublisher.NAME + ":" + GUIWindowPublisher.EVENT_DESTROY);
        // Same reopening as the visibility handler, for when one of those windows is destroyed
        // instead of hidden.
        _mCloseOtherWindows.Handler = (args) =>
        {
            GUIWindow window = (GUIWindow)args[0];
            if (window.GetType() == typeof(GUIArenaInfo) ||
                    window.GetType() == typeof(GUIShipInfo) ||
                    window.GetType() == typeof(GUIGeneralInfo) ||
                    window.GetType() == typeof(GUIFormation))
            {
                if (null != this)
                {
                    base.SetVisible(true);
                }
            }
        };

        //将领按钮
        _mGeneralInfo.SetValueChangedDelegate((IUIObject obj) =>
        {
            GUIRadarScan.Show();
            // The lobby hides itself only inside the creation callback, after the new window
            // exists and its data is loaded; the radar scan covers the wait.
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIGeneralInfo>((GUIGeneralInfo gui) =>
            {
                gui.UpdateData();
                GUIRadarScan.Hide();
                SetVisible(false);
            });
        });

        //舰船按钮
        _mShipButton.SetValueChangedDelegate((IUIObject obj) =>
        {
            GUIRadarScan.Show();
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIShipInfo>((GUIShipInfo gui) =>
            {
                gui.UpdateData();
                GUIRadarScan.Hide();
                SetVisible(false);
            });
        });

        //阵型按钮
        _mFormationBTN.SetValueChangedDelegate((IUIObject obj) =>
        {
            GUIRadarScan.Show();
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIFormation>((GUIFormation gui) =>
            {
                GUIRadarScan.Hide();
                SetVisible(false);
            });
        });

        _mViewOppositeBtn.SetValueChangedDelegate((IUIObject obj) =>
        {
            // The opponent info request is sent only when a slot is selected; 0 means none.
            if (mCurrSelectPlayerID != 0)
            {
                NetSender.Instance.RequestPlayerShortInfo(mCurrSelectPlayerID);
            }
        });

        actorWealthUpdate = EventManager.Subscribe(PlayerDataPublisher.NAME + ":" + PlayerDataPublisher.EVENT_WORTH_UPDATE);
        actorWealthUpdate.Handler = (args) =>
        {
            UpdateActorWealth();
        };

        appFocusSub = EventManager.Subscribe(MonoEventPublisher.NAME + ":" + MonoEventPublisher.MONO_FOCUS);
        appFocusSub.Handler = (args) =>
        {
            // The pause length arrives in milliseconds. Subtracting it from both end times shrinks the
            // remaining count (end - start) by the time spent unfocused. A 5000 ms pause takes 5
            // seconds off each countdown.
            bool focus = (bool)args[0];
            long pauseTime = (long)args[1];
            float pauseInSecond = pauseTime / 1000f;
            mRankingRewardEndTime -= pauseInSecond;
            mCDEndTime -= pauseInSecond;
            // On regaining focus both running countdowns tick at once, so the shortened times show
            // without waiting for the next one-second tick.
            if (focus)
            {
                if (isRefreshTime)
                {
                    RankingRewardTimeTicks();
                }

                if (isRefreshRankingBattleCDTime)
                {
                    BattleCDTimeTicks();
                }
            }
        };
    }

    /// <summary>
    /// Registers the "PVPListButton" entry under the "GUIArena" module; UnRegisterRepeateEvents
    /// clears the whole module by that same name, so the two strings must match.
    /// </summary>
    private void RegisterRepeateEvents()
    {
        if (null != Singleton<Globals>.Instance.MRepeateEventManager)
        {
            Singleton<Globals>.Instance.MRepeateEventManager.AddEventArgs(new RepeateEventManager.EventArgs(
                                                                            "GUIArena",
                                                                            "PVPListButton"
                                                                         ));
        }
    }

    private void UnRegisterRepeateEvents()
    {
        if (null != Singleton<Globals>.Instance.MRepeateEventManager)
        {
            Singleton<Globals>.Instance.MRepeateEventManager.ClearModule("GUIArena");
        }
    }

    private void Update()
    {
        base.Update();

        // First step of the list swap: UpdateData appended the new strip at the end and snapped to
        // index 0, so this slides over 3 seconds to the newest item and starts the trim timer.
        if(isRefreshScrollList)
        {
            mScrollList.ScrollToItem(mScrollList.Count - 1, 3f);
            isRefreshScrollList = false;
            isDelScrollListFirstItem = true;
            mDelScrollStartTime = Time.time;
        }
        
        if(isDelScrollListFirstItem)
        {
            float intervalTime = Time.time - mDelScrollStartTime;
            if(intervalTime > 0.3f)
            {
                // Removes every item but the last, always at index 0; with three items count is 2,
                // and two removals leave only the newest strip.
                int count = mScrollList.Count - 1;
                for (int i = 0; i < count; i++)
                {
                    mScrollList.RemoveItem(0, true); 
                }
                isDelScrollListFirstItem = false;

                //显示战报
                ShowBattleReward();
            }
        }

        // The reward countdown ticks once more than mRankingRewardIntervalTime seconds have passed
        // since the last tick: at once after SetRefreshTime (interval 0), then about once a
        // second.
        if (isRefreshTime)
        {
            float intervalTime = Time.time - mRankingRewardStartTime;
            if (intervalTime > mRankingRewardIntervalTime)
            {
                RankingRewardTimeTicks();
            }
        }

        if (isRefreshRankingBattleCDTime)
        {
            float intervalTime = Time.time - mCDStartTime;
            if (intervalTime > mCDIntervalTime)
            {
                BattleCDTimeTicks();
            }
        }

        // Ticker cycle: a step that finds a message showing clears it and waits 1 second;
        // otherwise it advances freshArenaPushIdx and shows that entry for 5 seconds. After
        // SetRefreshTime, entry 1 shows at 0 s, the text is blank at 5 s, and entry 2 shows at 6
        // s.
        if (isRefreshArenaPush)
        {
            float intervalTime = Time.time - mArenaPushStartTime;
            if (intervalTime > mIntervalTime)
            {
                if (isinterval)
                {
                    _mMessageText.Text = string.Empty;
                    isinterval = false;
                    mIntervalTime = 1;                
                }
                else
                {
                    isinterval = true;
                    mIntervalTime = 5;

                    freshArenaPushIdx ++;
                    ArenaPushData mArenaPushData = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetArenaPushData(freshArenaPushIdx);
                    if (mArenaPushData != null)
                    {
                        // Only one message is chosen per entry, in priority order: top rank, then
                        // a rank change above 0, then a winning streak; a missing entry, or one
                        // matching none of these, sets no text for that step.
                        if (mArenaPushData.rankingTop)
                        {
                            _mMessageText.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900019), mArenaPushData.admiralName);
                        }
                        else if (mArenaPushData.rankingChange > 0)
                        {
                            _mMessageText.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900020), mArenaPushData.admiralName);
                        }
                        else if (mArenaPushData.winningStreakNum > 0)
                        {
                            _mMessageText.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900018), mArenaPushData.admiralName, mArenaPushData.winningStreakNum);
                        }
                    }
                }
                mArenaPushStartTime = Time.time;

                // The check comes after the step that advanced the index, so the step that reaches
                // index 5 clears the text in the same frame and stops the ticker.
                if (freshArenaPushIdx >= 5)
                {
                    _mMessageText.Text = string.Empty;
                    isRefreshArenaPush = false;
                }
            }
        }
    }

    /// <summary>
    /// 刷新排名奖励时间
    /// </summary>
    private void RankingRewardTimeTicks()
    {
        // Every tick after the first waits about one second.
        mRankingRewardIntervalTime = 1;

        int MArenaFeat = Singleton<Globals>.Instance.MGameDataManager.MActorData.RewardArenaFeat;
        int MArenaMoney = Singleton<Globals>.Instance.MGameDataManager.MActorData.RewardArenaMoney;
        int MRankingNum = Singleton<Globals>.Instance.MGameDataManager.MActorData.RoleRanking;

        // Remaining seconds; at zero or below the countdown stops and the message gets an empty
        // string in place of the time.
        float countTime = mRankingRewardEndTime - mRankingRewardStartTime;
        if (countTime <= 0)
        {
            isRefreshTime = false;
            _mPopMessage.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900003),
                                              MRankingNum, MArenaFeat, MArenaMoney, string.Empty);
        }
        else
        {
            // The int cast drops the fraction, and TotalHours keeps hours past a day, so 90061
            // seconds shows as "25:01:01".
            var ts = new TimeSpan(0, 0, (int)countTime);
            string time = string.Format("{0:0#}:{1:0#}:{2:0#}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
            _mPopMessage.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900003),
                                                MRankingNum, MArenaFeat, MArenaMoney, time);
        }
        // Resetting the start to now each tick makes end - start the number of seconds still left.
        // This relies on the end time moving only when a pause is taken off it.
        mRankingRewardStartTime = Time.time;
    }

    /// <summary>
    /// 刷新战斗CD时间
    /// </summary>
    private void BattleCDTimeTicks()
    {
        // Same one-second cadence as the reward countdown.
        mCDIntervalTime = 1;

        float countTime = mCDEndTime - mCDStartTime;
        if(countTime <= 0)
        {
            isRefreshRankingBattleCDTime = false;
            // This ready text doubles as the cooldown flag: OnClickStartPVPButton compares the
            // label against it to decide whether a battle may start.
            _mStartPVPText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900011);
        }
        else
        {
            var ts = new TimeSpan(0, 0, (int)countTime);
            // Shows minutes and seconds only, since ts.Minutes excludes whole hours; 125 seconds
            // shows as "02:05".
            string time = string.Format("{0:0#}:{1:0#}", ts.Minutes, ts.Seconds);
            _mStartPVPText.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900012), time); 
        }
        mCDStartTime = Time.time;
    }

    /// <summary>
    /// 清除当前CD
    /// </summary>
    public void ClearReduceCD(int _costIngot)
    {
        // Restores the ready label, which OnClickStartPVPButton reads as no cooldown, and stops
        // the cooldown tick with both times zeroed.
        _mStartPVPText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900011);
        isRefreshRankingBattleCDTime = false;
        mCDStartTime = 0;
        mCDEndTime = 0;
    }

    /// <summary>
    /// Sets the visible.
    /// </summary>
    /// <param name="visible">If set to <c>true</c> visible.</param>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);
        // Showing the window clears the selection, so starting a battle needs a fresh pick; hiding
        // it keeps the selection.
        if (visible)
        {
            mCurrSelectPlayerID = 0;
        }
    }

    /// <summary>
    /// 显示战报
    /// </summary>
    private void ShowBattleReward()
    {
        // The tip hides itself after 3 seconds and shows the values from the last
        // SetBattleRewardInfo call.
        Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIToolTips>((GUIToolTips gui) =>
        {
            gui.IsAutoHide = true;
            gui.Duration = 3f;

            string rewardMessage = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900041),
                                                _marenaBattleFeat, _marenaBattleMoney);
            gui.ShowTips(typeof(SimpleTipsContent), Vector3.zero, Vector2.zero, new object[] { GUIFontColor.PureGreen + rewardMessage });
        });
    }

    /// <summary>
    /// The values must be set before the list trim in Update finishes, because ShowBattleReward
    /// reads them at that moment.
    /// </summary>
    public void SetBattleRewardInfo(int arenaBattleFeat, int arenaBattleMoney)
    {
        _marenaBattleFeat = arenaBattleFeat;
        _marenaBattleMoney = arenaBattleMoney;
    }

    #region mono 及界面事件监控
    /// <summary>
    /// 更新用户金币信息
    /// </summary>
    public void UpdateActorWealth()
    {
    }

    private void OnAvatarClickUp(IUIObject obj)
    {
        // Data holds the roleId stored by UpdateData; a null or non-positive value clears the
        // selection, and a valid id switches on the slot's parent radio button to mark it.
        if (((IEZDragDrop)obj).Data != null && (int)((IEZDragDrop)obj).Data > 0)
        {
            mCurrSelectPlayerID = (int)((IEZDragDrop)obj).Data;
            UIRadioBtn _mUIRadioBtn = ((UIButton)obj).transform.parent.GetComponent<UIRadioBtn>();
            _mUIRadioBtn.Value = true;
        }
        else
        {
            mCurrSelectPlayerID = 0;
        }
    }

    /// <summary>
    /// 设置时间
    /// </summary>
    /// <param name="_RankingRewardReciveTime"></param>
    /// <param name="_RankingBattleCD"></param>
    public void SetRefreshTime(long _RankingRewardReciveTime, long _RankingBattleCD)
    {
        // Starts the reward countdown, the push ticker and, when the cooldown is positive, the
        // cooldown countdown, all from the current Time.time. Both arguments are in seconds, so a
        // reward time of 3600 puts the end one hour from now.
        isRefreshTime = true;

        isRefreshArenaPush = true;
        isinterval = false;
        freshArenaPushIdx = 0;
        // An interval of 0 makes the first ticker step run on the next Update.
        mIntervalTime = 0;
        mArenaPushStartTime = Time.time;

        mRankingRewardStartTime = Time.time;
        mRankingRewardEndTime = Time.time + _RankingRewardReciveTime;
        mRankingRewardIntervalTime = 0;

        // A cooldown of 0 or less turns the tick off but leaves the label as it is; only
        // BattleCDTimeTicks and ClearReduceCD set the ready text.
        if (_RankingBattleCD > 0)
        {
            isRefreshRankingBattleCDTime = true;
            mCDStartTime = Time.time;
            mCDEndTime = Time.time + _RankingBattleCD;
            mCDIntervalTime = 0;
        }
        else
        {
            isRefreshRankingBattleCDTime = false;
        }
    }

    /// <summary>
    /// 设置挑战次数
    /// </summary>
    public void SetRankingBattleNum(int _num)
    {
        // Shows the count passed in; UpdateData shows the count read from actor data instead.
        _mRankingBattleNum.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900002), _num);
    }

    /// <summary>
    /// 刷新GUI
    /// </summary>
    public void UpdateData(bool isRefresh)
    {
        // Does nothing before InitializeGUI has run, because the looked-up components are not set
        // until then.
        if (!this._mIsLoaded)
        {
            return;
        }

        mCurrSelectPlayerID = 0;

        // isRefresh false refreshes only the battle count and wealth; true also builds a new
        // opponent strip.
        int mRankingBattleNum = Singleton<Globals>.Instance.MGameDataManager.MActorData.RankingBattleNum;
        _mRankingBattleNum.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900002), mRankingBattleNum);

        if (isRefresh)
        {
            // The new strip is a fresh container holding a clone of the singleGeneral prefab; its
            // slots are filled before it joins the list.
            GameObject container = new GameObject("Container");
            UIListItemContainer obj = container.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;

            GameObject i = UnityEngine.Object.Instantiate(singleGeneral) as GameObject;
            UIButton button = i.GetComponent<UIButton>();
            for (int g = 1; g <= mShowGeneralNum; g++)
            {
                // Slot g shows opponent g from actor data; a missing entry hides the slot.
                ArenaGeneralData mArenaGeneralData = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetArenaGeneralData(g);
                if (mArenaGeneralData != null)
                {
                    string strR = "General" + g;
                    UIRadioBtn _mUIRadioBtn = button.transform.FindChild(strR).GetComponent<UIRadioBtn>();
                    _mUIRadioBtn.gameObject.SetActiveRecursively(true);
                    // Active slots sit at z 0 and join radio group 1, while hidden slots are
                    // pushed to z 5.
                    Vector3 childPos = new Vector3(_mUIRadioBtn.transform.localPosition.x, _mUIRadioBtn.transform.localPosition.y, 0);
                    _mUIRadioBtn.transform.localPosition = childPos;
                    _mUIRadioBtn.radioGroup = 1;

                    //显示玩家姓名
                    SpriteText _mPlayerName = _mUIRadioBtn.transform.FindChild("GeneralNameText").GetComponent<SpriteText>();
                    _mPlayerName.Text = mArenaGeneralData.admiralName;

                    //显示玩家头像
                    UIButton _mIconPath = _mUIRadioBtn.transform.FindChild("AvatarIcon").GetComponent<UIButton>();
                    // The roleId stored here is read back by OnAvatarClickUp and
                    // CheckListItemIsChange.
                    _mIconPath.Data = mArenaGeneralData.roleId;
                    _mIconPath.AddValueChangedDelegate(OnAvatarClickUp);
                    PackedSprite _mIcon = _mIconPath.transform.FindChild("Icon").GetComponent<PackedSprite>();
                    // An avatar name that PlayAnim cannot play falls back to "Ite_Null", and the
                    // name is logged.
                    try
                    {
                        _mIcon.PlayAnim(mArenaGeneralData.admiralAvatar);
                    }
                    catch(System.Exception e)
                    {
                        _mIcon.PlayAnim("Ite_Null");
                        Debug.LogError("Exception : " + e.Message + " for item " + mArenaGeneralData.admiralAvatar);
                    }

                    //显示玩家设备类型
                    PackedSprite _mDeviceIcon = _mUIRadioBtn.transform.FindChild("DeviceModeIcon").GetComponent<PackedSprite>();
                    // deviceModel 1 picks the Apple icon; any other value, including 0, picks the
                    // Android one.
                    if (mArenaGeneralData.deviceModel == 1)
                    {
                        _mDeviceIcon.PlayAnim("AppleIcon");
                    }
                    else
                    {
                        _mDeviceIcon.PlayAnim("AndroidIcon");
                    }

                    SpriteText _mLevelText = _mUIRadioBtn.transform.FindChild("LevelText").GetComponent<SpriteText>();
                    _mLevelText.Text = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900026),
                                                GUIFontColor.Purple, mArenaGeneralData.ranking, GUIFontColor.Orange, mArenaGeneralData.admiralDegree);

                    SpriteText _mPhoneAddrText = _mUIRadioBtn.transform.FindChild("PhoneAddrText").GetComponent<SpriteText>();
                    // Scaling to zero hides this text while its object stays active.
                    _mPhoneAddrText.transform.localScale = Vector3.zero;
                }
                else
                {
                    string strR = "General" + g;
                    UIRadioBtn _mUIRadioBtn = button.transform.FindChild(strR).GetComponent<UIRadioBtn>();
                    _mUIRadioBtn.gameObject.SetActiveRecursively(false);
                    Vector3 childPos = new Vector3(_mUIRadioBtn.transform.localPosition.x, _mUIRadioBtn.transform.localPosition.y, 5);
                    _mUIRadioBtn.transform.localPosition = childPos;
                }
            }


            i.name = "GeneralInfo";
            obj.MakeChild(i.gameObject);
            i.transform.localPosition = new Vector3(0, 0, -1.0f);
            // The strip is appended after any existing one and the list snaps to index 0, so the
            // older strip stays on screen until Update slides across.
            mScrollList.AddItem(obj);
            mScrollList.ScrollToItem(0, 0f);

            // With two or more items, Update runs the slide and trim and then shows the battle
            // reward tip.
            if(mScrollList.Count >= 2)
            {
                isRefreshScrollList = true;
                isDelScrollListFirstItem = false;
            }
            else
            {
                //显示战报
                mDelScrollStartTime = Time.time - 1.0f;
                // With one item there is nothing to slide or trim; the start time is set back 1
                // second, but with the trim flag left false, Update runs neither the trim step nor
                // the reward tip from this path.
                isDelScrollListFirstItem = false;
            }
        }

        UpdateActorWealth();
    }

    private bool CheckListItemIsChange(UIScrollList _ScrollList)
    {
        // Compares the stored roleIds slot by slot between the first two items and returns true at
        // the first pair that differs; it returns false with fewer than two items, or when every
        // slot pair is equal or has a null id.
        bool isChanged = false;
        if (_ScrollList.Count >= 2)
        {
            IUIListObject _PrevUIListObject = _ScrollList.GetItem(0);
            IUIListObject _NextUIListObject = _ScrollList.GetItem(1);

            for (int g = 1; g <= mShowGeneralNum; g++)
            {
                string strR = "General" + g;
                UIButton _mPrevUIButton = _PrevUIListObject.transform.FindChild("GeneralInfo/" + strR + "/AvatarIcon").GetComponent<UIButton>();
                UIButton _mNextUIButton = _NextUIListObject.transform.FindChild("GeneralInfo/" + strR + "/AvatarIcon").GetComponent<UIButton>();
                if (_mPrevUIButton.Data != null && _mNextUIButton.Data != null && (int)_mPrevUIButton.Data != (int)_mNextUIButton.Data)
                {
                    isChanged = true;
                    break;
                }
            }
        }
        return isChanged;
    }

    private void OnClickStartPVPButton(IUIObject obj)
    {
        // A label equal to the ready text means no cooldown; any other label makes the click open
        // the cooldown-reduce dialog instead.
        if (_mStartPVPText.Text == Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900011))
        {
            int actorID = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
            // Checks run in order: battles left above 0, an opponent selected, and that opponent
            // not being the player; each failure shows its own one-second red tip.
            if (Singleton<Globals>.Instance.MGameDataManager.MActorData.RankingBattleNum > 0)
            {
                if (mCurrSelectPlayerID != 0)
                {
                    if (actorID != mCurrSelectPlayerID)
                    {
                        SetVisible(false);
                        GUIRadarScan.Show();
                        // Clears the previous result so that the leave battle handler stores only
                        // this battle's result.
                        mBattleResult = null;
                        // The id is copied because the request runs later, after the fight
                        // cutscene renders, and SetVisible(true) resets the field to 0 in the
                        // meantime.
                        var t_playerId = mCurrSelectPlayerID;
                        Singleton<GameStatusManager>.Instance.MBattleStatus.GetFightCutscene().StartRender(() =>
                        {
                            NetSender.Instance.RequestEnterBattle(actorID, t_playerId, sg.C2GS_Battle_Req.BattleType.PVP,
                                sg.C2GS_Battle_Req.SneakAttack.NONE);
                        });
                    }
                    else
                    {
                        Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIToolTips>((GUIToolTips gui) =>
                        {
                            gui.IsAutoHide = true;
                            gui.Duration = 1f;
                            string UnArenaError = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900029);
                            gui.ShowTips(typeof(SimpleTipsContent), Vector3.zero, Vector2.zero, new object[] { GUIFontColor.BloodRed + UnArenaError });
                        });
                    }
                }
                else
                {
                    Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIToolTips>((GUIToolTips gui) =>
                    {
                        gui.IsAutoHide = true;
                        gui.Duration = 1f;
                        string UnArenaError = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900001);
                        gui.ShowTips(typeof(SimpleTipsContent), Vector3.zero, Vector2.zero, new object[] { GUIFontColor.BloodRed + UnArenaError });
                    });
                }
            }
            else
            {
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIToolTips>((GUIToolTips gui) =>
                {
                    gui.IsAutoHide = true;
                    gui.Duration = 1f;
                    string UnArenaError = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900017);
                    gui.ShowTips(typeof(SimpleTipsContent), Vector3.zero, Vector2.zero, new object[] { GUIFontColor.BloodRed + UnArenaError });
                });
            }
        }
        else
        {
            // Passes the remaining cooldown as whole seconds, taken as the end time minus the last
            // tick time.
            Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((gui) =>
            {
                gui.SetDialogType(EDialogType.REDUCE_BATTLE_CD, new object[]{
                    (long)(mCDEndTime-mCDStartTime), 0});
            },
            EDialogStyle.DialogOkCancel, null);
        }

        // The button sound plays on every branch.
        Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
    }

    private void OnClickPVPInfoBtn(IUIObject obj)
    {
        NetSender.Instance.RequestArenaBattleLog(Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID);
        Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
    }

    private void OnClickAddYBBtn(IUIObject obj)
    {
        Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((gui) =>
        {
            // Opens the dialog for the ADD_BATTLE_NUM type with two zero arguments.
            gui.SetDialogType(EDialogType.ADD_BATTLE_NUM, new object[] { 0, 0 });
        },
        EDialogStyle.DialogOkCancel, null);
        
        Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
    }
    
    /// <summary>
    /// Opens the window without hiding the lobby or showing the radar scan, unlike the delegates
    /// wired in InitializeGUI; the two handlers below behave the same way.
    /// </summary>
    private void OnClickGeneralButton(IUIObject obj)
    {
        Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIGeneralInfo>((GUIGeneralInfo gui) =>
        {
            gui.UpdateData();
        });
        Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
    }
    
    private void OnClickFormationButton(IUIObject obj)
    {
        Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIFormation>((GUIFormation gui) =>
        {

        });
        Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
    }

    private void OnClickShipButton(IUIObject obj)
    {
        Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIShipInfo>((GUIShipInfo gui) =>
        {
            gui.UpdateData();
        });
        Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
    }

    private void OnClickPVPListButton(IUIObject obj)
    {
        // Requests the top ranking list using the local player's id.
        NetSender.Instance.RequestArenaRankingTop(Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID);
        Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
    }
    #endregion
}
