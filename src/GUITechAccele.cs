/*
 * Window for speeding up a technology's research by spending either premium currency or technology
 * value. SetAccelerateType must be called before the window is used. It stores the mode and the
 * TechInfo, fills the labels through UpDateUI, and writes the cost text for the three options.
 * Each option button picks its cost by index, blocks further clicks through _stateEnable, and
 * sends one accelerate request. The server callbacks unblock the buttons and, in some cases,
 * restart the research in GUITechnology and hide this window.
 */
using System;
using GameData;
using UnityEngine;


public class GUITechAccele : GUIWindow
{
    private Transform _mRootTransform;                                                     //该界面根节点
    /// <summary>
    /// Mode used until SetAccelerateType sets it; any value other than YuanBao is sent and labelled
    /// as the technology-value mode.
    /// </summary>
    private AccelerateType _accelerateType = AccelerateType.Normall;
    /// <summary>
    /// Amount sent with the most recent request, chosen per click from the cost arrays below.
    /// </summary>
    private int _accelerateCount = 0;

    public enum AccelerateType
    {
        YuanBao,
        Normall,
    }

    private UIButton _mCloseBTN;                                                        //关闭按钮

    private int technologyTypeId;                                                       //科技类型
    private int technologyDegree;                                                       //科技级别

    private SpriteText _Titlelbl;   //科技名
    private SpriteText _Desclbl;
    private UIProgressBar _searchBar;     //进度条
    public SpriteText progressBarText;
    public SpriteText holdTechValText; //拥有科技值
    public SpriteText holdDiamonText;   //钻石
    public SpriteText consume1Text;
    public SpriteText consume2Text;
    public SpriteText consume3Text;
    private GameData.TechInfo _curTechInfo;

    /// <summary>
    /// The three arrays are indexed by button 0 to 2. ConsumeDiamons is the YuanBao cost,
    /// ConsumeTechVals the technology-value cost, and Diamon2TechVals the amount shown as gained in
    /// both modes.
    /// </summary>
    private readonly int[] ConsumeDiamons = new[] { 5, 50, 200 };
    readonly int[] Diamon2TechVals = new[] { 250, 2500, 10000 };
    readonly int[] ConsumeTechVals = new[] { 250, 2500, 10000 };//一次加速直接完成的

    /// <summary>
    /// Runs only once per window because of _mIsLoaded, so repeated calls keep the first lookups
    /// and delegates. It parents the window under the GUI camera at depth 46.
    /// </summary>
    public override void InitializeGUI()
    {
        if (_mIsLoaded)
        {
            return;
        }

        _mIsLoaded = true;

        _mRootTransform = gameObject.transform;

        _mRootTransform.parent = Globals.Instance.MGUIManager.MGUICamera.transform;
        _mRootTransform.localPosition = new Vector3(0, 0, 46);

        _mCloseBTN = _mRootTransform.FindChild("GUITechAccelerateBtn").transform.
            FindChild("CloseBtn").GetComponent<UIButton>();
        _mCloseBTN.SetValueChangedDelegate(OnClose);

        // Item1 to Item3 map to array slots 0 to 2, matching the cost arrays used in the click
        // handlers.
        _itemBtns[0] = _mRootTransform.FindChild("GUITechAccelerateBtn").FindChild("Item1").FindChild("AcceleBtn").GetComponent<UIButton>();
        _itemBtns[1] = _mRootTransform.FindChild("GUITechAccelerateBtn").FindChild("Item2").FindChild("AcceleBtn").GetComponent<UIButton>();
        _itemBtns[2] = _mRootTransform.FindChild("GUITechAccelerateBtn").FindChild("Item3").FindChild("AcceleBtn").GetComponent<UIButton>();

        _itemBtns[0].SetValueChangedDelegate(OnAccelerateBtn1Click);
        _itemBtns[1].SetValueChangedDelegate(OnAccelerateBtn2Click);
        _itemBtns[2].SetValueChangedDelegate(OnAccelerateBtn3Click);

        consume1Text = this._mRootTransform.FindChild("GUITechAccelerateBtn").FindChild("Item1").FindChild("ConsumeText").GetComponent<SpriteText>();
        consume2Text = this._mRootTransform.FindChild("GUITechAccelerateBtn").FindChild("Item2").FindChild("ConsumeText").GetComponent<SpriteText>();
        consume3Text = this._mRootTransform.FindChild("GUITechAccelerateBtn").FindChild("Item3").FindChild("ConsumeText").GetComponent<SpriteText>();

        _Titlelbl = _mRootTransform.FindChild("GUITechAccelerateBtn").FindChild("TitleLabel").GetComponent<SpriteText>();
        _Desclbl = _mRootTransform.FindChild("GUITechAccelerateBtn").FindChild("DescLabel").GetComponent<SpriteText>();
        _searchBar = _mRootTransform.FindChild("GUITechAccelerateBtn").FindChild("searchBar").GetComponent<UIProgressBar>();

        GUILevel = 8;

    }

    private void OnClose(IUIObject obj)
    {
        Close();
    }
    /// <summary>
    /// Handlers 1 to 3 differ only in the array index. For example, button 2 in YuanBao mode sends
    /// count 50 with mode 2, and in the other mode sends 2500 with mode 1.
    /// </summary>
    private void OnAccelerateBtn1Click(IUIObject obj)
    {
        // Ignores clicks while a request is waiting for its reply, so only one request is in
        // flight at a time.
        if (!_stateEnable)
        {
            return;
        }
        EnableSendBtns(false);

        _accelerateCount = _accelerateType == AccelerateType.YuanBao ? ConsumeDiamons[0] : ConsumeTechVals[0];

        // The type id and degree are the values captured by SetAccelerateType, not re-read from
        // _curTechInfo.
        NetSender.Instance.RequestTechnologyAccelerate(technologyTypeId, technologyDegree,
            _accelerateType == AccelerateType.YuanBao ? 2 : 1, _accelerateCount);
    }
    private void OnAccelerateBtn2Click(IUIObject obj)
    {
        if (!_stateEnable)
        {
            return;
        }
        EnableSendBtns(false);

        _accelerateCount = _accelerateType == AccelerateType.YuanBao ? ConsumeDiamons[1] : ConsumeTechVals[1];

        NetSender.Instance.RequestTechnologyAccelerate(technologyTypeId, technologyDegree,
            _accelerateType == AccelerateType.YuanBao ? 2 : 1, _accelerateCount);
    }
    private void OnAccelerateBtn3Click(IUIObject obj)
    {
        if (!_stateEnable)
        {
            return;
        }
        EnableSendBtns(false);

        _accelerateCount = _accelerateType == AccelerateType.YuanBao ? ConsumeDiamons[2] : ConsumeTechVals[2];

        NetSender.Instance.RequestTechnologyAccelerate(technologyTypeId, technologyDegree,
            _accelerateType == AccelerateType.YuanBao ? 2 : 1, _accelerateCount);
    }

    /// <summary>
    /// 会浪费科技值
    /// </summary>
    /// <param name="techInfo">Tech info.</param>
    /// <param name="accType">Acc type.</param>
    /// <param name="btnNum">Button Index.</param>
    bool CheckWillWaste(GameData.TechInfo techInfo, AccelerateType accType, int btnNum)
    {
        return false;
    }

    //加速失败回调
    public void serverAccelerateResponseFailed(int errorCode)
    {
        EnableSendBtns(true);

        GUITechnology guiTechnology = Globals.Instance.MGUIManager.GetGUIWindow<GUITechnology>();

        if (guiTechnology != null)
        {
            // For these two codes only, the technology window's pressed button is cleared and its
            // start button is triggered. The window is then hidden below, even when GUITechnology
            // is not found.
            if (errorCode == 30016 || errorCode == 53014)
            {
                guiTechnology.pressedStartBtn = null;
                guiTechnology.OnSearchButton(guiTechnology.AccelerateBtn.transform.parent.FindChild("StartBtn").GetComponent<UIButton>());
            }
        }

        if (errorCode == 30016 || errorCode == 53014)
        {
            SetVisible(false);
        }
    }

    //加速成功回调
    public void serverAccelerateResponse(GameData.Accelerate_Res res)
    {
        EnableSendBtns(true);

        GUITechnology guiTechnology = Globals.Instance.MGUIManager.GetGUIWindow<GUITechnology>();
        if (guiTechnology != null)
        {
            guiTechnology.OnAccelerateResponse(res);

            UpDateUI();

            TechnologyConfig.TechnologyObject nextObj = new TechnologyConfig.TechnologyObject();
            // Looks up the next degree, or the same degree when already at maximum. If the config
            // has no entry, it logs and returns with the window still open.
            int nextDegree = _curTechInfo.TechnologyDegree;
            if (!_curTechInfo.IsMaxDegree)
            {
                nextDegree += 1;
            }
            TechnologyConfig techConfig = Globals.Instance.MDataTableManager.GetConfig<TechnologyConfig>();
            bool isHaveNextObj = techConfig.GetObject(_curTechInfo.TechnologyTypeId, nextDegree, out nextObj);
            if (!isHaveNextObj)
            {
                Debug.LogWarning("Unable Find Technology type:" + _curTechInfo.TechnologyTypeId + "degree:" + _curTechInfo.TechnologyDegree);
                return;
            }
            // When the next degree needs a higher player level than the player has, the start
            // button is triggered in the technology window and this window is hidden.
            if (nextObj.LearnGeneralLevel > Globals.Instance.MGameDataManager.MActorData.BasicData.Level)
            {
                guiTechnology.OnSearchButton(guiTechnology.AccelerateBtn.transform.parent.FindChild("StartBtn").GetComponent<UIButton>());
                SetVisible(false);
            }
        }
    }

    /// <summary>
    /// Fills title, description, progress and holdings from _curTechInfo and the config entry for
    /// the next degree. At maximum degree the current degree's entry is used. If no entry is found,
    /// the labels keep their old text.
    /// </summary>
    private void UpDateUI()
    {
        TechnologyConfig.TechnologyObject nextObj = new TechnologyConfig.TechnologyObject();
        int nextDegree = _curTechInfo.TechnologyDegree;
        if (!_curTechInfo.IsMaxDegree)
        {
            nextDegree += 1;
        }
        TechnologyConfig techConfig = Globals.Instance.MDataTableManager.GetConfig<TechnologyConfig>();
        bool isHaveNextObj = techConfig.GetObject(_curTechInfo.TechnologyTypeId, nextDegree, out nextObj);
        if (!isHaveNextObj)
        {
            Debug.LogWarning("Unable Find Technology type:" + _curTechInfo.TechnologyTypeId + "degree:" + _curTechInfo.TechnologyDegree);
            return;
        }

        // The type name comes from the next entry, while the degree number formatted into the
        // title is the current one.
        _Titlelbl.Text = Globals.Instance.MDataTableManager.GetWordText(nextObj.TechnologyTypeName) +
            string.Format(Globals.Instance.MDataTableManager.GetWordText(21700004), _curTechInfo.TechnologyDegree);  //标题
        _Desclbl.Text = Globals.Instance.MDataTableManager.GetWordText(nextObj.TechnologyDesc);
        // Ratio of points gained to points needed. For example, 300 of 1200 gives 0.25 and the
        // text "300/1200".
        _searchBar.Value = ((float)_curTechInfo.StudyPoints / (float)nextObj.ConsumeStudyPoints);    //设置进度条
        progressBarText.Text = _curTechInfo.StudyPoints.ToString() + "/" +
            nextObj.ConsumeStudyPoints.ToString(); //设置进度数字

        // Currency and technology value are truncated to int for display.
        var techVal = (int)Globals.Instance.MGameDataManager.MActorData.WealthData.TechnologyValue;
        holdTechValText.Text = Globals.Instance.MDataTableManager.GetWordText(30000070) + techVal.ToString();

        var ingotVal = (int)Globals.Instance.MGameDataManager.MActorData.WealthData.GoldIngot;
        holdDiamonText.Text = Globals.Instance.MDataTableManager.GetWordText(20000010) + ":" + ingotVal.ToString();

    }

    /// <summary>
    /// 设置加速类型
    /// </summary>
    /// <param name="type">Type.</param>
    public void SetAccelerateType(AccelerateType _type, GameData.TechInfo info)
    {
        _accelerateType = _type;
        _curTechInfo = info;
        technologyTypeId = _curTechInfo.TechnologyTypeId;
        technologyDegree = _curTechInfo.TechnologyDegree;
        UpDateUI();
        if (_accelerateType == AccelerateType.YuanBao)
        {
            string btnDesc = Globals.Instance.MDataTableManager.GetWordText(30000069);
            // The format is rebuilt against consume1Text once and then reused for all three option
            // labels.
            btnDesc = GUIFontColor.ReBuildFormat(consume1Text, btnDesc);

            consume1Text.Text = string.Format(btnDesc, GUIFontColor.NewColor4H + this.ConsumeDiamons[0] + Globals.Instance.MDataTableManager.GetWordText(20000010), GUIFontColor.NewColor9H + this.Diamon2TechVals[0] + Globals.Instance.MDataTableManager.GetWordText(30000067));

            consume2Text.Text = string.Format(btnDesc, GUIFontColor.NewColor4H + this.ConsumeDiamons[1] + Globals.Instance.MDataTableManager.GetWordText(20000010), GUIFontColor.NewColor9H + this.Diamon2TechVals[1] + Globals.Instance.MDataTableManager.GetWordText(30000067));

            consume3Text.Text = string.Format(btnDesc, GUIFontColor.NewColor4H + this.ConsumeDiamons[2] + Globals.Instance.MDataTableManager.GetWordText(20000010), GUIFontColor.NewColor9H + this.Diamon2TechVals[2] + Globals.Instance.MDataTableManager.GetWordText(30000067));
        }
        else
        {
            string btnDesc = Globals.Instance.MDataTableManager.GetWordText(30000068);
            btnDesc = GUIFontColor.ReBuildFormat(consume1Text, btnDesc);

            consume1Text.Text = string.Format(btnDesc, GUIFontColor.NewColor9H + this.ConsumeTechVals[0] + Globals.Instance.MDataTableManager.GetWordText(10810262), GUIFontColor.NewColor9H + this.Diamon2TechVals[0] + Globals.Instance.MDataTableManager.GetWordText(30000067));

            consume2Text.Text = string.Format(btnDesc, GUIFontColor.NewColor9H + this.ConsumeTechVals[1] + Globals.Instance.MDataTableManager.GetWordText(10810262), GUIFontColor.NewColor9H + this.Diamon2TechVals[1] + Globals.Instance.MDataTableManager.GetWordText(30000067));

            consume3Text.Text = string.Format(btnDesc, GUIFontColor.NewColor9H + this.ConsumeTechVals[2] + Globals.Instance.MDataTableManager.GetWordText(10810262), GUIFontColor.NewColor9H + this.Diamon2TechVals[2] + Globals.Instance.MDataTableManager.GetWordText(30000067));
        }
    }

    private UIButton[] _itemBtns = new UIButton[3];
    private SpriteText[] _consumePointTexts = new SpriteText[3];
    private SpriteText[] _rewardPointTexts = new SpriteText[3];
    /// <summary>
    /// Starts true so the first click is accepted.
    /// </summary>
    private bool _stateEnable = true;
    /// <summary>
    /// 请求发送中==false 接收到回复==true
    /// </summary>
    /// <param name="enable"></param>
    private void EnableSendBtns(bool enable)
    {
        _stateEnable = enable;
    }

}
