/*
 * Builds the activity and reward menus. Setting PanelStyle brings one of two panels into view,
 * moves the other offscreen, and enables or disables buttons according to the static Show checks
 * over player, task and reward data. AddBtn takes each button from listBtns by its GameObject
 * name, records it in dictBtn, and places it on a five-column grid in the order it was added, so
 * dictBtn is the shared state that both layout and click handling rely on. Clicks reach
 * BtnDelegate, which sends server requests or opens other windows, and several actions first
 * require the port game state. Static helpers also count available entries for badge animations,
 * some only after a server reply.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIActivity : GUIWindowForm
{
    public enum BtnType
    {
        richangrenwu,//日常任务
        baoweizhan,//保卫战
        zhengduozhan,//征夺战
        juntuanzhan,//军团战
        bosszhan,//Boss战
        tansuo,//探索
        husong,//护送
        xunbao,//寻宝
        jingjichang,//竞技场
        meiriyouliao,//每日油料
        meirijinqian,//每日金钱    
        jingjijiangli,//竞技奖励
        dengjilibao,//等级礼包
        zaixianlibao,//在线礼包
        junxianlibao,//军衔礼包
        suijizhenying,//随机阵营
        tempBtn,
        duihuanma,//兑换码
        youjian,//邮件
        kaifuhuodong,//开服活动
        shouchonghaoli,//首充活动
    }
    /// <summary>
    /// 左侧按键
    /// </summary>
    public UnityEngine.Transform panelActivity;
    /// <summary>
    /// 右侧按键
    /// </summary>
    public UnityEngine.Transform panelGetReward;
    /// <summary>
    /// Pool searched by AddBtn; a button is used only when its GameObject name equals the BtnType
    /// name, so a button named differently in the scene never appears in the menu.
    /// </summary>
    public UIButton[] listBtns;

    /// <summary>
    /// Holds every button added from either panel, each type at most once; its count picks the grid
    /// slot in SortBtn.
    /// </summary>
    private Dictionary<BtnType, BtnData> dictBtn = new Dictionary<BtnType, BtnData>();
    public Dictionary<BtnType, BtnData> DictBtn { get { return dictBtn; } }

    /// <summary>
    /// Gift ids handed out one per click of tempBtn, front first.
    /// </summary>
    private List<int> tempData = new List<int>();
    public static List<int> forShowLongTimeList = new List<int>();

    public enum EPanelStyle
    {
        Activity,
        GetReward
    }
    private EPanelStyle panelStyle;
    /// <summary>
    /// Write-only. Each assignment moves the panels and runs AddBtn for that panel's types, but
    /// AddBtn skips types already in dictBtn, so a later assignment keeps the earlier labels and
    /// enabled states.
    /// </summary>
    public EPanelStyle PanelStyle 
    {
        set {
            panelStyle = value;
            switch (panelStyle)
            {
                case EPanelStyle.Activity:
                    panelActivity.localPosition = Vector3.zero;
                    // Hides the other panel by moving it far to the right rather than deactivating
                    // it.
                    panelGetReward.localPosition = new Vector3(5000f, 0, 0);
                    if (ShowXunbao())
                    {
                        AddBtn(BtnType.xunbao, true, "剩余次数\n    " + ItemDataManager.Instance.GetItemNumById(1899000001, null, true, true));
                    }
                    else
                    {
                        AddBtn(BtnType.xunbao, false);
                    }
                    if(ShowRichangrenwu())
                    {
                        // This branch runs only when the left count is above zero, so the label
                        // never shows zero or less.
                        AddBtn(BtnType.richangrenwu, true, "剩余次数\n    " + Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mLeftTimes);
                    }
                    else
                    {
                        AddBtn(BtnType.richangrenwu, false);
                    }
                    if (ShowBaoweizhan()) 
                    {
                        // The button shows the same time label whether it is enabled or not.
                        AddBtn(BtnType.baoweizhan, true, "  开始时间\n19:00-20:00");
                    }
                    else 
                    {
                        AddBtn(BtnType.baoweizhan, false, "  开始时间\n19:00-20:00");
                        
                    }
                    if (ShowZhenduozhan())
                    {
                        AddBtn(BtnType.zhengduozhan, true, "  开始时间\n20:00-21:30");
                    }
                    else
                    {
                        AddBtn(BtnType.zhengduozhan, false, "  开始时间\n20:00-20:30");
                    }
                    // tansuo and husong are always enabled here; their port-state check happens on
                    // click in BtnDelegate.
                    AddBtn(BtnType.tansuo, true);
                    AddBtn(BtnType.husong, true);
                    // With no cached arena reply the button is still enabled, but its label is
                    // left empty.
                    if (ShowJingjichang())
                    {
                        sg.GS2C_Arena_Info_Res res_Arena_Info = GameDataManager.GetServerData<sg.GS2C_Arena_Info_Res>();
                        if (res_Arena_Info == null)
                        {
                            AddBtn(BtnType.jingjichang, true,"");
                        }
                        else 
                        {
                            int free_num = res_Arena_Info.Ranking_Battle_Num;
                            AddBtn(BtnType.jingjichang, true, "剩余次数\n    " + (free_num));

				        }
                    }
                    break;
                case EPanelStyle.GetReward:
                    panelGetReward.localPosition = Vector3.zero;
                    panelActivity.localPosition = new Vector3(5000f, 0, 0);
                    if (ShowMeiriyouliao())
                    {
                        AddBtn(BtnType.meiriyouliao, true);
                    }
                    else 
                    {
                        AddBtn(BtnType.meiriyouliao, false);
                    }
                    if (ShowMeirijinqian())
                    {
                        AddBtn(BtnType.meirijinqian, true);

                    }
                    else 
                    {
                        AddBtn(BtnType.meirijinqian, false);

                    }
                    if (ShowJingjijiangli())
                    {
                        AddBtn(BtnType.jingjijiangli, true);
                    }
                    else 
                    {
                        AddBtn(BtnType.jingjijiangli, false);
                    }
                    if (ShowZaixianjiangli())
                    {
                        AddBtn(BtnType.zaixianlibao, true);
                    }
                    else 
                    {
                        AddBtn(BtnType.zaixianlibao, false);
                    }
                    if (ShowJunxianlibao())
                    {
                        AddBtn(BtnType.junxianlibao, true);
                    }
                    else 
                    {
                        AddBtn(BtnType.junxianlibao, false);
                    }
                    // suijizhenying is added only when the server's gift catalog lists gift
                    // 5300000, and only once that reply is handled, so its grid slot depends on
                    // how many buttons dictBtn holds at that moment.
                    NetSender.Instance.RequestHasGift(delegate
                    {
                        sg.Gift_Is_Has_Res gift_Is_Has_Res = GameDataManager.GetServerData<sg.Gift_Is_Has_Res>();
                        foreach (sg.Gift_Is_Has_Res.Gift_Catalog catalog in gift_Is_Has_Res.giftCatalog)
                        {
                            if (catalog.giftId == 5300000)
                            {
                                AddBtn(BtnType.suijizhenying, true);
                            }
                        }
                    });
                    AddBtn(BtnType.duihuanma, true);
                    AddBtn(BtnType.youjian, true);
                    // Both operation buttons are added together, and only when the activity list
                    // reply reports true.
                    ShowOperateActivity(delegate(bool flag) 
                    {
                        if (flag)
                        {
                            AddBtn(BtnType.kaifuhuodong, true);
                            AddBtn(BtnType.shouchonghaoli, true);
                        }
                    });
                    break;
            }            
        }
    }

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Runs once per instance because of _mIsLoaded; it parents the window to the GUI camera at
    /// local depth 200 and sets its GUI level to 8.
    /// </summary>
    public override void InitializeGUI()
    {
        if (_mIsLoaded)
        {
            return;
        }
        _mIsLoaded = true;
        this.transform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
        this.transform.localPosition = new Vector3(0f, 0f, 200f);
        GUILevel = 8;
    }
    /// <summary>
    /// Returns at once for a type already present, and adds nothing if no button in listBtns is
    /// named after the type. The type is stored in the button's Data so BtnDelegate can recover it,
    /// and the entry must be in dictBtn before SortBtn runs, because SortBtn uses the count to find
    /// the slot.
    /// </summary>
    public void AddBtn(BtnType type, bool active, string text = "")
    {
        if (dictBtn.ContainsKey(type))
        {
            return;
        }
        foreach (UIButton image in listBtns)
        {
            if (image.name == type.ToString())
            {   
                BtnData data = new BtnData();
                data.isFirst = true;
                data.btn = image;
                // Only the first SpriteText child gets the text; a button without one keeps no
                // label.
                data.spriteText = data.btn.GetComponentInChildren(typeof(SpriteText)) as SpriteText;
                if (data.spriteText != null)
                {
                    data.spriteText.Text = text;
                }
                data.SetActive(active);
                image.Data = type;
                image.SetValueChangedDelegate(BtnDelegate);
                dictBtn[type] = data;
                SortBtn(image);
                break;
            }
        }
    }
    /// <summary>
    /// Places the newest button on a five-column grid that starts at the top-left point, with
    /// buttons 180 units apart. Example: the seventh button added gives count 6, row 1 and column
    /// 1, so it lands at (-191.84, -27.1, -1).
    /// </summary>
    private void SortBtn(UIButton btn)
    {
        Vector3 start = new Vector3(-371.84f,152.9f,-1);
        Vector2 offset = new Vector2(180,-180f);
        int count = dictBtn.Count - 1;
        // The integer division happens before the conversion to float, so row is always a whole
        // number.
        float row = count / 5;
        float column = count % 5;
        Vector3 posbtn = start + new Vector3(column * offset.x, row * offset.y, 0);
        btn.transform.localPosition = posbtn;
        BtnAnimation(btn.gameObject);
    }
    private void BtnDelegate(IUIObject obj)
    {
        Debug.Log(new object[] { obj.name });
        // Recovers the type that AddBtn stored in the button's Data.
        BtnType btnType = (BtnType)(int)(obj as IEZDragDrop).Data;
        
        switch (btnType)
        {
            case BtnType.richangrenwu:
                // The activity window closes only after the daily task window has been created,
                // inside its callback.
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUITaskDaily>(delegate(GUITaskDaily gui)
                {
                    Close();
                    gui.UpdateData();
                });
                break;
            case BtnType.baoweizhan:
                // Port-only activities stop here with a tip when the player is not in the port
                // state, and the window stays open.
                if (DisableActivityAccess())
				{
					return;
				}
                NetSender.Instance.ReqPortDefEnter();
                Close();
                break;
            case BtnType.zhengduozhan:
                if (DisableActivityAccess())
				{
					return;
				}
                // When the reward flag is on, the reward window opens instead of sending the entry
                // request.
                if (Singleton<Globals>.Instance.MPortVieManager.sIsPortVieRewardOn)
                {
                    Singleton<Globals>.Instance.MPortVieManager.CreateGUIPortVieReward();
                    Close();
                }
                else
                {
                    NetSender.Instance.RequestPortVieEnter();
                    Close();
                }
                break;
            case BtnType.bosszhan:
                if (DisableActivityAccess())
				{
					return;
				}
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIBossBattle>(delegate(GUIBossBattle gui) 
                {
                    Close();
                });
                break;
            case BtnType.juntuanzhan:
                if (DisableActivityAccess())
                {
                    return;
                }
                // Sets the join flag on the main tank window before asking for faction members;
                // this window stays open.
                GUIMainTank tank = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
                tank.isJoinSociaty = true;
                    NetSender.Instance.RequestFactionMemberInfo();
                break;
            case BtnType.tansuo:
                if (DisableActivityAccess())
				{
					return;
                }
                // An existing exploration window is resumed; otherwise a new exploration is
                // requested from the server.
                GUIExploration gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIExploration>();
                if (gui == null)
                {
                    NetSender.Instance.Explore_Start_Req();
                }
                else 
                {
                    Close();
                    gui.Resume();
                }
                break;
            case BtnType.husong:
                if (DisableActivityAccess())
				{
					return;
				}
                NetSender.Instance.Protect_Reward_Req();
                break;
            case BtnType.xunbao:
                // Unlike the other activities, xunbao has no port-state check.
                NetSender.Instance.C2GS_TreasureIsland_Initial_Req();
                break;
            case BtnType.jingjichang:
                if (DisableActivityAccess())
				{
					return;
				}
                if (Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_COPY)
                {
                    Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIToolTips>(
                        delegate(GUIToolTips gui)
                        {
                            gui.IsAutoHide = true;
                            gui.Duration = 2;

                            string str = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900044);
                            gui.ShowTips(typeof(SimpleTipsContent), Vector3.zero, Vector2.zero, GUIFontColor.PureGreen + str);
                        });
                }
                else
                {
                    // The radar scan overlay is shown only on iPhone and Android, before the arena
                    // request.
                    if (GameSystemInfo.IsIPhonePlatform || GameSystemInfo.IsAndroindPlatform)
				    {
					    GUIRadarScan.Show();
				    }
                    int id = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                    NetSender.Instance.RequestArenaInfo(id);
                }              
                break;
            case BtnType.meiriyouliao: 
                NetSender.Instance.RequestReceiveOil();
                break;
            case BtnType.meirijinqian:
                NetSender.Instance.RequestReceiveMoney();
                break;
            case BtnType.jingjijiangli:
                NetSender.Instance.RequestRankingReward();
                break;
            case BtnType.dengjilibao: 
                break;
            case BtnType.zaixianlibao:
                int _playerId = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                NetSender.Instance.RequestIngotPackage(_playerId);
                break;
            case BtnType.junxianlibao:
                NetSender.Instance.RequestReceiveRankPackage();
                break;
            case BtnType.suijizhenying:
                NetSender.Instance.RequestReceiveGift(5300000, string.Empty);
                // The button is disabled right after the request, so the gift can be requested
                // once while this window is shown.
                DictBtn[BtnType.suijizhenying].btn.SetControlState(UIButton.CONTROL_STATE.DISABLED); 
                break;
            case BtnType.tempBtn:
                // Takes gift ids from the front of tempData. The button is disabled once the list
                // is empty, including when it was already empty on click.
                if (tempData.Count > 0)
                {
                    Debug.LogError("giftId : " + tempData[0]);
                    NetSender.Instance.RequestReceiveGift(tempData[0], string.Empty);
                    tempData.RemoveAt(0);
                }
                if (tempData.Count == 0)
                {
                    DictBtn[BtnType.tempBtn].btn.SetControlState(UIButton.CONTROL_STATE.DISABLED); 
                }
                break;
            case BtnType.duihuanma: 
                // Brings the DuiHuanMa child forward to local z -10 if one exists under this
                // window.
                DuiHuanMa ma = GetComponentInChildren<DuiHuanMa>();
                if (ma != null)
                {
                    ma.transform.localPosition = new Vector3(0, 0, -10);
                }
                break;
            case BtnType.youjian: 
                NetSender.Instance.C2GS_Mail_Get_List_Req();
                break;
            case BtnType.shouchonghaoli:
                // Both operation buttons open the same window; shouchonghaoli selects its last
                // radio entry and kaifuhuodong its first.
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIOperation>(delegate(GUIOperation gui)
                {
                    gui.InitializeGUI();
                    gui.SetLastRadioActive();
                });
                Close();
                break;
            case BtnType.kaifuhuodong: 
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIOperation>(delegate(GUIOperation gui) 
                {
                    gui.InitializeGUI();
                    gui.SetFirstRadioActive();
                    
                });
                Close();
                break;
        }
    }

    /// <summary>
    /// Makes the button pop in from half size to full size over half a second, with an ease that
    /// overshoots before settling.
    /// </summary>
    void BtnAnimation(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        iTween.ScaleTo(obj, iTween.Hash(
            "scale", Vector3.one,
            "time", 0.5f,
            "easetype", iTween.EaseType.easeOutBack
            ),
            null,
            delegate(){
            });
    }
    /// <summary>
    /// Hiding moves DialogBG offscreen. Showing rebuilds its scroll list from data: each row clones
    /// the Item template and fills its key and value texts, and the list is cleared first so rows
    /// do not pile up across calls.
    /// </summary>
    private void SetDialogVisible(bool visible, DialogData data)
    {
        if (!visible)
        {
            panelGetReward.Find("DialogBG").transform.localPosition = new Vector3(5000f, 0, -1f);
        }
        else
        {
            
            Transform part = panelGetReward.Find("DialogBG");
            part.localPosition = new Vector3(0, 0, -1);
            SpriteText text = part.Find("title").GetComponent(typeof(SpriteText))as SpriteText;
            UIScrollList list = part.Find("ScrollList").GetComponent(typeof(UIScrollList)) as UIScrollList;
            list.ClearList(true);
            UIButton button = part.Find("Button1").GetComponent(typeof(UIButton)) as UIButton;
            Transform trans = part.Find("Item");
            text.Text = data.title;
            foreach (DialogData.ItemData d in data.listItemData)
            {
                Transform tran = (Transform)Instantiate(trans); 
                SpriteText key = tran.Find("key").GetComponent(typeof(SpriteText)) as SpriteText;
                SpriteText val = tran.Find("value").GetComponent(typeof(SpriteText)) as SpriteText;
                key.Text = d.key;
                val.Text = d.val;
                UIListItemContainer item = tran.GetComponent(typeof(UIListItemContainer)) as UIListItemContainer;
                item.name = "container";
                list.AddItem(item);
            }
            button.SetValueChangedDelegate(delegate(IUIObject obj) 
            {
                Debug.Log(new object[] { "dialog ok btn" });
            });
        }   
    }
    /// <summary>
    /// Returns true, after showing a three-second centre tip, whenever the game state is anything
    /// other than the port; callers treat true as a refusal.
    /// </summary>
    private bool DisableActivityAccess()
	{
		if (Singleton<GameStatusManager>.Instance.MGameState != GameState.GAME_STATE_PORT)
		{
			Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips("只有在基地中才能进入", 3f);
			return true;
		}
		return false;
	}

    //xunbao
    public static bool ShowXunbao()
    {
        // Returns false only while the teaching flag is on and the player is below level 10; with
        // teaching off, any level qualifies.
        if (Singleton<Globals>.Instance.MTeachManager.IsOpenTeach && Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Level >= 10)
        {
            return true;
        }
        else if(!Singleton<Globals>.Instance.MTeachManager.IsOpenTeach)
        {
            return true;
        }
        else
        {
            
            return false;
        }
    }
    

    //richangrenwu
    public static bool ShowRichangrenwu()
    {
        // A left count of zero or less disables the daily task button.
        if (Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mLeftTimes <= 0)
        {
            return false;
        }
        
        return true;
    }
    

    //baoweizhan
    public static bool ShowBaoweizhan()
    {
        if (Singleton<Globals>.Instance.MPortDefenseManager.puDefenseOn)
        {
            return true;
        }
        return false;
    }
   

    //zhenduozhan
    public static bool ShowZhenduozhan()
    {
        // Either flag alone is enough to enable the button.
        if (Singleton<Globals>.Instance.MPortVieManager.isPortVieOn)// 战场报名界面
        {
            return true;
        }
        else if (Singleton<Globals>.Instance.MPortVieManager.sIsPortVieRewardOn)//战场奖励界面
        {
            return true;
        }
        return false;
    }

    //jingjichang
    public static bool ShowJingjichang()
    {
        // Always returns true, so the arena button is always added and always counted.
        return true;
    }
    

    //meiriyouliao
    public static bool ShowMeiriyouliao()
    {
        NewPalyerPakeageData data = Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData;
        // Matches by exact runtime type, so an instance of a subclass of DailyOilReward would not
        // count.
        foreach (var item in data.canReceiveRewardPackages)
        {
            if (item.GetType() == typeof(DailyOilReward))
            {
                return true;
            }
        }
        return false;
    }
    

    //meirijinqian(毎日金钱)
    public static bool ShowMeirijinqian()
    {
        NewPalyerPakeageData data = Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData;
        // Uses the same exact-type scan as the oil check, looking for DailyMoneyReward.
        foreach (var item in data.canReceiveRewardPackages)
        {
            if (item.GetType() == typeof(DailyMoneyReward))
            {
                return true;
            }
        }
        return false;
    }
    

    //jingjijiangli
    public static bool ShowJingjijiangli()
    {
        NewPalyerPakeageData data = Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData;
        foreach (var item in data.canReceiveRewardPackages)
        {
            if (item.GetType() == typeof(ArenaReward))
            {
                return true;
            }
        }
        return false;
    }
    

    //zaixianlibao
    public static bool ShowZaixianjiangli()
    {
        NewPalyerPakeageData data = Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData;
        // A missing diamonReward means there is nothing to claim; otherwise the reward is ready
        // only when canReceiveRemainTime is exactly zero.
        if (data.diamonReward != null)
        {
            if (data.diamonReward.canReceiveRemainTime != 0)
            {
                return false;
            }
            return true;
        }
        return false;
    }
    

    //junxianliabo
    public static bool ShowJunxianlibao()
    {
        NewPalyerPakeageData data = Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData;
        foreach (var item in data.canReceiveRewardPackages)
        {
            if (item.GetType() == typeof(RankReward))
            {
                return true;
            }
        }
        return false;
    }

    public delegate void HasActivityList(bool flag);
    public static void ShowOperateActivity(HasActivityList del)
    {
        // With no callback, the server request is skipped entirely.
        if (del == null)
        {
            return;
        }
        NetSender.Instance.C2GS_Activity_Get_List_Req(delegate()
        {
            sg.GS2C_Activity_Get_List_Res res = GameDataManager.GetServerData<sg.GS2C_Activity_Get_List_Res>();
            // An errorCode of 24001 reports false, and any other code reports true.
            if (res.errorCode == 24001)
            {
                del(false);
            }
            else 
            {
                del(true);
            }
        });
    }

    public delegate void ShowAnimation(int count);

    /// <summary>
    /// Counts entries for the reward panel. It starts at 3, adds one for each reward check that
    /// passes, then adds one for each catalog entry with gift 5300000. The callback fires only
    /// after the gift reply; for example, oil and money ready plus the gift listed gives 6.
    /// </summary>
    public static void ShowGetRewardAnimation(ShowAnimation del)
    {
        int count = 3;
        if (ShowMeiriyouliao())
        {
            count++;
        }
        if (ShowMeirijinqian())
        {
            count++;
        }
        if (ShowJingjijiangli())
        {
            count++;
        }
        if (ShowZaixianjiangli())
        {
            count++;
        }
        if (ShowJunxianlibao())
        {
            count++;
        }
        NetSender.Instance.RequestHasGift(delegate()
        {
            sg.Gift_Is_Has_Res res = GameDataManager.GetServerData<sg.Gift_Is_Has_Res>();
            foreach (var item in res.giftCatalog)
            {
                if (item.giftId == 5300000)
                {
                    count++;
                }
            }
            if (del != null)
            {
                del(count);
            }
        });
    }

    /// <summary>
    /// Counts enabled activity buttons and calls back right away; the result is between 1 and 5
    /// because ShowJingjichang always returns true.
    /// </summary>
    public static void ShowActivityAnimation(ShowAnimation del)
    {
        int count = 0;
        if (ShowXunbao())
        {
            count++;
        }
        if (ShowRichangrenwu())
        {
            count++;
        }
        if (ShowBaoweizhan())
        {
            count++;
        }
        if (ShowZhenduozhan())
        {
            count++;
        }
        if (ShowJingjichang())
        {
            count++;
        }
        if (del != null)
        {
            del(count);
        }
    }
    public override void Close()
    {
        // Closes through Close(true), then has the main tank window run RefreshXiaodian.
        Close(true);
        GUIMainTank gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
        gui.RefreshXiaodian();
    }
    /// <summary>
    /// Pairs a menu button with its label; SetActive maps true to the NORMAL control state and
    /// false to DISABLED.
    /// </summary>
    public class BtnData
    {
        public bool isFirst = false;
        public UIButton btn;
        public SpriteText spriteText;
        
        public void SetActive(bool active)
        {
            if (active)
            {
                btn.SetControlState(UIButton.CONTROL_STATE.NORMAL);

            }
            else
            {
                btn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            }
        }
    }
    /// <summary>
    /// Input for SetDialogVisible: a title and key/value pairs, each shown as one list row.
    /// </summary>
    public class DialogData
    {
        public string title;
        public List<ItemData> listItemData;
        public class ItemData
        {
            public string key;
            public string val;
        }
    }
}
