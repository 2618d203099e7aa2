/*
 * Drives a two-tab window: a statistics tab with four pages filled from the cached
 * GS2C_Information_Res, and a rank tab with one scroll list per rank type. Tabs, pages and the
 * context menu are hidden by moving their parents to y 3000 and brought back by moving them in
 * again. Rank data arrives later: UpdateRankList requests a missing rank type from the server, and
 * AddRankList caches the reply by rankType and redraws only if that type is still selected. List
 * rows are recycled through mRankListItemAlloc, and Update turns a tap on a rank row into a
 * context menu for adding a friend or viewing player info.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using sg;

public class GUISvrRank : GUIWindowForm
{
    public PackedSprite CampIcon;
    public SpriteText TotalContribution;

    public Transform StaticticsParent;
    public Transform RankParent;
    public Transform[] StaticticsPageParent;

    public UICheckButton RankCheckButton;
    public UICheckButton[] StaticticsCheckButton;

    public InfoProgressBar[] SumInfoProgressBar;
    public InfoProgressBar[] SumInfoAttribute;
    public InfoProgressBar[] BattleInfoProgressBar;
    public InfoProgressBar[] BattleInfoAttribute;
    public InfoProgressBar[] PVPInfoProgressBar;
    public InfoProgressBar[] PVPInfoAttribute;
    public InfoProgressBar[] EconomicsInfoAttribute;
    public EconomicsPortItem[] EconomicsPortItems;

    public RankListItem RankListItemPrefab;
    public UICheckButton[] RankTypeCheckBtn;
    public UIScrollList[] RankScrollList;
    public SpriteText RankInfoLoadingLabel;
    public Transform[] RankTypeParent;
    public Transform ContextMenuBg;

    public PackedSprite[] RankIconArr;

    /// <summary>
    /// Selected rank-type button; null until the rank tab is first opened. Its Data holds the index
    /// set in InitializeGUI.
    /// </summary>
    UICheckButton mCurrSelectedRankBtn;
    UICheckButton mCurrSelectedStaticticsBtn;
    /// <summary>
    /// Scroll list of the rank type now shown; its rows go back to the pool when another type is
    /// selected.
    /// </summary>
    UIScrollList mCurrSelectedScrollList;
    SpriteText mContextMenuName;
    /// <summary>
    /// Role ID of the row the context menu was opened for; Button2 treats 0 as no row and sends
    /// nothing.
    /// </summary>
    int mContextMenuRoleId;

    /// <summary>
    /// Cached server replies, at most one per rankType, because AddRankList replaces an existing
    /// entry of the same type.
    /// </summary>
    readonly List<GS2C_Rank_List_Res> mRankList = new List<GS2C_Rank_List_Res>();
    /// <summary>
    /// Rows taken out of a scroll list and kept for reuse by AllocateRankListItem.
    /// </summary>
    readonly List<RankListItem> mRankListItemAlloc = new List<RankListItem>();

    /// <summary>
    /// Pointer position at the last press, compared on release to tell a tap from a drag of the
    /// list.
    /// </summary>
    Vector3 mListItemDownPos = Vector3.zero;

    public override void InitializeGUI()
    {
        // Guard so delegates are attached only once even if the window is initialised again.
        if (_mIsLoaded == true)
        {
            return;
        }
        _mIsLoaded = true;
        GUILevel = 10;

		transform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
        // Button i, RankScrollList[i] and RankTypeParent[i] belong to the same rank type. Storing
        // i in Data links them, and i is also the rankType sent to the server.
        for (int i = 0; i < RankTypeCheckBtn.Length; ++i)
        {
            UICheckButton btn = RankTypeCheckBtn[i];
            btn.Data = i;
            btn.SetInputDelegate(RandTypeBtnDelegate);
            RankScrollList[i].Data = i;
        }

        RankCheckButton.SetInputDelegate(RankCheckButtonEventDelegate);
        foreach (UICheckButton btn in StaticticsCheckButton)
        {
            btn.SetInputDelegate(StaticticsCheckButtonEventDelegate);
        }
        // Statistics page 0 starts selected; UpdateStaticticsPage runs only when a different page
        // button is tapped.
        mCurrSelectedStaticticsBtn = StaticticsCheckButton[0];
        mCurrSelectedStaticticsBtn.Checked = true;
        GUIMainTank.SetCampIcon(Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.CampID, CampIcon);

        GS2C_Information_Res infoRes = GameDataManager.GetServerData<GS2C_Information_Res>();
        TotalContribution.Text = infoRes.totalContribution.ToString();

        Transform btn1Trans = ContextMenuBg.Find("Button1");
        // Button1 adds the context-menu row's player as a friend by name, then hides the menu.
        btn1Trans.GetComponent<UIButton>().SetValueChangedDelegate(delegate(IUIObject obj)
            {
                if (mContextMenuName != null)
                {
                    NetSender.Instance.RequestAddFriend(mContextMenuName.Text);
                }
                HideAddFriendBtn();
            });

        Transform btn2Trans = ContextMenuBg.Find("Button2");
        // Button2 asks for the short info of the row's role ID, then hides the menu.
        btn2Trans.GetComponent<UIButton>().SetValueChangedDelegate(delegate(IUIObject obj)
            {
                if (mContextMenuRoleId != 0)
                {
                    NetSender.Instance.RequestPlayerShortInfo(mContextMenuRoleId);
                }
                HideAddFriendBtn();
            });

        Transform nameTrans = ContextMenuBg.Find("Name");
        mContextMenuName = nameTrans.GetComponent<SpriteText>();

        GUIMainTank.SetRankIconImpl(Singleton<Globals>.Instance.MGameDataManager.MActorData.RankData.RankLevel, RankIconArr[0], RankIconArr[1], RankIconArr[2]);
    }

    void RankCheckButtonEventDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            HideAddFriendBtn();

            // The checked state is flipped here by hand, so each tap switches between the rank
            // view and the statistics view.
            RankCheckButton.Checked = !RankCheckButton.Checked;
            if (RankCheckButton.Checked == true)
            {
                // Rank view: statistics move off to y 3000 and the rank panel comes in front at z
                // -3.
                StaticticsParent.localPosition = new Vector3(0.0f, 3000.0f, 0.0f);
                RankParent.localPosition = new Vector3(80.0f, 0.0f, -3.0f);

                // The first time the rank tab opens, the first rank type is selected and its list
                // is loaded.
                if (mCurrSelectedRankBtn == null)
                {
                    mCurrSelectedRankBtn = RankTypeCheckBtn[0];
                    mCurrSelectedRankBtn.Checked = true;
                    UpdateRankList();
                }

                if (mCurrSelectedStaticticsBtn != null)
                {
                    mCurrSelectedStaticticsBtn.Checked = false;
                }
            }
            else
            {
                StaticticsParent.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                RankParent.localPosition = new Vector3(80.0f, 3000.0f, 0.0f);

                if (mCurrSelectedStaticticsBtn != null)
                {
                    mCurrSelectedStaticticsBtn.Checked = true;
                }
            }
        }
    }

    void HideAddFriendBtn()
    {
        // Parks the menu at y 3000, the value IsAddFRiendBtnHidden tests for.
        ContextMenuBg.localPosition = new Vector3(0.0f, 3000.0f, 0.0f);
        // Moving the stored press position far away makes a release without a fresh press count as
        // a drag, so that release cannot open the menu.
        mListItemDownPos = new Vector3(0.0f, 2000.0f, 0.0f);
    }

    bool IsAddFRiendBtnHidden()
    {
        return HelpUtil.FloatEquals(ContextMenuBg.localPosition.y, 3000.0f);
    }

    protected override void Update()
    {
        base.Update();
        // Row taps are tracked only while the rank tab is showing.
        if (RankCheckButton.Checked == false)
        {
            return;
        }

        if (HelpUtil.GetButtonState(true) == true)
        {
            mListItemDownPos = HelpUtil.GetButtonPosition();
        }
        else if (HelpUtil.GetButtonState(false) == true)
        {
            Vector3 buttonUpPos = HelpUtil.GetButtonPosition();
            // A squared movement over 8 (about 2.8 units; a 3-unit slide gives 9) is a drag of the
            // list and is ignored while the menu is hidden. While the menu is showing, the release
            // still goes on, so it can close or move the menu.
            if ((buttonUpPos - mListItemDownPos).sqrMagnitude > 8.0f && IsAddFRiendBtnHidden() == true)
            {
                return;
            }

            Ray ray = Singleton<Globals>.Instance.MGUIManager.MGUICamera.ScreenPointToRay(buttonUpPos);
            RaycastHit hitInfo;
            bool hideAddFriendBtn = true;
            if (Physics.Raycast(ray, out hitInfo, 1000.0f) == true)
            {
                // The raycast hit is matched against each row of the current list. A hit on a row
                // fills the menu with that row's name and role ID.
                for (int i = 0; i < mCurrSelectedScrollList.Count; ++i)
                {
                    RankListItem listItem = (RankListItem)mCurrSelectedScrollList.GetItem(i);
                    if (listItem.gameObject == hitInfo.collider.gameObject)
                    {
                        mContextMenuName.Text = listItem.Rank_Detail.admiralName;
                        mContextMenuRoleId = listItem.Rank_Detail.roleID;
                        // The menu is placed in world space 50 units below the tapped row and 2
                        // units nearer the camera, so it draws over the list.
                        ContextMenuBg.position = new Vector3(0.0f, listItem.transform.position.y - 50.0f, listItem.transform.position.z - 2.0f);
                        hideAddFriendBtn = false;
                        break;
                    }
                }
            }
            // A release on anything other than a row, including empty space, closes the menu.
            if (hideAddFriendBtn == true)
            {
                HideAddFriendBtn();
            }
        }
    }

    void StaticticsCheckButtonEventDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            int index = 0;
            UICheckButton targetBtn = null;
            HideAddFriendBtn();

            // Works as a radio group: only the tapped button stays checked, and index records its
            // position.
            for (int i = 0; i < StaticticsCheckButton.Length; ++i)
            {
                UICheckButton checkBtn = StaticticsCheckButton[i];
                if (ptr.targetObj == checkBtn)
                {
                    index = i;
                    checkBtn.Checked = true;
                    targetBtn = checkBtn;
                }
                else
                {
                    checkBtn.Checked = false;
                }
            }

            if (targetBtn != mCurrSelectedStaticticsBtn)
            {
                mCurrSelectedStaticticsBtn = targetBtn;
                UpdateStaticticsPage(index);
            }

            // Tapping a page button while the rank view is up also returns to statistics, by
            // replaying the tap on the rank toggle, which flips it off.
            if (RankCheckButton.Checked == true)
            {
                RankCheckButtonEventDelegate(ref ptr);
            }
        }
    }

    public override void Close()
    {
        // Rows on the shown list are cleared with destroy set to true. Pooled rows are in no list,
        // so they are destroyed one by one.
        if (mCurrSelectedScrollList != null)
        {
			mCurrSelectedScrollList.ClearList(true);
        }
        foreach (RankListItem rankItem in mRankListItemAlloc)
        {
            UnityEngine.Object.Destroy(rankItem.gameObject);
        }
        mRankListItemAlloc.Clear();
        base.Close(true);
    }

    public void AddRankList(GS2C_Rank_List_Res list)
    {
        bool bFind = false;
        // An existing entry for the same rankType is replaced, so the cache keeps only the newest
        // reply.
        for (int i = 0; i < mRankList.Count; ++i)
        {
            if (mRankList[i].rankType == list.rankType)
            {
                mRankList[i] = list;
                bFind = true;
                break;
            }
        }

        if (bFind == false)
        {
            mRankList.Add(list);
        }

        // Redraws only when the reply matches the selected type. Replies for other types stay
        // cached until that type is chosen.
        int selectedIndex = (int)mCurrSelectedRankBtn.Data;
        if (selectedIndex == list.rankType)
        {
            UpdateRankList();
        }
    }

    public void UpdateStaticticsPage(int page)
    {
        // The chosen page moves to y 20, z -3; every other page moves to y 3000.
        for (int i = 0; i < StaticticsPageParent.Length; ++i)
        {
            if (i == page)
            {
                StaticticsPageParent[i].localPosition = new Vector3(0.0f, 20.0f, -3.0f);
            }
            else
            {
                StaticticsPageParent[i].localPosition = new Vector3(0.0f, 3000.0f, 0.0f);
            }
        }

        switch (page)
        {
            case 0:
                RefreshSumPage();
                break;
            case 1:
                RefreshBattlePage();
                break;
            case 2:
                RefreshPVPPage();
                break;
            case 3:
                RefreshEconomicsPage();
                break;
        }
    }

    void RefreshSumPage()
    {
        GS2C_Information_Res res = GameDataManager.GetServerData<GS2C_Information_Res>();

        // Every bar uses the fleet total as its maximum, so bar 0 is full and each class bar shows
        // its share; 3 of 10 ships fills 30%.
        foreach (InfoProgressBar bar in SumInfoProgressBar)
        {
            bar.SetMaxValue(res.totalWarshipNum);
        }

        SumInfoProgressBar[0].SetValue(res.totalWarshipNum);
        SumInfoProgressBar[1].SetValue(res.cvNum);
        SumInfoProgressBar[2].SetValue(res.bbNum);
        SumInfoProgressBar[3].SetValue(res.bcNum);
        SumInfoProgressBar[4].SetValue(res.caNum);
        SumInfoProgressBar[5].SetValue(res.clNum);
        SumInfoProgressBar[6].SetValue(res.ddNum);
        SumInfoProgressBar[7].SetValue(res.ssNum);
        SumInfoProgressBar[8].SetValue(res.ot8Num);

        SumInfoAttribute[0].SetValue(res.pveVictoryNum);
        SumInfoAttribute[1].SetValue(res.pveTotalKillNum);
        SumInfoAttribute[2].SetValue(res.pveChestNum);
        SumInfoAttribute[3].SetValue(res.pvpVictoryNum);
        SumInfoAttribute[4].SetValue(res.pvpVictoryRate);
        SumInfoAttribute[5].SetValue(res.pvpTotalKillNum);
        SumInfoAttribute[6].SetValue(res.dailyMoneyNum);
        SumInfoAttribute[7].SetValue(res.dailyOilNum);
    }

    void RefreshBattlePage()
    {
        GS2C_Information_Res res = GameDataManager.GetServerData<GS2C_Information_Res>();

        BattleInfoAttribute[0].SetValue(res.pveVictoryNum);
        BattleInfoAttribute[1].SetValue(res.pveTotalKillNum);
        BattleInfoAttribute[2].SetValue(res.pveChestNum);

        // Bars are scaled to the largest class count rather than a total: counts 2, 5 and 1 give a
        // max of 5, so the class with 5 fills its bar. BattleInfoProgressBar must not be longer
        // than the nine values.
        int max = 0;
        int[] shipNums = {
            res.pveCvNum, res.pveBbNum, res.pveBcNum, res.pveCaNum, res.pveClNum, res.pveDdNum, res.pveSsNum, res.pveOt8Num, res.pveOt9Num
        };
        foreach (var shipNum in shipNums)
        {
            if (max < shipNum)
            {
                max = shipNum;
            }
        }

        for (int i = 0; i < BattleInfoProgressBar.Length; ++i)
        {
            var bar = BattleInfoProgressBar[i];
            bar.SetMaxValue(max);
            bar.SetValue(shipNums[i]);
        }
    }

    void RefreshPVPPage()
    {
        GS2C_Information_Res res = GameDataManager.GetServerData<GS2C_Information_Res>();

        PVPInfoAttribute[0].SetValue(res.pvpVictoryNum);
        PVPInfoAttribute[1].SetValue(res.pvpVictoryRate);
        PVPInfoAttribute[2].SetValue(res.pvpTotalKillNum);

        // Same scaling as the battle page, over eight class counts.
        int max = 0;
        int[] shipNums = {
            res.pvpCvNum, res.pvpBbNum, res.pvpBcNum, res.pvpCaNum,
            res.pvpClNum, res.pvpDdNum, res.pvpSsNum, res.pvpOt8Num
        };
        foreach (var shipNum in shipNums)
        {
            if (max < shipNum)
            {
                max = shipNum;
            }
        }

        for (int i = 0; i < PVPInfoProgressBar.Length; ++i)
        {
            var bar = PVPInfoProgressBar[i];
            bar.SetMaxValue(max);
            bar.SetValue(shipNums[i]);
        }
    }

    void RefreshEconomicsPage()
    {
        GS2C_Information_Res res = GameDataManager.GetServerData<GS2C_Information_Res>();

        EconomicsInfoAttribute[0].SetValue(res.dailyMoneyNum);
        EconomicsInfoAttribute[1].SetValue(res.dailyOilNum);

        // Slots beyond the number of reported ports are hidden; five slots and three ports leave
        // slots 3 and 4 hidden.
        for (int i = 0; i < EconomicsPortItems.Length; ++i)
        {
            EconomicsPortItem item = EconomicsPortItems[i];
            if (i < res.portDetail.Count)
            {
                item.Hide(false);
                item.UpdateData(res.portDetail[i]);
            }
            else
            {
                item.Hide(true);
            }
        }
    }

    void RandTypeBtnDelegate(ref POINTER_INFO ptr)
    {
        // Reacts on PRESS, and pressing the type that is already selected does nothing.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && ptr.targetObj != mCurrSelectedRankBtn)
        {
            if (mCurrSelectedRankBtn != null)
            {
                mCurrSelectedRankBtn.Checked = false;
            }
            mCurrSelectedRankBtn = (UICheckButton)ptr.targetObj;
            mCurrSelectedRankBtn.Checked = true;
            UpdateRankList();
        }
    }

    void UpdateRankList()
    {
        UIScrollList targetScrollList = null;
        // Only the panel whose index equals the selected button's Data is shown, and its scroll
        // list becomes the target.
        for (int i = 0; i < RankTypeParent.Length; ++i)
        {
            if (i == (int)mCurrSelectedRankBtn.Data)
            {
                RankTypeParent[i].localPosition = new Vector3(0.0f, 0.0f, -3.0f);
                targetScrollList = RankScrollList[i];
            }
            else
            {
                RankTypeParent[i].localPosition = new Vector3(0.0f, 3000.0f, 0.0f);
            }
        }

        GS2C_Rank_List_Res targetList = null;
        foreach (var list in mRankList)
        {
            if (list.rankType == (int)mCurrSelectedRankBtn.Data)
            {
                targetList = list;
                break;
            }
        }

        // Rows of the previous list go back to the pool, and the list is cleared without
        // destroying them so they can be reused for the new list.
        if (mCurrSelectedScrollList != null)
        {
            for (int i = 0; i < mCurrSelectedScrollList.Count; ++i)
            {
                RankListItem prevItem = (RankListItem)mCurrSelectedScrollList.GetItem(i);
                mRankListItemAlloc.Add(prevItem);
            }
            mCurrSelectedScrollList.ClearList(false);
        }
        mCurrSelectedScrollList = targetScrollList;

        // With no cached reply, the server is asked and the loading label is shown; AddRankList
        // redraws when the reply arrives.
        if (targetList == null)
        {
            NetSender.Instance.RequestSvrRank((int)mCurrSelectedRankBtn.Data);
            RankInfoLoadingLabel.Hide(false);
        }
        else
        {
            RefreshRankListItemData(targetList, targetScrollList);
        }
    }

    void RefreshRankListItemData(GS2C_Rank_List_Res listData, UIScrollList scrollList)
    {
        RankInfoLoadingLabel.Hide(true);
        // Even rows get a 0.2 alpha background and odd rows none, which gives striped rows.
        for (int i = 0; i < listData.rankDetail.Count; ++i)
        {
            Rank_Detail rankDetail = listData.rankDetail[i];
            RankListItem item = AllocateRankListItem();
            item.UpdateItem(rankDetail);
            item.SetItemBgAlpha(i % 2 == 0 ? 0.2f : 0.0f);

            scrollList.AddItem(item);
        }
        // Scrolls back to the first row so a new list starts at the top.
        if (scrollList.Count != 0)
        {
            scrollList.ScrollToItem(scrollList.GetItem(0), 0.0f, EZAnimation.EASING_TYPE.QuadraticIn);
        }
    }

    RankListItem AllocateRankListItem()
    {
        RankListItem item;
        // Reuses the first pooled row before creating a new one from the prefab.
        if (mRankListItemAlloc.Count > 0)
        {
            item = mRankListItemAlloc[0];
            mRankListItemAlloc.RemoveAt(0);
        }
        else
        {
            item = (RankListItem)UnityEngine.Object.Instantiate(RankListItemPrefab);
        }
        return item;
    }
}
