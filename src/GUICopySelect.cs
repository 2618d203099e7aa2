/*
 * Builds the scrolling list of copies for the current sea area and routes each copy's buttons to
 * server requests. InitializeGUI runs once. It takes the copy table from the current sea area data
 * and calls InitCopyList, which turns each entry into a SingleCopyData and hands it to
 * InitSingleCopy to spawn a list item. Each item's enter and wipe buttons carry their
 * SingleCopyData in Data, so the shared ButtonUpDelegate reads it back to know which copy was
 * clicked. listSingleCopyData is kept in the same order as the scroll list, so ScrollToSpecicCopy
 * can map a copy ID to an item position. On elite ports the wipe button is hidden, and the refresh
 * button and left/right port arrows appear.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Copy selection UI.
/// </summary>
public class GUICopySelect : GUIWindowForm {
    /// <summary>
    /// Flattened view of one copy's basic data, built in InitCopyList and attached to that copy's
    /// buttons.
    /// </summary>
    public class SingleCopyData {
        /// <summary>
        /// Values match the integer CopyType cast in InitCopyList; any other integer falls to the
        /// default case in InitSingleCopy and leaves the type sprite as it is.
        /// </summary>
        public enum ECopyType {
            CommonSprite = 0,
            EliteSprite = 1,
            BossSprite = 2,
        }

        public int copyID;
        public string copyName;
        public ECopyType type;
        public int copyScore;
        public int copyOilRequire;

        /// <summary>
        /// 1-based position in the list, following MCopyDataList enumeration order;
        /// ScrollToSpecicCopy subtracts one to get the scroll list index.
        /// </summary>
        public int copyIndex;

        public bool CopyIsAllowEnter;
        public bool CopyIsAllowRaids;

        public string CopyPic;
    }

    public GameObject SingleCopyPrefab;

    public UIScrollList ScrollList;

    public PackedSprite packedLightAnimPreb;

    private Transform _mCopySelectUI;

    public UIButton btnJingyingSweep;
    public UIButton btnJingyingRefresh;

    public UIButton IndicateL;
    public UIButton IndicateR;

    /// <summary>
    /// Set true just before asking the server to switch elite port or to refresh elite copies.
    /// </summary>
    public bool isElitRefresh = false;

    public UIButton btnLeft;
    public UIButton btnRight;

    public SpriteText textPortName;


    private Dictionary<int, CopyData> MCopyDataList;
    /// <summary>
    /// Parallel to ScrollList's items: InitSingleCopy adds to both in the same order, and
    /// InitCopyList clears both together.
    /// </summary>
    private List<SingleCopyData> listSingleCopyData = new List<SingleCopyData>();
    /// <summary>
    /// Created once from packedLightAnimPreb and then moved to whichever item ScrollToSpecicCopy
    /// targets.
    /// </summary>
    private PackedSprite packedLightAnim;

    void Awake()
    {
        base.Awake();

        // Skipped outside play mode, so the scroll list is only bound to the GUI camera while the
        // game runs.
        if (Application.isPlaying) 
        {
            if (null != Singleton<Globals>.Instance.MGUIManager)
            {
                ScrollList.itemSpacing = 3f;
                ScrollList.viewableArea = new Vector2(940, 500);
                ScrollList.renderCamera = Singleton<Globals>.Instance.MGUIManager.MGUICamera;
                ScrollList.SetScrollChangeDelegate(ScrollListScrollDelegate);

                // Both buttons start hidden by zero scale; InitCopyList shows the refresh button
                // again on elite ports, while the sweep button stays hidden here.
                btnJingyingSweep.transform.localScale = Vector3.zero;
                btnJingyingRefresh.transform.localScale = Vector3.zero;
            }
        }
    }

    public override void InitializeGUI()
    {

        // Guard makes the setup run once per window instance, so repeated calls neither rebuild
        // the list nor re-parent the window.
        if (_mIsLoaded) 
        {
            return;
        }
        _mIsLoaded = true;

        _mCopySelectUI = gameObject.transform;
        _mCopySelectUI.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
        _mCopySelectUI.localPosition = new Vector3(0, 0, 800);

        GUILevel = GUIPriority.Level10;


        SeaAreaData seaAreaData = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData;
        MCopyDataList = seaAreaData.MCopyDataList;

        InitCopyList();

        // The flag is consumed: when set, it is cleared and the list is not scrolled; otherwise
        // the list scrolls to the copy of the current task.
        if (Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>().isAccessFormZhanyi)
        {
            Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>().isAccessFormZhanyi = false;
        }
        else
        {
            ScrollToSpecicCopy(Singleton<Globals>.Instance.MTaskManager.GetCurTaskCopyId());
        }

        _mCloseBtn.SetValueChangedDelegate(delegate (IUIObject obj)
        {
            //返回精英副本
            int portID = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.PortID;
            // Port IDs at or above the elite entry base ask the server for map info instead of
            // closing; any other port simply closes.
            if (portID >= GUIWorldMap.EliteCopyEntryBaseId)
            {
                int player = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                NetSender.Instance.RequestMapInfo(player);
            }
            else
            {
                OnClose(obj);
            }

            // Runs after either branch and restores the task tracker to Level24, which
            // InitCopyList may have lowered to Level09.
            GUITaskTrack taskTrack = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITaskTrack>();
            if (null != taskTrack) 
            {
                taskTrack.GUILevel = GUIPriority.Level24;
            }
        });
    }

    public void ScrollListScrollDelegate(float pos)
    {
        ScrollListIndicateControl();
    }

    /// <summary>
    /// 滚动指示按钮控制
    /// </summary>
    public void ScrollListIndicateControl()
    {
        // Needs at least one item, because GetItem(0) is read; with an empty list the arrows keep
        // their current state.
        if (ScrollList != null && ScrollList.Count > 0)
        {
            // Each arrow shows when the end item on its side has an inactive GameObject; for
            // example, an inactive first item turns the left arrow on.
            IndicateL.gameObject.active =  !ScrollList.GetItem(0).gameObject.active;
            IndicateR.gameObject.active = !ScrollList.GetItem(ScrollList.Count-1).gameObject.active;
        }
    }

    /// <summary>
    /// 刷新列表
    /// </summary>
    public void InitCopyList()
    {
        // Both lists are emptied first, so a rebuild after a port switch or refresh doesn't keep
        // old items.
        listSingleCopyData.Clear();
        ScrollList.ClearList(true);

        // Starts at 1 and increments per entry, giving copyIndex values 1, 2, 3 and so on in
        // dictionary enumeration order.
        int copyNum = 1;
        foreach (CopyData copyData in MCopyDataList.Values)
        {
            SingleCopyData singleCopyData = new SingleCopyData();
            singleCopyData.copyID = copyData.MCopyBasicData.CopyID;

            singleCopyData.copyName = copyData.MCopyBasicData.CopyName;
            singleCopyData.type = (SingleCopyData.ECopyType)copyData.MCopyBasicData.CopyType;
            
            singleCopyData.CopyIsAllowEnter = copyData.MCopyBasicData.CopyIsAllowEnter;
            singleCopyData.CopyIsAllowRaids = copyData.MCopyBasicData.CopyIsAllowRaids;
            
            singleCopyData.copyScore = copyData.MCopyBasicData.CopyScore;

            singleCopyData.CopyPic = copyData.MCopyBasicData.CopyPic;

            singleCopyData.copyOilRequire = copyData.MCopyBasicData.CopyOilRequire;      
            singleCopyData.copyIndex = copyNum++;
    
            InitSingleCopy(singleCopyData);
        }

        // On an elite port this refreshes the worth display, shows the refresh button and shows
        // each arrow only inside a fixed SeaAreaID range.
        if (Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MPortData.BasicData.isElitPort) //精英海域进来刷新按钮
        {
            Singleton<Globals>.Instance.MGameDataManager.MActorData.NotifyWorthUpdate();

            btnJingyingRefresh.transform.localScale = Vector3.one;
            btnJingyingRefresh.SetValueChangedDelegate(ButtonUpDelegate);

            int port = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID;
            // At 1610000001 or below the left arrow hides, and at 1610000006 or above the right
            // arrow hides; 1610000003 shows both.
            if (port <= 1610000001)
            {
                btnLeft.transform.localScale = Vector3.zero;
            }
            else
            {
                btnLeft.transform.localScale = Vector3.one;
            }
            if (port >= 1610000006)
            {
                btnRight.transform.localScale = Vector3.zero;
            }
            else
            {
                btnRight.transform.localScale = Vector3.one;
            }

        }
        else
        {
            btnLeft.transform.localScale = Vector3.zero;
            btnRight.transform.localScale = Vector3.zero;
        }


        textPortName.Text = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.BasicData.PortName;

        // The arrows step SeaAreaID down or up by one and request entering that port for the
        // current player.
        btnLeft.SetValueChangedDelegate(delegate(IUIObject obj)
        {
            int portId = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID;
            portId--;
            int player = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
            isElitRefresh = true;
            NetSender.Instance.RequestEnterPort(player, portId);
        });
        btnRight.SetValueChangedDelegate(delegate (IUIObject obj)
        {
            int portId = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID;
            portId++;
            int player = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
            isElitRefresh = true;
            NetSender.Instance.RequestEnterPort(player, portId);
        });

        // Elite ports move the tracker to z 200, hide its background and set Level09; other ports
        // use z 500 and Level24.
        GUITaskTrack taskTrack = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITaskTrack>();
        if (null != taskTrack)
        {
            if (Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MPortData.BasicData.isElitPort)
            {
                taskTrack.transform.localPosition = new Vector3(0, 0, 200);
                taskTrack.HideTaskBG();
                taskTrack.GUILevel = GUIPriority.Level09;
            }
            else
            {
                taskTrack.transform.localPosition = new Vector3(0, 0, 500);
                taskTrack.GUILevel = GUIPriority.Level24;
            }
        }
    }

    /// <summary>
    /// 计算星级
    /// </summary>
    /// <param name="score">副本分数</param>
    /// <returns>星级</returns>
    private int ComputeStarCount(int score)
    {
        // Bands: exactly 100 gives 5, 80 to 99 gives 4, 60 to 79 gives 3 and 1 to 59 gives 2; 0,
        // negatives and anything above 100 give 0. For example, 85 returns 4.
        if (score == 100)
        {
            return 5;
        }
        if (score < 100 && score >= 80)
        {
            return 4;
        }
        if (score < 80 && score >= 60)
        {
            return 3;
        }
        if (score < 60 && score > 0)
        {
            return 2;
        }
        return 0;
    }

    /// <summary>
    /// 创建一个副本滚动条对象
    /// </summary>
    /// <param name="copyData">副本信息</param>
    private void InitSingleCopy(SingleCopyData copyData)
    {
        // Children are looked up by fixed names, so the prefab must keep Head/SpriteText,
        // CopyType, TextOil, StarBG/StarIcon1 to 5, StarBG/SpriteText, CopySprite,
        // Bottom/ButtonEnter, Bottom/ButtonWipe and Bottom/Point.
        GameObject copy = Instantiate(SingleCopyPrefab) as GameObject;
        SpriteText copyNameTextObj = copyNameTextObj = copy.transform.FindChild("Head").FindChild("SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;

        PackedSprite copyTypeObj = copy.transform.FindChild("CopyType").GetComponent(typeof(PackedSprite)) as PackedSprite;

        SpriteText copyOilTextObj = copy.transform.FindChild("TextOil").GetComponent(typeof(SpriteText)) as SpriteText;
        copyOilTextObj.text = copyData.copyOilRequire + string.Empty;

        // Common copies hide the type sprite; elite and boss copies enable it and play the
        // matching animation.
        switch (copyData.type)
        {
            case SingleCopyData.ECopyType.CommonSprite:
                copyTypeObj.enabled = false;
                break;
            case SingleCopyData.ECopyType.EliteSprite:
                copyTypeObj.enabled = true;
                copyTypeObj.PlayAnim("Elite");
                break;
            case SingleCopyData.ECopyType.BossSprite:
                copyTypeObj.enabled = true;
                copyTypeObj.PlayAnim("Boss");
                break;
            default:
                break;
        }

      PackedSprite[] star = new PackedSprite[5];
        int starCount = ComputeStarCount(copyData.copyScore);

        // Lights the first starCount icons and grays the rest; a score of 70 gives 3 lit and 2
        // gray stars.
        for (int i = 0; i < 5; i++)
        {
            star[i] = copy.transform.FindChild("StarBG").FindChild("StarIcon" + (i + 1)).GetComponent(typeof(PackedSprite)) as PackedSprite;

            if (i < starCount)
            {
                star[i].PlayAnim("Star");
            }
            else
            {
                star[i].PlayAnim("GrayStar");
            }
        }

        SpriteText copyIndexObj = copy.transform.FindChild("StarBG").FindChild("SpriteText").GetComponent(typeof(SpriteText)) as SpriteText; ;

        // Colour tag strings are prepended to the name and index text.
        copyNameTextObj.Text = GUIFontColor.NewColor11H + copyData.copyName;
        copyIndexObj.Text = GUIFontColor.NewColor6H + copyData.copyIndex + string.Empty;

        PackedSprite copySprite = copy.transform.FindChild("CopySprite").GetComponent(typeof(PackedSprite)) as PackedSprite;

        // Enterable copies show their picture; blocked copies with a score above zero show it
        // grayed, and blocked unscored copies show the Locked animation.
        if (copyData.CopyIsAllowEnter)
        {
            copySprite.PlayAnim(copyData.CopyPic);
        }
        else
        {
            if (copyData.copyScore > 0)
            {
                copySprite.PlayAnim(copyData.CopyPic);
                copySprite.SetColor(Color.gray);
            }
            else
            {
                copySprite.PlayAnim("Locked");
            }
        }

        UIButton enterButton = copy.transform.FindChild("Bottom").FindChild("ButtonEnter").GetComponent(typeof(UIButton)) as UIButton;
        // On elite ports, where the wipe button is hidden, the enter button moves to the position
        // of the Point marker.
        if (Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MPortData.BasicData.isElitPort)
        {
            enterButton.transform.localPosition = copy.transform.FindChild("Bottom/Point").transform.localPosition;
        }
        enterButton.SetValueChangedDelegate(ButtonUpDelegate);
        // ButtonUpDelegate reads this back to know which copy the click belongs to.
        enterButton.Data = copyData;
        enterButton.spriteText.SetColor(GUIFontColor.ConvertColor(GUIFontColor.NewColor1H));
        if (copyData.CopyIsAllowEnter)
        {
            enterButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        }
        else
        {
            enterButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }

        UIButton wipeButton = copy.transform.FindChild("Bottom").FindChild("ButtonWipe").GetComponent(typeof(UIButton)) as UIButton;
        // Outside elite ports, wipe is wired and enabled according to CopyIsAllowRaids; elite
        // ports hide it by zero scale.
        if (!Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MPortData.BasicData.isElitPort)
        {
            wipeButton.SetValueChangedDelegate(ButtonUpDelegate);
            wipeButton.Data = copyData;
            wipeButton.spriteText.SetColor(GUIFontColor.ConvertColor(GUIFontColor.NewColor1H));
            if (copyData.CopyIsAllowRaids)
            {
                wipeButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            }
            else
            {
                wipeButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            }

        }
        else
        {
            wipeButton.transform.localScale = Vector3.zero;
        }
        
        // Wraps the item in a UIListItemContainer so the scroll list can hold it, names the
        // container by copyIndex (for example Container3) and offsets the copy inside it.
        GameObject container = new GameObject("Container");
        container.name = "Container" + copyData.copyIndex;
        UIListItemContainer item = container.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;
        copy.transform.parent = container.transform;

        copy.transform.localPosition = new Vector3(117, 0, -0.01f);
        ScrollList.AddItem(item);

        // Added in the same order as the scroll list item, which ScrollToSpecicCopy relies on.
        listSingleCopyData.Add(copyData);
    }

    public void ScrollToSpecicCopy(int copyID)
    {
        // Only the first entry with the given ID is used; with no match the list is not scrolled.
        foreach (SingleCopyData singleCopyData in listSingleCopyData) 
        {
            if (singleCopyData.copyID == copyID)
            {
                // copyIndex is 1-based, so copy index 4 maps to scroll item 3.
                int itemIdx = singleCopyData.copyIndex - 1;
                IUIListObject item = ScrollList.GetItem(itemIdx);

                if (item != null)
                {
                    ScrollList.ScrollToItem(itemIdx, 1);

                    //当前任务副本增加特效
                    if (packedLightAnimPreb == null)
                    {
                        // Without a prefab the list still scrolls, but no highlight is added.
                        return;
                    }
                    // The highlight is reused: it is created once, then reparented to the newly
                    // targeted item and repositioned, so one item carries it at a time.
                    if (packedLightAnim == null)
                    {
                        packedLightAnim = Instantiate(packedLightAnimPreb) as PackedSprite;
                    }
                    packedLightAnim.transform.parent = ScrollList.GetItem(itemIdx).transform;
                    packedLightAnim.transform.localPosition = new Vector3(116.9f, 93, -2f);
                    packedLightAnim.playAnimOnStart = true;
                    packedLightAnim.transform.localScale = Vector3.one;
                }
                break;
            }
        }        
    }

    private void ButtonUpDelegate(IUIObject obj)
    {
        // Dispatches on the button's GameObject name; the enter and wipe buttons carry the
        // SingleCopyData set in InitSingleCopy.
        UIButton objButton = obj as UIButton;
        SingleCopyData copyData = objButton.Data as SingleCopyData;
        if (objButton.name == "ButtonEnter")
        {
            Debug.Log("ButtonEnter : " + copyData.copyID);
            // Enters only when oil covers the cost. For example, 20 oil for a cost of 20 passes,
            // while 10 oil for a cost of 12 shows error tip 31002.
            if (Singleton<Globals>.Instance.MGameDataManager.MActorData.WealthData.Oil - copyData.copyOilRequire >= 0)//油量判断
            {
                // The window closes before the request is sent, and the loading screen is then set
                // to the scene-change state at progress 0.
                Close();
                int player = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                NetSender.Instance.RequestEnterCopy(player, copyData.copyID);

                GUILoading guiLoading = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUILoading>();
                if (null != guiLoading)
                {
                    guiLoading.LoadingType = GUILoading.ELoadingType.ENTER_COPY;
                    guiLoading.SetVisible(true);
                    guiLoading.Progress = 0;
                    guiLoading.MLoadingState = LoadingState.REQUEST_CHANGE_SCENE;

                }
            }
            else
            {
                Singleton<Globals>.Instance.MGUIManager.ShowErrorTips(31002);
                Debug.Log("oil is not available");
            }

        }
        else if (objButton.name == "ButtonWipe")
        {
            Debug.Log("ButtonWipe : " + copyData.copyID);

            // The sweep manager gets the copy ID before the sweep window is created; this window
            // closes in the creation callback.
            Singleton<Globals>.Instance.MCopySweepManager.CopyID = copyData.copyID;

            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUICopySweep>((window) =>
            {
                Close();
            });

        }
        else if (objButton.name == "Button1Refresh" || objButton == btnJingyingRefresh)
        {
            // Matches by name or by reference to the elite refresh button wired in InitCopyList;
            // the refresh request is sent only from the dialog's OK callback.
            Debug.Log("Button1Refresh");

            Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((gui) =>
                {
                    gui.SetTextAnchor(ETextAnchor.MiddleCenter);
                    gui.SetDialogType(EDialogType.ELITE_COPY_REFRESH);
                }, EDialogStyle.DialogOkCancel, () =>
            {
                isElitRefresh = true;

                NetSender.Instance.RequestRefreshElitCopy(Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.PortID);
            });


        }

        // Played for every click, whichever branch ran, including the low-oil case.
        Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
    }
}
