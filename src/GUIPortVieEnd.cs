/*
 * Shows the end-of-contest result window for one sea area's port. Awake runs InitView, which looks
 * up every label by child name and hides the ranking rows and the reward notice. UpdateData then
 * fills the title, the two camp totals, up to four ranking rows and a scrolling result message
 * from one server response. The award button sends a reward request. ShowReceiveRewardDialog
 * clears the stored contest state in MPortVieManager, shows the granted amounts and closes the
 * window 1.8 seconds later. InitView must have run before UpdateData or ShowReceiveRewardDialog,
 * since both use the fields it caches.
 */
using UnityEngine;
using System.Collections;

public class GUIPortVieEnd : GUIWindowForm
{
    private Transform _mPortVieEndUI;
    private UIButton btnGetAward;

    /// <summary>
    /// Extra row for the fourth entry of rewardTop; it is shown only when the list has more than
    /// three entries.
    /// </summary>
    private Transform mbackgroundBG;

    private SpriteText mtextIndex;
    private SpriteText mtextGongJi;
    private SpriteText mtextJiFen;
    private SpriteText mtextName;
    private SpriteText mtextShengwang;
    private SpriteText mtextRongyu;

    /// <summary>
    /// Three ranking rows, hidden by InitView and shown by UpdateData one per entry it fills.
    /// </summary>
    private Transform[] backgroundBG = new Transform[3];
    /// <summary>
    /// Label whose world y is moved in line with the row that holds the player's own entry.
    /// </summary>
    private SpriteText textMyScore;
    private SpriteText[] textIndex = new SpriteText[3];
    private SpriteText[] textGongji = new SpriteText[3];
    private SpriteText[] textName = new SpriteText[3];
    private SpriteText[] textShengwang = new SpriteText[3];
    private SpriteText[] textJiFen = new SpriteText[3];
    private SpriteText[] textRongyu = new SpriteText[3];

    private SpriteText textTitle;
    private SpriteText textAllianceValue;
    private SpriteText textAxisValue;

    private Transform receiveRewardBG;
    private SpriteText textReceiveReward;

    private SpriteText textScroll;
    /// <summary>
    /// Scroll start position and text width, both captured in UpdateData after the text is set and
    /// read by TextClipScroll.
    /// </summary>
    private Vector3 originalPos;
    private float totalWidth;

    /// <summary>
    /// InitView runs only in play mode with a GUI manager present, so the editor never performs the
    /// child lookups.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        if (!Application.isPlaying || null == Globals.Instance.MGUIManager)
        {
            return;
        }

        InitView();
    }

    public override void InitializeGUI()
    {
        // The _mIsLoaded guard makes the reparenting and the chat-window creation happen once per
        // instance.
        if (_mIsLoaded)
        {
            return;
        }
        _mIsLoaded = true;

        _mPortVieEndUI = gameObject.transform;
        _mPortVieEndUI.parent = Globals.Instance.MGUIManager.MGUICamera.transform;
        _mPortVieEndUI.localPosition = new Vector3(0f, 0f, 800f);
        GUILevel = 10;
        // The chat window is created and hidden at once, so it exists without being on screen.
        Globals.Instance.MGUIManager.CreateWindow<GUIChat>((GUIChat gui) => 
        {
            gui.SetVisible(false);
        });
    }

    public void InitView()
    {
        // Every lookup below goes by child name, so renaming a child in the hierarchy breaks this
        // method.
        Transform customRoot = this.transform.FindChild("CustomRoot");
        textTitle = customRoot.FindChild("TextTitle").GetComponent<SpriteText>();
        textTitle.Text = GUIFontColor.NewColor6H + Globals.Instance.MDataTableManager.GetWordText(23600008) + Globals.Instance.MDataTableManager.GetWordText(30000052);

        SpriteText textVS = customRoot.FindChild("TextVS").GetComponent<SpriteText>();
        textVS.Text = GUIFontColor.NewColor8H + "VS";

        textMyScore = customRoot.FindChild("TextMyScore").GetComponent<SpriteText>();
        textMyScore.Text = GUIFontColor.NewColor10H + Globals.Instance.MDataTableManager.GetWordText(23600036);

        SpriteText textAllianceDesc = customRoot.FindChild("TextAlliance").GetComponent<SpriteText>();
        textAllianceDesc.Text = GUIFontColor.NewColor6H + Globals.Instance.MDataTableManager.GetWordText(21800008);
        textAllianceValue = customRoot.FindChild("TextAlliancValue").GetComponent<SpriteText>();
        textAllianceValue.SetColor(GUIFontColor.ConvertColor(GUIFontColor.NewColor9H));

        SpriteText textAxisDesc = customRoot.FindChild("TextAxis").GetComponent<SpriteText>();
        textAxisDesc.Text = GUIFontColor.NewColor6H + Globals.Instance.MDataTableManager.GetWordText(21800009);
        textAxisValue = customRoot.FindChild("TextAxisValue").GetComponent<SpriteText>();
        textAxisValue.SetColor(GUIFontColor.ConvertColor(GUIFontColor.NewColor9H));


        // These header-row locals share names with the per-row array fields, so they only set the
        // column captions once; the loop below reaches the arrays through this.
        Transform groupTextTf = customRoot.Find("TextGroup");
        SpriteText textIndex = groupTextTf.FindChild("TextIndex").GetComponent<SpriteText>();
        textIndex.Text = GUIFontColor.NewColor6H + Globals.Instance.MDataTableManager.GetWordText(23600029);

        SpriteText textGongJi = groupTextTf.FindChild("TextGongji").GetComponent<SpriteText>();
        textGongJi.Text = GUIFontColor.NewColor6H + Globals.Instance.MDataTableManager.GetWordText(23600032);

        SpriteText textJiangLi = groupTextTf.FindChild("TextJiangli").GetComponent<SpriteText>();
        textJiangLi.Text = GUIFontColor.NewColor6H + Globals.Instance.MDataTableManager.GetWordText(23600035);

        SpriteText textJiFen = groupTextTf.FindChild("TextJiFen").GetComponent<SpriteText>();
        textJiFen.Text = GUIFontColor.NewColor6H + Globals.Instance.MDataTableManager.GetWordText(23600031);

        SpriteText textName = groupTextTf.FindChild("TextName").GetComponent<SpriteText>();
        textName.Text = GUIFontColor.NewColor6H + Globals.Instance.MDataTableManager.GetWordText(23600030);

        SpriteText textShengWang = groupTextTf.FindChild("TextShengwang").GetComponent<SpriteText>();
        textShengWang.Text = GUIFontColor.NewColor6H + Globals.Instance.MDataTableManager.GetWordText(23600033);

        SpriteText textRongyu = groupTextTf.FindChild("TextRongyu").GetComponent<SpriteText>();
        textRongyu.Text = GUIFontColor.NewColor6H + Globals.Instance.MDataTableManager.GetWordText(23600034);

        // Index 0..2 maps to children BackGround8Package1..3, so row 0 is the first ranking row.
        for (int index = 0; index < 3; ++index)
        {
            backgroundBG[index] = customRoot.Find("BackGround8Package" + (index + 1));
            groupTextTf = backgroundBG[index].Find("TextGroup");

            this.textIndex[index] = groupTextTf.FindChild("TextIndex").GetComponent<SpriteText>();
            textGongji[index] = groupTextTf.FindChild("TextGongji").GetComponent<SpriteText>();
            this.textJiFen[index] = groupTextTf.FindChild("TextJiFen").GetComponent<SpriteText>();
            this.textName[index] = groupTextTf.FindChild("TextName").GetComponent<SpriteText>();
            textShengwang[index] = groupTextTf.FindChild("TextShengwang").GetComponent<SpriteText>();
            this.textRongyu[index] = groupTextTf.FindChild("TextRongyu").GetComponent<SpriteText>();

            // Rows stay hidden until UpdateData has data for them.
            backgroundBG[index].gameObject.SetActiveRecursively(false);
        }

        mbackgroundBG = customRoot.Find("PackedBlack_BG");
        groupTextTf = mbackgroundBG.Find("TextGroup");
        mtextIndex = groupTextTf.FindChild("TextIndex").GetComponent<SpriteText>();
        mtextGongJi = groupTextTf.FindChild("TextGongji").GetComponent<SpriteText>();
        mtextJiFen = groupTextTf.FindChild("TextJiFen").GetComponent<SpriteText>();
        mtextName = groupTextTf.FindChild("TextName").GetComponent<SpriteText>();
        mtextShengwang = groupTextTf.FindChild("TextShengwang").GetComponent<SpriteText>();
        mtextRongyu = groupTextTf.FindChild("TextRongyu").GetComponent<SpriteText>();

        btnGetAward = customRoot.Find("BtnGet").GetComponent(typeof(UIButton)) as UIButton;
        btnGetAward.Text = GUIFontColor.NewColor1H + Globals.Instance.MDataTableManager.GetWordText(23600037);
        btnGetAward.SetValueChangedDelegate(ButtonUpDelegate);

        // The reward notice stays hidden until ShowReceiveRewardDialog fills it.
        receiveRewardBG = customRoot.Find("BackGround21");
        textReceiveReward = receiveRewardBG.Find("Text").GetComponent(typeof(SpriteText)) as SpriteText;
        receiveRewardBG.gameObject.SetActiveRecursively(false);

        textScroll = customRoot.FindChild("TextScroll").GetComponent<SpriteText>();
    }

    public void UpdateData(sg.GS2C_PortContend_Get_Contend_Reward_Res res)
    {
        if (res == null)
        {
            return;
        }

        SeaAreaConfig.SeaAreaObject seaAreaObject = null;
        // seaAreaObject supplies the port name used in the title and again in the result message.
        Globals.Instance.MDataTableManager.GetConfig<SeaAreaConfig>().GetSeaAreaElement(res.seaId, out seaAreaObject);
        textTitle.Text = GUIFontColor.NewColor6H + Globals.Instance.MDataTableManager.GetWordText(23600008) + Globals.Instance.MDataTableManager.GetWordText(seaAreaObject.PortNameID);

        // Appending string.Empty turns the numeric totals into text.
        textAllianceValue.Text = res.alliesTotalFraction + string.Empty;
        textAxisValue.Text = res.axisTotalFraction + string.Empty;

        int index = 0;
        // Fills at most three rows in list order. With two entries, rows 0 and 1 are shown, and
        // row 2 keeps its earlier visibility, which is hidden after InitView.
        foreach (sg.BI_PortContend_Reward_Mes reward in res.rewardTop)
        {
            if (index >= 3)
            {
                break;
            }
            if (reward.isSelf)
            {
                // Only y changes; x and z stay, so the marker slides vertically next to the
                // matching row's index label.
                textMyScore.transform.position = new Vector3(textMyScore.transform.position.x, textIndex[index].transform.position.y, textMyScore.transform.position.z);
            }

            backgroundBG[index].gameObject.SetActiveRecursively(true);

            textIndex[index].Text = reward.topSerial + string.Empty;
            textName[index].Text = reward.roleName + string.Empty;
            textJiFen[index].Text = reward.totalFraction + string.Empty;
            textGongji[index].Text = reward.rewardFeat + string.Empty;
            textShengwang[index].Text = reward.rewardContribution + string.Empty;
            textRongyu[index].Text = reward.rewardHonor + string.Empty;

            ++index;
        }

        // With more than three entries only element 3 is shown, in the extra row, and the marker
        // moves there even if an earlier row was self. With five entries, rows 0–2 show elements
        // 0–2, the extra row shows element 3, and element 4 is not shown.
        if (res.rewardTop.Count > 3)
        {
            mbackgroundBG.gameObject.SetActiveRecursively(true);
            textMyScore.transform.position = new Vector3(textMyScore.transform.position.x, mtextIndex.transform.position.y, textMyScore.transform.position.z);

            mtextIndex.Text = res.rewardTop[3].topSerial + string.Empty;
            mtextGongJi.Text = res.rewardTop[3].rewardFeat + string.Empty;
            mtextJiFen.Text = res.rewardTop[3].totalFraction + string.Empty;
            mtextName.Text = res.rewardTop[3].roleName + string.Empty;
            mtextShengwang.Text = res.rewardTop[3].rewardContribution + string.Empty;
            mtextRongyu.Text = res.rewardTop[3].rewardHonor + string.Empty;
        }
        else
        {
            mbackgroundBG.gameObject.SetActiveRecursively(false);
        }

        string campWinAndLoseText = string.Empty;
        string portName = Globals.Instance.MDataTableManager.GetWordText(seaAreaObject.PortNameID);
        string winCampName = Globals.Instance.MDataTableManager.GetWordText(res.winCampId);
        string loseCampName = Globals.Instance.MDataTableManager.GetWordText(res.failCampId);
        // Picks a word template by status and fills its placeholders; any status that matches no
        // case leaves the message empty.
        switch (res.changeCampStatus)
        {
            case (int)sg.Portcontend_ChangeCampStatus_Type.Portcontend_Change_Camp_Type_Occupied:
                campWinAndLoseText = Globals.Instance.MDataTableManager.GetWordText(23600027);
                // The arguments fill {0}..{4} in order: winner, port, loser, port, winner.
                campWinAndLoseText = string.Format(campWinAndLoseText, winCampName, portName, loseCampName, portName, winCampName);
                break;
            case (int)sg.Portcontend_ChangeCampStatus_Type.Portcontend_Change_Camp_Type_Convert:
                campWinAndLoseText = Globals.Instance.MDataTableManager.GetWordText(23600028);
                campWinAndLoseText = string.Format(campWinAndLoseText, winCampName, portName, loseCampName, loseCampName, portName);
                break;
            case (int)sg.Portcontend_ChangeCampStatus_Type.Portcontend_Change_Camp_Type_Defend:
                campWinAndLoseText = Globals.Instance.MDataTableManager.GetWordText(23600048);
                // This template takes only the port name, at {0} and {1}.
                campWinAndLoseText = string.Format(campWinAndLoseText, portName, portName);
                break;
            case (int)sg.Portcontend_ChangeCampStatus_Type.Portcontend_Change_Camp_Type_Failure:
                campWinAndLoseText = Globals.Instance.MDataTableManager.GetWordText(23600051);
                campWinAndLoseText = string.Format(campWinAndLoseText, winCampName, portName, loseCampName, portName, winCampName);
                break;
        }
        textScroll.Text = campWinAndLoseText;
        // The width is measured after the new text is set, so the scroll distance fits this
        // message.
        originalPos = textScroll.transform.position;
        totalWidth = textScroll.BottomRight.x - textScroll.TopLeft.x;
        TextClipScroll();
    }

    /// <summary>
    /// Only sends the request; the button is disabled later, in ShowReceiveRewardDialog.
    /// </summary>
    private void ButtonUpDelegate(IUIObject obj)
    {
        NetSender.Instance.RequestPortVieReceiveReward();
    }

    public void ShowReceiveRewardDialog(sg.GS2C_PortContend_Receive_Reward_Res res)
    {
        // Clears the manager's reward flag and stored battle results before showing the notice.
        Globals.Instance.MPortVieManager.sIsPortVieRewardOn = false;
        Globals.Instance.MPortVieManager.puSelfBattleResult = null;
        Globals.Instance.MPortVieManager.puAllPlayerBattleInfo = null;

        // Disabling the button stops repeated claims while the notice is up.
        btnGetAward.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        receiveRewardBG.gameObject.SetActiveRecursively(true);
        // The template receives rewardFeat, rewardContribution, rewardIngot and rewardHonor as
        // {0}..{3}.
        textReceiveReward.Text = string.Format(Globals.Instance.MDataTableManager.GetWordText(23600038),res.rewardFeat, res.rewardContribution, res.rewardIngot, res.rewardHonor);
        // The coroutine is started by name, so the string must match the method name ToDelayWork.
        StartCoroutine("ToDelayWork");
    }

    public IEnumerator ToDelayWork()
    {
        yield return new WaitForSeconds(1.8f);
        // Closes the window once the notice has been visible for 1.8 seconds.
        this.Close();
    }

    public void TextClipScroll()
    {
        // The clip rectangle is built from three marker children: tr takes only x from PointerTR
        // and bl only y from PointerBL, so the rectangle stays axis-aligned in tl's plane.
        Vector3 tl = this.transform.FindChild("CustomRoot").Find("PointerTL").position;
        Vector3 tr = new Vector3(this.transform.FindChild("CustomRoot").Find("PointerTR").position.x, tl.y, tl.z);
        Vector3 bl = new Vector3(tl.x, this.transform.FindChild("CustomRoot").Find("PointerBL").position.y, tl.z);

        // Moves the text linearly over 15 seconds until its x is tl.x - totalWidth, which puts its
        // whole width past the left edge. For example, with tl.x = -2, tr.x = 2 and totalWidth =
        // 5, it travels to x = -7.
        iTween.MoveTo(textScroll.gameObject, iTween.Hash("position", new Vector3(tl.x - totalWidth, originalPos.y, originalPos.z), "time", 15, "delay", 0, "easetype", iTween.EaseType.linear),
            new iTween.EventDelegate(() =>
            {
                // Applies the clip rectangle so the text shows only between the markers.
                textScroll.ClippingRect = new Rect3D(tl, tr, bl);
            })
            , new iTween.EventDelegate(() =>
            {
                // Puts the text back at the right marker (x = 2 in the example) and calls this
                // method again, so the scroll repeats with no end.
                textScroll.transform.position = new Vector3(tr.x, originalPos.y, originalPos.z);
                TextClipScroll();
            }));
    }

    public override void Close()
    {
        // Always passes true to the base Close.
        base.Close(true);
    }
}
