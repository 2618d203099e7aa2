/*
 * Runs a three-page window (HUHANG, QIANGJIE, ZHAOBAO) for protected fleets. Radio buttons and
 * buttons send requests through NetSender, and the Protect_*_Res methods read the matching
 * response with GameDataManager.GetServerData, update counters and state through property setters
 * that also rewrite labels, and call ShowPage to rebuild the visible page. Update counts down the
 * own fleet's timer and each listed fleet's leftTime every frame, and drives the shared slider and
 * time label. InitializeGUI must run first: it wires the delegates, opens the HUHANG page and
 * fills huHangItemList from the reward data, whose countTime values Protect_Start_Res and Update
 * read later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using sg;
using ProtoBuf;
using ProtoBuf.Meta;

public class GUIConvoy : GUIWindowForm
{
    /// <summary>
    /// Selects which page ShowPage brings on screen and which values Update feeds into the shared
    /// slider and time label.
    /// </summary>
    public enum PageType
    {
        HUHANG,
        QIANGJIE,
        ZHAOBAO,
    }
    /// <summary>
    /// Own-fleet phase, which the state setter maps to which buttons and labels are visible.
    /// </summary>
    public enum HuHangState
    {
        NOHUHANG,
        HUHANGING,
        HUHANGFINISHED,
    }

    public GameObject qiangJieItemPre;
    public UIScrollList scrollList;
    public GameObject zhanBaoItemPre;
    public UIScrollList zhanBaoScrollList;
    /// <summary>
    /// One entry per selectable tier, indexed by the tier id used as SelectID. ReadLocalTable
    /// writes one entry per server reward row, so the array must hold at least that many entries.
    /// </summary>
    public HuHangItem[] huHangItemList;
    /// <summary>
    /// The single slider, re-parented under the "SliderPos" child of whichever page ShowPage opens.
    /// </summary>
    public UISlider uiSlider;
    /// <summary>
    /// Shared by the HuHangTimes, QiangJieTimes and BeQiangTimesADay setters, so it shows whichever
    /// of them was assigned last.
    /// </summary>
    public SpriteText lableTopTimes;
    public UIButton btnHuHangStart;
    public UIButton btnHuHangUp;
    public UIButton btnSort;
    public SpriteText lableBeiQiangJieTimes;
    public SpriteText lableLeftTime;
    public UIRadioBtn radioHuHang;
    public UIRadioBtn radioQiangJie;
    public UIRadioBtn radioZhangBao;
    public GameObject pageHuHang;
    public GameObject pageQiangJie;
    public GameObject pageZhanBao;

    private int mHuHangTimes;
    private int mQiangJieTimes;
    private int mBeQiangTimes;
    private int mBeQiangTimesADay;
    /// <summary>
    /// Seconds left on the own fleet's run. Update counts it down, and when it crosses zero the
    /// state becomes HUHANGFINISHED.
    /// </summary>
    private float tempRemainLeftTime;
    private int mSelectID;
    private PageType mPageType;
    private HuHangState mState;

    /// <summary>
    /// Holds list items whose leftTime ran out in Update; they are taken out of the scroll list at
    /// once but destroyed only at the next ShowPage or OnClose.
    /// </summary>
    public List<GameObject> delayDelObjs = new List<GameObject>(); 

    /// <summary>
    /// Static, so it is shared by every instance of this window. ShowPage sets it to the first
    /// QIANGJIE list item; Protect_Rob_Res reads its playerName and Update reads its timers, so
    /// both expect it to be set.
    /// </summary>
    public static QiangJieItem curSelectQiangItem;

    #region Property
    public int HuHangTimes
    {
        get
        {
            return mHuHangTimes;
        }
        set
        {
            mHuHangTimes = value;
            // The count is appended directly to the looked-up text, with no format placeholder.
            string temp = Globals.Instance.MDataTableManager.GetWordText(24400004);
            lableTopTimes.Text = temp + mHuHangTimes;
        }
    }

    public int QiangJieTimes
    {
        get
        {
            return mQiangJieTimes;
        }
        set
        {
            mQiangJieTimes = value;
            string temp = Globals.Instance.MDataTableManager.GetWordText(24400019);
            lableTopTimes.Text = temp + mQiangJieTimes;
        }
    }

    public int BeQiangTimes
    {
        get
        {
            return mBeQiangTimes;
        }
        set
        {
            mBeQiangTimes = value;
            string temp = Globals.Instance.MDataTableManager.GetWordText(24400014);
            // Unlike the other counters, this one goes into its own label and is inserted through
            // string.Format, so the looked-up text must contain a {0} placeholder.
            lableBeiQiangJieTimes.Text = string.Format(temp, mBeQiangTimes);
        }
    }

    public int BeQiangTimesADay
    {
        get
        {
            return mBeQiangTimesADay;
        }
        set
        {
            mBeQiangTimesADay = value;
            string temp = Globals.Instance.MDataTableManager.GetWordText(24400033);
            lableTopTimes.Text = temp + mBeQiangTimesADay;
        }
    }

    /// <summary>
    /// Assigning the tier id also refreshes the upgrade button and the radio look of every tier
    /// item, so assign through this property rather than the field when the display must follow.
    /// </summary>
    public int SelectID
    {
        get
        {
            return mSelectID;
        }
        set
        {
            mSelectID = value;
            // Ids 3 and above disable the upgrade button; for example id 2 leaves it enabled and
            // id 3 disables it.
            if (mSelectID >= 3)
            {
                btnHuHangUp.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            }
            else
            {
                btnHuHangUp.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            }
            for (int i = 0; i < huHangItemList.Length; i ++)
            {
                UIRadioBtn temp = huHangItemList[i].GetComponent<UIRadioBtn>();
                if (temp != null)
                {
                    // Only the item at the selected index gets state 0; all others get state 1,
                    // and items without a UIRadioBtn are skipped.
                    if (i == mSelectID)
                    {
                        temp.SetState(0);
                    }
                    else
                    {
                        temp.SetState(1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each assignment re-applies visibility, so setting the same value again also refreshes the
    /// controls; ShowPage relies on this.
    /// </summary>
    public HuHangState state
    {
        get
        {
            return mState;
        }
        set
        {
            mState = value;
            if (mState == HuHangState.NOHUHANG)
            {
                btnHuHangStart.Text = Globals.Instance.MDataTableManager.GetWordText(24400012);
                // btnHuHangStart.Data is what OnBtnDelegate dispatches on: "start" sends
                // Protect_Start_Req and "finished" sends Protect_End_Req.
                btnHuHangStart.Data = "start";
                btnHuHangStart.gameObject.SetActiveRecursively(true);
                btnHuHangUp.gameObject.SetActiveRecursively(true);
                lableBeiQiangJieTimes.gameObject.SetActiveRecursively(false);
                lableLeftTime.gameObject.SetActiveRecursively(false);
            }
            else if (mState == HuHangState.HUHANGING)
            {
                // While running, the start button is hidden and keeps its previous Data, so it
                // cannot send a request until the state changes again.
                btnHuHangStart.gameObject.SetActiveRecursively(false);
                btnHuHangUp.gameObject.SetActiveRecursively(false);
                lableBeiQiangJieTimes.gameObject.SetActiveRecursively(true);
                lableLeftTime.gameObject.SetActiveRecursively(true);
            }
            else if (mState == HuHangState.HUHANGFINISHED)
            {
                btnHuHangStart.Text = Globals.Instance.MDataTableManager.GetWordText(24400017);
                btnHuHangStart.Data = "finished";
                btnHuHangStart.gameObject.SetActiveRecursively(true);
                btnHuHangUp.gameObject.SetActiveRecursively(false);
                lableBeiQiangJieTimes.gameObject.SetActiveRecursively(true);
                lableLeftTime.gameObject.SetActiveRecursively(true);
            }
        }
    }

    #endregion

    /// <summary>
    /// Runs its body only once per instance because of the _mIsLoaded guard.
    /// </summary>
    public override void InitializeGUI()
    {
        if (_mIsLoaded)
        {
            return;
        }
        _mIsLoaded = true;
        transform.parent = Globals.Instance.MGUIManager.MGUICamera.transform;
        GUILevel = 8;

        btnHuHangStart.gameObject.SetActiveRecursively(true);
        btnHuHangStart.SetValueChangedDelegate(OnBtnDelegate);
        // Each control stores a text key in Data; the shared delegates branch on its prefix.
        btnHuHangUp.Data = "up";
        btnHuHangUp.SetValueChangedDelegate(OnBtnDelegate);
        btnSort.Data = "sort";
        btnSort.SetValueChangedDelegate(OnBtnDelegate);

        radioHuHang.Data = "huhang";
        radioHuHang.SetValueChangedDelegate(OnRadioBtnDelegate);
        radioQiangJie.Data = "qiangjie";
        radioQiangJie.SetValueChangedDelegate(OnRadioBtnDelegate);
        radioZhangBao.Data = "zhangbao";
        radioZhangBao.SetValueChangedDelegate(OnRadioBtnDelegate);

        // Setting Value does not go through the delegate here, so it is called by hand to send the
        // first HUHANG status request.
        radioHuHang.Value = true;
        OnRadioBtnDelegate(radioHuHang);

        // Fills the tier items from Protect_Reward_Res; Protect_Start_Res and Update later read
        // the countTime values written there.
        ReadLocalTable();  //所有值读表
    }

    /// <summary>
    /// Destroys any list items still waiting in delayDelObjs before the base close runs, so none
    /// outlive the window.
    /// </summary>
    protected override void OnClose(IUIObject obj)
    {
        for (int i = 0; i < delayDelObjs.Count; i ++)
        {
            if (delayDelObjs[i].gameObject != null)
            {
                Destroy(delayDelObjs[i].gameObject);
            }
        }
        delayDelObjs.Clear();
        base.OnClose(obj);
    }
    /// <summary>
    /// Handles the list response. Resetting sortType to 0 makes ShowPage rebuild the list from the
    /// new server data instead of reordering the old items.
    /// </summary>
    public void Protect_List_Res()
    {
        Protect_List_Res ret = GameDataManager.GetServerData<Protect_List_Res>();

        sortType = 0;

        ShowPage(PageType.QIANGJIE);
        QiangJieTimes = ret.robNumber;
    }

    /// <summary>
    /// Applies the tier the server promoted to; the SelectID setter refreshes the tier items and
    /// the upgrade button.
    /// </summary>
    public void Protect_Promote_Res()
    {
        Protect_Promote_Res ret = GameDataManager.GetServerData<Protect_Promote_Res>();

        SelectID = ret.nextProtectIdx;
    }

    /// <summary>
    /// ShowPage runs first, then both counters are set; the daily count overwrites the shared top
    /// label.
    /// </summary>
    public void Protect_Report_Res()
    {
        Protect_Report_Res ret = GameDataManager.GetServerData<Protect_Report_Res>();

        ShowPage(PageType.ZHAOBAO);
        BeQiangTimesADay = ret.beenRobbedNumADay;
        BeQiangTimes = ret.beenRobbedNum;
    }

    /// <summary>
    /// Builds the reward summary shown when a run ends. The tier name is looked up from SelectID
    /// before SelectID is reset below, so that order must stay.
    /// </summary>
    public void Protect_End_Res()
    {
        Protect_End_Res ret = GameDataManager.GetServerData<Protect_End_Res>();
        string temp = Globals.Instance.MDataTableManager.GetWordText(24400018);
        List<Protect_Reward_Res.ProtectRewardData> serverDataList = GameDataManager.GetServerData<Protect_Reward_Res>().protectedFleets;
        string money = Globals.Instance.MDataTableManager.GetWordText(10820258);
        string gongji = Globals.Instance.MDataTableManager.GetWordText(10820260);
        string tiejing = Globals.Instance.MDataTableManager.GetWordText(10810450);
        string muzhi = Globals.Instance.MDataTableManager.GetWordText(10810451);
        string strJiangLi = string.Empty;
        // Each reward type is added only when its amount is positive; for example money 500 and
        // iron 0 give " <money text>x500", with no iron part.
        if (ret.rewardMoney > 0)
        {
            strJiangLi += " " + money + "x" + ret.rewardMoney;
        }
        if (ret.rewardGongJi > 0)
        {
            strJiangLi += " " + gongji + "x" + ret.rewardGongJi;
        }
        if (ret.rewardIron > 0)
        {
            strJiangLi += " " + tiejing + "x" + ret.rewardIron;
        }
        if (ret.rewardWood > 0)
        {
            strJiangLi += " " + muzhi + "x" + ret.rewardWood;
        }
        BeQiangTimes = ret.robbedNum;

        // The popup text needs three placeholders: tier name, times robbed and the reward string.
        GUIDialog.PopupYesDlg(string.Format(temp, Globals.Instance.MDataTableManager.GetWordText(24400005 + SelectID), BeQiangTimes, strJiangLi), null);
        // Clears the timer and returns to tier 0 in NOHUHANG, then counts one more finished run;
        // the HuHangTimes setter refreshes the top label.
        tempRemainLeftTime = 0;
        SelectID = 0;
        state = HuHangState.NOHUHANG;
        HuHangTimes ++;
    }

    /// <summary>
    /// Handles the status response sent when the HUHANG radio is chosen: counters first, then the
    /// fleet state, then the page is shown with those values.
    /// </summary>
    public void Protect_OwnStatus_Res()      //进主页面，请求保动船队状态
    {
        Protect_OwnStatus_Res ret = GameDataManager.GetServerData<Protect_OwnStatus_Res>();

        BeQiangTimes = ret.beenRobNum;
        HuHangTimes = ret.protectDayNum;
        OwnProtectedFleet(ret.startProtected, ret.ownProtectedFleet);

        ShowPage(PageType.HUHANG);
    }

    /// <summary>
    /// Shows the result of robbing curSelectQiangItem; its playerName fills the popup, so the
    /// selection made in ShowPage must still be valid.
    /// </summary>
    public void Protect_Rob_Res()
    {
        Protect_Rob_Res ret = GameDataManager.GetServerData<Protect_Rob_Res>();
        string temp = string.Empty;
        string finalTemp = string.Empty;
        // A robberResult of 1 takes the failure text; any other value is handled as success, adds
        // one to QiangJieTimes and lists the gains.
        if (ret.robberResult == 1)   //失败
        {
            temp = Globals.Instance.MDataTableManager.GetWordText(24400031) + "\n\n"
                + Globals.Instance.MDataTableManager.GetWordText(24400032);
            finalTemp = string.Format(temp, curSelectQiangItem.serverData.playerName);
        }
        else
        {
            QiangJieTimes ++;
            string money = Globals.Instance.MDataTableManager.GetWordText(10820258);
            string gongji = Globals.Instance.MDataTableManager.GetWordText(10820260);
            string tiejing = Globals.Instance.MDataTableManager.GetWordText(10810450);
            string muzhi = Globals.Instance.MDataTableManager.GetWordText(10810451);
            string strJiangLi = string.Empty;
            if (ret.robberMoney > 0)
            {
                strJiangLi += " " + money + "x" + ret.robberMoney;
            }
            if (ret.robberGongJi > 0)
            {
                strJiangLi += " " + gongji + "x" + ret.robberGongJi;
            }
            if (ret.robberIron > 0)
            {
                strJiangLi += " " + tiejing + "x" + ret.robberIron;
            }
            if (ret.robberWood > 0)
            {
                strJiangLi += " " + muzhi + "x" + ret.robberWood;
            }

            temp = Globals.Instance.MDataTableManager.GetWordText(24400029) + "\n\n"
                + Globals.Instance.MDataTableManager.GetWordText(24400030);
            finalTemp = string.Format(temp, curSelectQiangItem.serverData.playerName, strJiangLi);
        }

        // When the popup is confirmed, the game state returns to port, the main camera moves back
        // to BattleStatus.CamOrignalPos and this window is shown again.
        GUIDialog.PopupYesDlg(finalTemp, 
            new iTween.EventDelegate(()=>
            {
                Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_PORT);
                Camera.main.transform.position = BattleStatus.CamOrignalPos;
                SetVisible(true);
            }
            )
        );
    }

    /// <summary>
    /// Starts the countdown from the selected tier's countTime filled by ReadLocalTable, and
    /// switches the controls to the running layout.
    /// </summary>
    public void Protect_Start_Res()        //设置本次护航并开始
    {
        Protect_Start_Res ret = GameDataManager.GetServerData<Protect_Start_Res>();
        tempRemainLeftTime = huHangItemList[mSelectID].countTime;
        state = HuHangState.HUHANGING;
        // Writes the field directly, so the BeQiangTimes setter and its label update do not run
        // here.
        mBeQiangTimes = 0;
    }

    /// <summary>
    /// Shows the promotion cost in a yes/no popup; only a yes sends the promote request for
    /// SelectID + 1, whose answer arrives in Protect_Promote_Res.
    /// </summary>
    public void Protect_Promote_Money_Res()
    {
        Protect_Promote_Money_Res ret = GameDataManager.GetServerData<Protect_Promote_Money_Res>();

        string temp = Globals.Instance.MDataTableManager.GetWordText(24400016);
        GUIDialog.PopupYesNoDlg(string.Format(temp, ret.nextProtectIdxMoney), 
            new iTween.EventDelegate(()=>
            {
                NetSender.Instance.Protect_Promote_Req(SelectID + 1);
            })
            ,null
            );
    }

    //取得奖励记录，获得复合条件的第几行文字
    public static string GetRate(int[] rates, int curRate, int wordIndex)
    {
        // Finds the band (rates[i], rates[i+1]] that contains curRate and returns word wordIndex +
        // i. With { 0, 10, 30, 50, 70, 100 } and curRate 40, i is 2. A value matching no band,
        // such as 0 or anything above the last bound, returns wordIndex + rates.Length - 1, which
        // is wordIndex + 5 there.
        for (int i = 0; i < rates.Length - 1; i ++)
        {
            if (curRate > rates[i] && curRate <= rates[i + 1])
            {
                return Globals.Instance.MDataTableManager.GetWordText(wordIndex + i);
            }
        }
        return Globals.Instance.MDataTableManager.GetWordText(wordIndex + rates.Length - 1);
    }
    /// <summary>
    /// Shows money and GongJi gains plus a text chosen from the iron/wood rate band.
    /// </summary>
    public void Protect_Check_Res()
    {
        Protect_Check_Res ret = GameDataManager.GetServerData<Protect_Check_Res>();
        string money = Globals.Instance.MDataTableManager.GetWordText(10820258);
        string gongji = Globals.Instance.MDataTableManager.GetWordText(10820260);
        string strJiangLi = string.Empty;
        if (ret.rewardMoney > 0)
        {
            strJiangLi += " " + money + "x" + ret.rewardMoney;
        }
        if (ret.rewardGongJi > 0)
        {
            strJiangLi += " " + gongji + "x" + ret.rewardGongJi;
        }

        string temp = Globals.Instance.MDataTableManager.GetWordText(24400024);
        string tiejingmuzhi = GetRate(new int[] { 0, 10, 30, 50, 70, 100 }, ret.rewardIronWoodRate, 21600087);
        // A rate of exactly 100 would fall into the 70–100 band in GetRate, so it is replaced with
        // its own text here.
        if (ret.rewardIronWoodRate == 100)
        {
            tiejingmuzhi = Globals.Instance.MDataTableManager.GetWordText(24400040);
        }
        GUIDialog.PopupYesDlg(string.Format(temp, strJiangLi, tiejingmuzhi), null);
    }

    /// <summary>
    /// Sort mode of the QIANGJIE list: 0 rebuilds in server order, 1 orders by leftTime ascending,
    /// 2 descending. OnBtnDelegate cycles it and Protect_List_Res resets it to 0.
    /// </summary>
    private int sortType = 0;
    /// <summary>
    /// Ascending comparer on leftTime truncated to int, so 12.9 and 12.1 compare equal. An item
    /// without a QiangJieItem compares equal to anything.
    /// </summary>
    private int CompareZheng(UIListItemContainer item1, UIListItemContainer item2)
    {
        QiangJieItem s1 = item1.transform.GetComponent<QiangJieItem>();
        QiangJieItem s2 = item2.transform.GetComponent<QiangJieItem>();
        if (s1 == null || s2 == null)
        {
            return 0;
        }
        // For two ints this comparer falls back to the ordinary numeric comparison, since case
        // rules apply only to strings.
        System.Collections.CaseInsensitiveComparer ObjectCompare = new System.Collections.CaseInsensitiveComparer();
        return ObjectCompare.Compare((int)s1.leftTime, (int)s2.leftTime);
    }
    /// <summary>
    /// Same as CompareZheng with the operands swapped, giving descending order.
    /// </summary>
    private int CompareDao(UIListItemContainer item1, UIListItemContainer item2)
    {
        QiangJieItem s1 = item1.transform.GetComponent<QiangJieItem>();
        QiangJieItem s2 = item2.transform.GetComponent<QiangJieItem>();
        if (s1 == null || s2 == null)
        {
            return 0;
        }
        System.Collections.CaseInsensitiveComparer ObjectCompare = new System.Collections.CaseInsensitiveComparer();
        return ObjectCompare.Compare((int)s2.leftTime, (int)s1.leftTime);
    }
    /// <summary>
    /// Called for every page change and re-sort. It first destroys items waiting in delayDelObjs,
    /// then moves the chosen page to the origin and the other two to x = 10000 instead of
    /// deactivating them.
    /// </summary>
    private void ShowPage(PageType pageType)
    {
        mPageType = pageType;
        for (int i = 0; i < delayDelObjs.Count; i ++)
        {
            if (delayDelObjs[i].gameObject != null)
            {
                Destroy(delayDelObjs[i].gameObject);
            }
        }
        delayDelObjs.Clear();

        if (mPageType == PageType.HUHANG)
        {
            pageHuHang.transform.localPosition = Vector3.zero;
            pageQiangJie.transform.localPosition = new Vector3(10000.0f, 0.0f, 0.0f);
            pageZhanBao.transform.localPosition = new Vector3(10000.0f, 0.0f, 0.0f);
            // The slider is moved under the active page's "SliderPos" child; the ZHAOBAO branch
            // leaves it where it was.
            uiSlider.transform.parent = pageHuHang.transform.FindChild("SliderPos");
            uiSlider.transform.localPosition = Vector3.zero;
            // Assigning the fields back to their own properties re-runs the setters, which rewrite
            // the shared top label and re-apply button visibility for this page.
            HuHangTimes = mHuHangTimes;
            state = mState;

            UIScrollKnob one = uiSlider.GetKnob();
            if (one != null)
                one.gameObject.SetActiveRecursively(true);
        }
        else if (pageType == PageType.QIANGJIE)
        {
            Protect_List_Res ret = GameDataManager.GetServerData<Protect_List_Res>();
            List<ProtectedFleetData> list = ret.protectedFleets;

            pageHuHang.transform.localPosition = new Vector3(10000.0f, 0.0f, 0.0f);
            pageQiangJie.transform.localPosition = Vector3.zero;
            pageZhanBao.transform.localPosition = new Vector3(10000.0f, 0.0f, 0.0f);
            uiSlider.transform.parent = pageQiangJie.transform.FindChild("SliderPos");
            uiSlider.transform.localPosition = Vector3.zero;

            // Modes 1 and 2 only reorder the items already in the list, detaching them with
            // ClearList(false) and adding them back, so their countdowns carry on.
            if (sortType == 1)
            {
                btnSort.Text = Globals.Instance.MDataTableManager.GetWordText(24400022);
                List<UIListItemContainer> list1 = new List<UIListItemContainer>();
                for (int i = 0; i < scrollList.Count; i ++)
                {
                    UIListItemContainer obj = (UIListItemContainer)scrollList.GetItem(i);
                    list1.Add(obj);
                }
                list1.Sort(CompareZheng);
                scrollList.ClearList(false);
                for (int i = 0; i < list1.Count; i ++)
                {
                    scrollList.AddItem(list1[i]);
                }
                scrollList.ScrollPosition = 0f;
                scrollList.UpdateCamera();
            }
            else if (sortType == 2)
            {
                btnSort.Text = Globals.Instance.MDataTableManager.GetWordText(24400023);
                List<UIListItemContainer> list2 = new List<UIListItemContainer>();
                for (int i = 0; i < scrollList.Count; i ++)
                {
                    UIListItemContainer obj = (UIListItemContainer)scrollList.GetItem(i);
                    list2.Add(obj);
                }
                list2.Sort(CompareDao);
                scrollList.ClearList(false);
                for (int i = 0; i < list2.Count; i ++)
                {
                    scrollList.AddItem(list2[i]);
                }
                scrollList.ScrollPosition = 0f;
                scrollList.UpdateCamera();
            }
            else
            {
                // Mode 0 clears the list with ClearList(true) and creates one item per server
                // fleet from qiangJieItemPre, adding the needed components when the prefab lacks
                // them.
                btnSort.Text = Globals.Instance.MDataTableManager.GetWordText(30000015);
                scrollList.ClearList(true);
                for (int i = 0; i < list.Count; i ++)
                {
                    GameObject tempObj = Instantiate(qiangJieItemPre) as GameObject;
                    tempObj.name = "Container" + i;
                    UIListItemContainer node = tempObj.GetComponent<UIListItemContainer>();
                    if (node == null)
                    {
                        node = tempObj.AddComponent<UIListItemContainer>();
                    }
                    if (node == null)
                    {
                        Debug.LogError("----------itemContainer is null--------------" + i);
                        continue;
                    }
                    QiangJieItem itemCom = tempObj.GetComponent<QiangJieItem>();
                    if (itemCom == null)
                    {
                        itemCom = tempObj.AddComponent<QiangJieItem>();
                    }
                    // The item gets its server data before UpdateSlef, so it can draw from that
                    // data.
                    itemCom.serverData = list[i];
                    itemCom.UpdateSlef(i);
                    scrollList.AddItem(node);
                }
                scrollList.ScrollPosition = 0f;
                scrollList.UpdateCamera();
            }

            // The first item becomes the selection after every rebuild or re-sort; with an empty
            // list the slider knob is hidden and curSelectQiangItem keeps its earlier value.
            if (scrollList.Count > 0)
            {
                UIListItemContainer node = (UIListItemContainer)scrollList.GetItem(0);
                if (node != null)
                {
                    curSelectQiangItem = node.gameObject.GetComponent<QiangJieItem>();
                }
                if (curSelectQiangItem != null)
                {
                    curSelectQiangItem.OnSelect(curSelectQiangItem.bg);
                }
                UIScrollKnob two = uiSlider.GetKnob();
                if (two != null)
                    two.gameObject.SetActiveRecursively(true);
            }
            else
            {
                UIScrollKnob two = uiSlider.GetKnob();
                if (two != null)
                    two.gameObject.SetActiveRecursively(false);
            }
        }
        else if (mPageType == PageType.ZHAOBAO)
        {
            Protect_Report_Res ret = GameDataManager.GetServerData<Protect_Report_Res>();
            List<Protect_Report_Res.ProtectedReportData> list = ret.reportList;

            pageHuHang.transform.localPosition = new Vector3(10000.0f, 0.0f, 0.0f);
            pageQiangJie.transform.localPosition = new Vector3(10000.0f, 0.0f, 0.0f);
            pageZhanBao.transform.localPosition = Vector3.zero;

            // Reports are always rebuilt from the latest Protect_Report_Res; an item whose prefab
            // has no SpriteText is logged and skipped.
            zhanBaoScrollList.ClearList(true);

            for (int i = 0; i < list.Count; i++)
            {

                GameObject tempObj = Instantiate(zhanBaoItemPre) as GameObject;
                tempObj.name = "Container" + i;
                UIListItemContainer node = tempObj.GetComponent<UIListItemContainer>();
                if (node == null)
                {
                    node = tempObj.AddComponent<UIListItemContainer>();
                }
                if (node == null)
                {
                    Debug.LogError("----------itemContainer is null--------------" + i);
                    continue;
                }
                SpriteText lable = tempObj.GetComponentInChildren<SpriteText>();
                if (lable == null)
                {
                    Debug.LogError("----------lable is null--------------" + i);
                    continue;
                }
                //      根据船队ID、时间、类型 printf战报文字。
                string money = Globals.Instance.MDataTableManager.GetWordText(10820258);
                string gongji = Globals.Instance.MDataTableManager.GetWordText(10820260);
                string tiejing = Globals.Instance.MDataTableManager.GetWordText(10810450);
                string muzhi = Globals.Instance.MDataTableManager.GetWordText(10810451);
                string strJiangLi = string.Empty;
               
                // Only positive amounts are listed, in the order GongJi, iron, money, wood, unlike
                // the money-first order used elsewhere.
                if (list[i].GongJi > 0)
                {
                    strJiangLi += " " + gongji + "x" + list[i].GongJi;
                }
                if (list[i].iron > 0)
                {
                    strJiangLi += " " + tiejing + "x" + list[i].iron;
                }
                if (list[i].money > 0)
                {
                    strJiangLi += " " + money + "x" + list[i].money;
                }
                if (list[i].wook > 0)
                {
                    strJiangLi += " " + muzhi + "x" + list[i].wook;
                }

                //玩家成功护航
                if (list[i].reportType == sg.Protect_Report_Res.ProtectReportType.PRT_HUHANG)
                {
                    string temp = Globals.Instance.MDataTableManager.GetWordText(24400034);
                    lable.Text = string.Format(temp, HelpUtil.TimeStampFormat(list[i].time), Globals.Instance.MDataTableManager.GetWordText(24400005 + list[i].protectedIdx), strJiangLi);
                }
                //被玩家劫持失败
                else if (list[i].reportType == sg.Protect_Report_Res.ProtectReportType.PRT_ROBED_FAIL)  
                {
                    string temp = Globals.Instance.MDataTableManager.GetWordText(24400036);
                    lable.Text = string.Format(temp, HelpUtil.TimeStampFormat(list[i].time), Globals.Instance.MDataTableManager.GetWordText(24400005 + list[i].protectedIdx), list[i].otherPlayerName);   
                }
                else if (list[i].reportType == sg.Protect_Report_Res.ProtectReportType.PRT_ROBED_SUCCESS)
                {
                    string temp = Globals.Instance.MDataTableManager.GetWordText(24400035);
                    lable.Text = string.Format(temp, HelpUtil.TimeStampFormat(list[i].time), Globals.Instance.MDataTableManager.GetWordText(24400005 + list[i].protectedIdx), list[i].otherPlayerName, strJiangLi);
                }
                else if (list[i].reportType == sg.Protect_Report_Res.ProtectReportType.PRT_ROB_FAIL)
                {
                    string temp = Globals.Instance.MDataTableManager.GetWordText(24400037);
                    lable.Text = string.Format(temp, HelpUtil.TimeStampFormat(list[i].time), list[i].otherPlayerName, Globals.Instance.MDataTableManager.GetWordText(24400005 + list[i].protectedIdx), strJiangLi);
                }
                else if (list[i].reportType == sg.Protect_Report_Res.ProtectReportType.PRT_ROB_SUCCESS)
                {
                    string temp = Globals.Instance.MDataTableManager.GetWordText(24400038);
                    lable.Text = string.Format(temp, HelpUtil.TimeStampFormat(list[i].time), list[i].otherPlayerName, Globals.Instance.MDataTableManager.GetWordText(24400005 + list[i].protectedIdx));
                }
                zhanBaoScrollList.AddItem(node);

            }
            zhanBaoScrollList.ScrollPosition = 0f;
            zhanBaoScrollList.UpdateCamera();
        }
    }
    /// <summary>
    /// Fills one tier item per reward row: its name, a four-line reward list, its duration text and
    /// countTime, and starts animation number i on its sprite.
    /// </summary>
    private void ReadLocalTable()
    {
        Protect_Reward_Res retReward = GameDataManager.GetServerData<Protect_Reward_Res>();
        List<Protect_Reward_Res.ProtectRewardData> tempServerData = retReward.protectedFleets;

        for (int i = 0; i < tempServerData.Count; i++ )
        {
            string temp = Globals.Instance.MDataTableManager.GetWordText(24400009);
            string money = Globals.Instance.MDataTableManager.GetWordText(10820258);
            string gongji = Globals.Instance.MDataTableManager.GetWordText(10820260);
            string tiejing = Globals.Instance.MDataTableManager.GetWordText(10810450);
            string muzhi = Globals.Instance.MDataTableManager.GetWordText(10810451);
            huHangItemList[i].lableName.Text = Globals.Instance.MDataTableManager.GetWordText(24400005 + i);
            huHangItemList[i].lableJiangLi.Text = temp + "\n1. " + money + "x" + tempServerData[i].moneyBase + "\n2. " + gongji + "x" + tempServerData[i].GongJiReward
                + "\n3. " + tiejing + "x" + tempServerData[i].ironReward + "\n4. " + muzhi + "x" + tempServerData[i].woodReward;
            // Shown as keepTime / 60, so a keepTime of 1800 shows 30; countTime keeps the full
            // value that the countdown and slider use.
            huHangItemList[i].lableCountTime.Text = string.Format(Globals.Instance.MDataTableManager.GetWordText(24400010), tempServerData[i].keepTime / 60 );
            huHangItemList[i].countTime = tempServerData[i].keepTime;

            huHangItemList[i].packedSprite.PlayAnim(i);
        }
    }

    #region DELEGATE
    /// <summary>
    /// Radio buttons report both being checked and unchecked; only the checked one passes the Value
    /// test, so each switch sends one request.
    /// </summary>
    private void OnRadioBtnDelegate(IUIObject obj)
    {
        UIRadioBtn btn = obj as UIRadioBtn;
        if (btn == null)
        {
            return;
        }
        if (!btn.Value)
        {
            return;
        }
        if (btn.Data == null)
        {
            return;
        }

        string str = (string)btn.Data;
        // Only the prefix is compared: "hu", "qi" and "zh" match the Data strings set in
        // InitializeGUI. Each request's response handler then shows its page.
        if (str.StartsWith("hu"))
        {
            //页面含有：护航、切换商船倒计时
            NetSender.Instance.Protect_OwnStatus_Req();
        }
        else if (str.StartsWith("qi"))
        {
            //页面含有：商船倒计时
            NetSender.Instance.Protect_List_Req();
        }
        else if (str.StartsWith("zh"))
        {
            NetSender.Instance.Protect_Report_Req();
        }
    }

    /// <summary>
    /// Dispatches on the Data prefix. "start" and "finished" both belong to btnHuHangStart, whose
    /// Data the state setter swaps.
    /// </summary>
    private void OnBtnDelegate(IUIObject obj)
    {
        UIButton btn = obj as UIButton;
        if (btn == null)
        {
            return;
        }
        if (btn.Data == null)
        {
            return;
        }

        string str = (string)btn.Data;
        if (str.StartsWith("start"))
        {
            NetSender.Instance.Protect_Start_Req(mSelectID);
        }
        else if (str.StartsWith("up"))
        {
            NetSender.Instance.Protect_Promote_Money_Req();
        }
        else if (str.StartsWith("finished"))
        {
            NetSender.Instance.Protect_End_Req();
        }
        else if (str.StartsWith("sort"))
        {
            // Sort cycles 0 → 1 → 2 → 1, so after the first press it only toggles between
            // ascending and descending.
            if (sortType == 1)
            {
                sortType = 2;
            }
            else if (sortType == 2 || sortType == 0)
            {
                sortType = 1;
            }
            ShowPage(PageType.QIANGJIE);
        }
    }
    #endregion

    /// <summary>
    /// Derives the own-fleet state from the status response: a null fleet means NOHUHANG at tier 0,
    /// and a fleet that has not started also gives NOHUHANG but keeps its tier and a zero timer.
    /// </summary>
    private void OwnProtectedFleet(bool startProtected, ProtectedFleetData ownProtectedFleet)
    {
        if (ownProtectedFleet == null)
        {
            state = HuHangState.NOHUHANG;
            SelectID = 0;

            return;
        }
        tempRemainLeftTime = startProtected ? ownProtectedFleet.remainLeftTime : 0;
        SelectID = ownProtectedFleet.protectedIdx;
        if (startProtected == false)
        {
            state = HuHangState.NOHUHANG;
        }
        else if (ownProtectedFleet.remainLeftTime > 0)
        {
            state = HuHangState.HUHANGING;
        }
        else
        {
            state = HuHangState.HUHANGFINISHED;
        }
    }
    /// <summary>
    /// Each frame: counts down the own timer and every list item, then picks slider and time values
    /// for the current page.
    /// </summary>
    private void Update()
    {
        // Stops the whole frame when SelectID has no matching tier item, since
        // huHangItemList[mSelectID] is read below.
        if (mSelectID > huHangItemList.Length - 1)
        {
            return;
        }

        float tempLeftTime = 0.0f;
        float tempUISlider = 0.0f;
        // The timer counts only while positive, so the switch to HUHANGFINISHED happens once, on
        // the frame it crosses zero.
        if (tempRemainLeftTime > 0.0f)
        {
            tempRemainLeftTime -= Time.deltaTime;
            if (tempRemainLeftTime <= 0.0f)
            {
                state = HuHangState.HUHANGFINISHED;
            }
        }

        for (int i = 0; i < scrollList.Count; i ++)
        {
            IUIListObject obj = scrollList.GetItem(i);
            QiangJieItem item = ((IUIObject)obj).transform.GetComponent<QiangJieItem>();
            if (item != null)
            {
                if (item.leftTime > 0)
                {
                    item.leftTime -= Time.deltaTime;
                    if (item.leftTime <= 0)
                    {
                        // Expired items are removed from the list without being destroyed and are
                        // queued in delayDelObjs until ShowPage or OnClose.
                        scrollList.RemoveItem(i, false);
                        delayDelObjs.Add(item.gameObject);
                    }
                }
            }
        }

        if (mPageType == PageType.HUHANG)
        {
            tempLeftTime = tempRemainLeftTime;
            // Progress is the elapsed share of the tier's duration: with countTime 600 and 150 s
            // left the slider is 0.75. NOHUHANG forces 0.
            tempUISlider = 1.0f - tempRemainLeftTime / huHangItemList[mSelectID].countTime;
            if (state == HuHangState.NOHUHANG)
            {
                tempUISlider = 0.0f;
            }
        }
        else if (mPageType == PageType.QIANGJIE)
        {
            tempUISlider = 0.0f;
            if (curSelectQiangItem != null)
            {
                tempLeftTime = curSelectQiangItem.leftTime;
                // On QIANGJIE the slider and time follow the selected fleet, using that item's own
                // leftTime and coutTime.
                tempUISlider = 1.0f - curSelectQiangItem.leftTime / curSelectQiangItem.coutTime;
            }
        }
        else if (mPageType == PageType.ZHAOBAO)
        {
            tempUISlider = 0.0f;
        }

        // Labels and slider are written only while the slider object is active.
        if (uiSlider.gameObject.active) 
        {
            string timeStr = GetTimeStr(tempLeftTime, "00:00");
            string leftTimeTemp = Globals.Instance.MDataTableManager.GetWordText(24400013);
            lableLeftTime.Text = string.Format(leftTimeTemp, timeStr);
            uiSlider.Value = tempUISlider;
        }
    }

    /// <summary>
    /// Splits the format on ':'; two parts give minutes and seconds, three give hours, minutes and
    /// seconds, and any other count returns an empty string. For 125.7 with "00:00" the result is
    /// "02:05".
    /// </summary>
    public static string GetTimeStr(float time, string fromat = "00:00")
    {
        string result = string.Empty;
        // Each part's length picks padding: one character means no leading zero, longer means two
        // digits.
        string[] fromats = fromat.Split(':');
        if (fromats.Length == 2)
        {
            result += GetFen(time, fromats[0]);
            result += GetMiao(time, fromats[1]);
        }
        else if (fromats.Length == 3)
        {
            result += GetShi(time, fromats[0]);
            result += GetFen(time, fromats[1]);
            result += GetMiao(time, fromats[2]);
        }
        return result;
    }

    /// <summary>
    /// 根据格式返回时
    /// </summary>
    /// <param name="time"></param>
    /// <param name="fromat"></param>
    /// <returns></returns>
    private static string GetShi(float time, string fromat = "0")
    {
        string result = string.Empty;
        // Hours wrap at 24, so 90000 seconds gives 1; for 3725 with "0:00:00" the full result is
        // "1:02:05".
        int shi = (int)time / 3600;
        if (fromat.Length == 1)
        {
            result = (shi % 24) + ":";
        }
        else
        {
            int tempShi = shi % 24;
            if (tempShi > 9)
            {
                result = tempShi + ":";
            }
            else
            {
                result = "0" + tempShi + ":";
            }
        }
        return result;
    }

    /// <summary>
    /// 获得分
    /// </summary>
    /// <param name="time"></param>
    /// <param name="fromat"></param>
    /// <returns></returns>
    private static string GetFen(float time, string fromat = "0")
    {
        string result = string.Empty;
        // Minutes come from the remainder within the hour, so with a two-part format whole hours
        // are dropped: 3725 gives "02:05".
        int temp = (int)time % 3600;
        int fen = temp / 60;
        if (fromat.Length == 1)
        {
            result = fen + ":";
        }
        else
        {
            if (fen > 9)
            {
                result = fen + ":";
            }
            else
            {
                result = "0" + fen + ":";
            }
        }
        return result;
    }

    /// <summary>
    /// 获得秒
    /// </summary>
    /// <param name="time"></param>
    /// <param name="fromat"></param>
    /// <returns></returns>
    private static string GetMiao(float time, string fromat = "0")
    {
        string result = string.Empty;
        // Time is truncated to whole seconds before taking the remainder, so 59.9 gives 59; this
        // last part carries no trailing ':'.
        int miao = (int)time % 60;
        if (fromat.Length == 1)
        {
            result = string.Empty + miao;
        }
        else
        {
            if (miao > 9)
            {
                result = string.Empty + miao;
            }
            else
            {
                result = "0" + miao;
            }
        }
        return result;
    }
}
