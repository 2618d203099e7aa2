/*
 * Shows the result of a finished copy: title, star rating, evaluation text, warship count bars,
 * picked-up item count and a count-up of money, contribution and technology rewards. InitializeGUI
 * must run first, since UpdateData does nothing until it has set mInitFinish. UpdateData reads
 * ItemDataManager.Instance.CopyDropData, fills the static parts and resets mBtnOkShowTime. Update
 * then animates the reward numbers each frame from that shared timer and enables QuitBtn once the
 * timer reaches mBtnOkShowMaxTime. Closing the window asks the server to enter port and shows the
 * loading window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUICopyDrop : GUIWindowForm
{
    private bool mInitFinish = false;

    /// <summary>
    /// Length of the reward count-up in seconds; it is also passed to each warship bar as its
    /// animation time.
    /// </summary>
    private float mBtnOkShowMaxTime = 1;
    /// <summary>
    /// Elapsed count-up time; Update keeps counting only while this is below mBtnOkShowMaxTime.
    /// </summary>
    private float mBtnOkShowTime = 0;

    public SpriteText TitleText;
    public SpriteText ContributionText;
    public SpriteText MoneyText;
    public SpriteText TechnologyText;

    public List<InfoProgressBar> WarShipList = new List<InfoProgressBar>();

    public SpriteText PackupNumText;

    public List<PackedSprite> StarList = new List<PackedSprite>();

    public SpriteText PingJiaText;

    public UIButton QuitBtn;

    public GUICopyDrop()
    {
    }

    protected override void Awake()
    {
        base.Awake();
    }

    public override void InitializeGUI()
    {
        if (_mIsLoaded)
            return;

        _mIsLoaded = true;

        transform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
        transform.localPosition = new Vector3(0, 0, 10);
        GUILevel = 4;

        // _mIsLoaded is already true here, so a window missing any reward text never retries and
        // keeps mInitFinish false, which turns UpdateData into a no-op.
        if (ContributionText == null || MoneyText == null || TechnologyText == null)
        {
            mInitFinish = false;
            return;
        }

        mInitFinish = true;

        if (QuitBtn != null)
        {
            // The quit button stays disabled until Update finishes the count-up.
            QuitBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            QuitBtn.SetValueChangedDelegate(OnClose);
        }
    }

    /// <summary>
    /// Score 100 gives 5 stars, 80–99 gives 4, 60–79 gives 3 and 0–59 gives 2; negative scores or
    /// scores above 100 give 0. For example, 85 gives 4.
    /// </summary>
    private int ComputeStarCount(int score)
    {
        if (score == 100)
        {
            //Five
            return 5;
        }
        else if (score < 100 && score >= 80)
        {
            //Four
            return 4;
        }
        else if (score < 80 && score >= 60)
        {
            //Three
            return 3;
        }
        else if (score < 60 && score >= 0)
        {
            //Two
            return 2;
        }
        else
        {
            return 0;
        }
    }

    public void UpdateData()
    {
        if (!mInitFinish)
            return;

        // Resetting the timer restarts the reward count-up in Update from zero.
        mBtnOkShowTime = 0;
        DropData dropData = ItemDataManager.Instance.CopyDropData;

        if (dropData == null)
            return;

        if (TitleText != null)
        {
            CopyConfig cgfSvr = Singleton<Globals>.Instance.MDataTableManager.GetConfig<CopyConfig>();
            CopyElement elemt = null;
            cgfSvr.GetCopyElement(dropData.CopyID, out elemt);
            // An unknown copy ID stops here, after the timer reset, so the stars, bars and item
            // count keep their old values; this check only runs when TitleText is set.
            if (elemt == null)
            {
                return;
            }

            TitleText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(elemt._copyNameID);
        }

        int starCount = ComputeStarCount(dropData.CopyScore);

        // Only the first starCount entries are shown and animated; the rest are hidden. If the
        // list is shorter than starCount, the extra stars are dropped.
        for (int i = 0; i < StarList.Count; i++)
        {
            if (i < starCount)
            {
                StarList[i].gameObject.SetActiveRecursively(true);
                StarList[i].PlayAnim(0);
            }
            else
            {
                StarList[i].gameObject.SetActiveRecursively(false);
            }
        }

        string pingJiaResult = EvaluateScore(starCount);

        if (PingJiaText != null)
        {
            PingJiaText.Text = pingJiaResult;
        }

        // The largest count over all warship types becomes the shared bar maximum, so the bars
        // compare with each other. With counts 3 and 6, the maximum is 6 and the first bar fills
        // to half. An empty dictionary gives 0.
        int drawMax = 0;
        foreach (string warShipType in dropData.WarShipTypeList.Keys)
        {
            if (drawMax < dropData.WarShipTypeList[warShipType])
            {
                drawMax = dropData.WarShipTypeList[warShipType];
            }
        }
        // Warship Number

        for (int i = 0; i < WarShipList.Count; i++)
        {
            WarShipList[i].SetMaxValue(drawMax);
            // Bars are matched to warship types by their GameObject name; a type with no entry
            // shows 0.
            if (dropData.WarShipTypeList.ContainsKey(WarShipList[i].gameObject.name))
            {
                WarShipList[i].SetValue(dropData.WarShipTypeList[WarShipList[i].gameObject.name], 0, mBtnOkShowMaxTime);
            }
            else
            {
                WarShipList[i].SetValue(0, 0, mBtnOkShowMaxTime);
            }
            // Bars are stacked 35 units apart, starting at y = 135: index 0 sits at 135 and index
            // 2 at 65.
            WarShipList[i].gameObject.transform.localPosition = new Vector3(WarShipList[i].gameObject.transform.localPosition.x, 135 - i * 35, WarShipList[i].gameObject.transform.localPosition.z);

        }

        // Item
        if (PackupNumText != null)
        {
            PackupNumText.Text = "" + dropData.PickupItemList.Count;
        }
    }

    private void Update()
    {
        // Runs only while the count-up is active; UpdateData resets mBtnOkShowTime to 0 to restart
        // it, and at startup mBtnOkShowTime begins at 0, so the count-up also runs once; it waits
        // while no drop data is available.
        if (mBtnOkShowTime < mBtnOkShowMaxTime)
        {
            DropData dropData = ItemDataManager.Instance.CopyDropData;
            if (dropData == null)
                return;

            // The timer advances even on frames where UpdateData has not run; it only waits while
            // CopyDropData is null.
            mBtnOkShowTime += Time.deltaTime;
            if (mBtnOkShowTime >= mBtnOkShowMaxTime)
            {
                if (QuitBtn != null)
                {
                    QuitBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                }

                // On the frame the timer reaches the maximum, the exact totals are written, so the
                // truncated partial values never remain on screen.
                MoneyText.Text = GUIFontColor.Yellowish + dropData.BasicMoney + "";
                ContributionText.Text = GUIFontColor.Purple + dropData.BasicContribution+ "";
                TechnologyText.Text = GUIFontColor.NewColor3H + dropData.Technolegy + "";
            }
            else
            {
                // Each partial value is the total times the elapsed fraction, truncated. A
                // BasicMoney of 500 at 0.4 of 1 second shows 200.
                MoneyText.Text = GUIFontColor.Yellowish + (int)((float)dropData.BasicMoney * mBtnOkShowTime / mBtnOkShowMaxTime) + "";
                ContributionText.Text = GUIFontColor.Purple + (int)((float)dropData.BasicContribution * mBtnOkShowTime / mBtnOkShowMaxTime) + "";
                TechnologyText.Text = GUIFontColor.NewColor3H + (int)((float)dropData.Technolegy * mBtnOkShowTime / mBtnOkShowMaxTime) + "";
            }
        }
    }

    /// <summary>
    /// Five stars use word 20400017 and four stars use 20400018; every other count, including 0, 2
    /// and 3, shares 20400019.
    /// </summary>
    private string EvaluateScore(int val)
    {
        string wordinfo = string.Empty;
        if (val == 2)
        {
            wordinfo = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20400019);
        }
        else if (val == 3)
        {
            wordinfo = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20400019);
        }
        else if (val == 4)
        {
            wordinfo = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20400018);
        }
        else if (val == 5)
        {
            wordinfo = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20400017);
        }
        else
        {
            wordinfo = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20400019);
        }

        return wordinfo;
    }

    protected override void OnClose(IUIObject obj)
    {
        // QuitBtn's delegate is OnClose, so a click runs the enter-port request before the base
        // close.
        OnClickQuitBtn(null);
        base.OnClose(obj);
    }

    private void OnClickQuitBtn(IUIObject obj)
    {
        int playerId = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
        int seaAreaId = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID;
        NetSender.Instance.RequestEnterPort(playerId, seaAreaId);

        GUILoading forms = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUILoading>();
        if (null != forms)
        {
            forms.SetVisible(true);
            forms.Progress = 0.0f;
            // The loading window starts at progress 0, in the scene-change request state, with the
            // enter-port type, matching the request sent above.
            forms.MLoadingState = LoadingState.REQUEST_CHANGE_SCENE;
            forms.LoadingType = GUILoading.ELoadingType.ENTER_PORT;
        }
        Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
    }
}
