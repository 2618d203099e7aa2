/*
 * Shows a world map of ports and copy entries, lets the player pan it by dragging, and sails a
 * ship along the cheapest route to a chosen destination before entering it. InitializeGUI builds a
 * route graph from the sea area and map route config tables and computes minimum-cost routes from
 * the current port. UpdateGUI then creates or refreshes one PortInfoSlot per sea area and places
 * the ship. Clicking an icon calls MoveToPortByID, which samples Bezier curves for each leg into
 * linePositionList and draws them. The go button starts the ship, Update steps it along that list,
 * and EnterScene asks the server to enter the port; the static AutoTransPort state lets UpdateGUI
 * start such a voyage without any clicks.
 */
using System;
using System.Collections.Generic;
using Curves;
using UnityEngine;


public class GUIWorldMap : GUIWindow
{
    public static bool GUINewCardRetreiveBtnRequest = false;

    /// <summary>
    /// Values double as indexes into CampIconStates, so Active (2) selects the "Action" string and
    /// Disabled (3) selects "Disabled".
    /// </summary>
    public enum IconState
    {
        Normal = 0,
        Over,
        Active,
        Disabled
    }

    /// <summary>
    /// Indexed by CampID - 1, so CampID 1 gives "TheAllies" and CampID 3 gives "TheNeutral";
    /// PortInfoSlot joins these names with icon states to form animation names such as
    /// "TheAxisDisabled".
    /// </summary>
    public static readonly string[] CampNames =
    {
        "TheAllies", "TheAxis", "TheNeutral"
    };

    public static readonly string[] CampIconStates =
    {
        "Normal", "Over", "Action", "Disabled"
    };

    /// <summary>
    /// Sea area and port IDs at or above this value are copy entries rather than ports. They get
    /// the copy entry template and a reduced info panel, and the go and exit buttons request a copy
    /// list or re-enter the entry instead of closing the window.
    /// </summary>
    public static readonly int EliteCopyEntryBaseId = 1610000001;

    //ship anim name defines
    public static readonly string[] ShipAnimNames =
    {
        "Ship_Behind", "Ship_Left", "Ship_Left_Behind", "Ship_Left_Front"
    };

    /// <summary>
    /// Templates cloned once per sea area by CreatePortInfo and CreateCopyEntryInfo; PortInfoSlot
    /// finds named children such as EventBtn inside each clone.
    /// </summary>
    public GameObject PortInfoTP;
    public GameObject CopyEntryTP;
    public Transform theMapBG;
    /// <summary>
    /// Placed at z -3 while port icons sit at z -1 and route line vertices at z -30; Update moves
    /// it point by point along linePositionList.
    /// </summary>
    public PackedSprite theShip;
    public PackedSprite theSign;
    /// <summary>
    /// Drawn in MoveToPortByID as separate two-vertex segments between consecutive curve samples.
    /// </summary>
    public LineRenderer lineRender;

    /// <summary>
    /// Info panel filled by UpdatePortInfo: copy entries show only copyEntryNameText, while ports
    /// hide it and show all the other texts and the nation icon.
    /// </summary>
    public Transform thePortInfoBG;
    public UIButton goBtn;
    public UIButton exitBtn;
    public PackedSprite portNationIcon;
    public SpriteText portNameText;
    public SpriteText portCampText;
    public SpriteText portCountryText;
    public SpriteText portViePropertyText;
    public SpriteText portFlourishLevelText;
    public SpriteText portFlourishContributorText;
    public SpriteText portWarContributorText;
    public SpriteText copyEntryNameText;
    public SpriteText portCampST;
    public SpriteText portFlourishContributorST;
    public SpriteText portFlourishLevelST;
    public SpriteText portWarContributorST;
    //control paragraph
    private static readonly float HeightUpLimit = 160.0f;
    /// <summary>
    /// Together these bound the map background's local position in AnimationMapTo to ±268
    /// horizontally and ±160 vertically, for both finger panning and ship following.
    /// </summary>
    private static readonly float HeightDownLimit = -160.0f;
    private static readonly float WidthLeftLimit = -268.0f;
    private static readonly float WidthRightLimit = 268.0f;
    /// <summary>
    /// Holds one slot per sea area's PortData, filled on the first UpdateGUI. UpdatePortInfoList
    /// indexes it with each PortData in MSeaAreaDataList, so its keys must match the data list's
    /// entries.
    /// </summary>
    private Dictionary<PortData, PortInfoSlot> portInfoSlots = new Dictionary<PortData, PortInfoSlot>();
    private int fingerIndex;
    private int currFingerIndex = -1;
    private Vector2 startTouchPos = Vector2.zero;
    /// <summary>
    /// Graph of one Location per sea area plus three extra locations, with a cost-1 connection each
    /// way for every configured route.
    /// </summary>
    private RouteEngine routeEngine = new RouteEngine();
    private float moveSpeed = 1f;
    /// <summary>
    /// Static, so a request made by AutoTransPort before the window exists is still seen later by
    /// UpdateGUI; EnterScene clears isAutoTransfer after invoking the callback.
    /// </summary>
    private static MapLoadedDelegate mapLoadedDel = null;
    private static bool isAutoTransfer = false;
    private static int autoTransPortID = 0;
    /// <summary>
    /// Target handed to EnterScene once the ship reaches the end of linePositionList; both
    /// MoveToPortByID and the go button write it.
    /// </summary>
    private int destPortID = -1;
    private int actorID;
    private double lastMoveTime;
    /// <summary>
    /// Flattened curve samples for every leg of the current route, in travel order; Update uses the
    /// elapsed time to pick an index into it.
    /// </summary>
    private List<Vector2> linePositionList = new List<Vector2>();
    private Curves.BezierCurve bezierCurve = new Curves.BezierCurve();
    private bool isFirst = true;
    /// <summary>
    /// Multiplied by the total sample count n in MoveToPortByID, so a 50-sample route gives
    /// totalShipMoveSecond = 3.0.
    /// </summary>
    static private float SingleLineMoveSecond = 0.06f;
    private bool isShipMoving = false;
    private bool isCanMoveCamera = false;
    private SeaAreaConfig seaAreaConfig = null;
    private MapRouteConfig mapRouteConfig = null;
    private Route currRoute = null;
    private int currPortID = 0;
    /// <summary>
    /// Minimum-cost routes from the current port, keyed by destination Location and computed once
    /// in InitializeGUI. It stays null if the current port is not in the graph, and then
    /// MoveToPortByID builds no route.
    /// </summary>
    private Dictionary<Location, Route> routeList = null;
    private float totalShipMoveSecond = 0.0f;
    private float linetimeused;

    /// <summary>
    /// FingerGestures raises static events, so handlers are added here and removed in OnDisable. A
    /// hidden map then ignores drags, and re-enabling does not stack duplicate handlers.
    /// </summary>
    private void OnEnable()
    {
        FingerGestures.OnFingerMoveBegin += FingerGestures_OnFingerMoveBegin;
        FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
        FingerGestures.OnFingerMoveEnd += FingerGestures_OnFingerMoveEnd;
    }

    private void OnDisable()
    {
        FingerGestures.OnFingerMoveBegin -= FingerGestures_OnFingerMoveBegin;
        FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
        FingerGestures.OnFingerMoveEnd -= FingerGestures_OnFingerMoveEnd;
    }

    /// <summary>
    /// Without a GUI manager, base initialisation and button wiring are skipped entirely.
    /// </summary>
    protected override void Awake()
    {
        if (null == Singleton<Globals>.Instance.MGUIManager)
        {
            return;
        }

        base.Awake();

        // Reads the PortData that UpdatePortInfo stored on goBtn. Sailing relies on
        // OnClickPortIcon having already run MoveToPortByID for that port, because only that fills
        // linePositionList.
        goBtn.SetValueChangedDelegate(delegate(IUIObject obj)
        {
            
            PortData data = (obj as IEZDragDrop).Data as PortData;
            if (null != data)
            {
                //no map or you click the current place
                if(isShipMoving || data.BasicData.LogicID == -1)
                    return;

                if (data.PortID == Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.PortID)   //click the current port, enter the port
                {
                    // For the current location, a copy entry triggers a copy list request and the
                    // window stays open, while an ordinary port simply closes the map.
                    if( data.PortID >= EliteCopyEntryBaseId )
                    {
                        int actorId = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                        NetSender.Instance.RequestCopyList(actorId, data.PortID);
                    }
                    else
                    {
                        base.Close();
                    }
                    return;
                }

                //port is concered and exists
                if (data.BasicData.IsCanEnter)
                {
                    Vector2 portPos = GetPositionByPortID(data.BasicData.LogicID);
                    //assign local Var
                    isCanMoveCamera = false;
                    // Enables camera following only when the straight line from the first to the
                    // last sample exceeds 550. For example, (0,0) to (330,440) is exactly 550, so
                    // the map stays still.
                    if (linePositionList != null && linePositionList.Count > 1)
                    {
                        int lastIndex = linePositionList.Count - 1;
                        float value = (linePositionList[lastIndex].x - linePositionList[0].x) *
                                      (linePositionList[lastIndex].x - linePositionList[0].x)
                                      + (linePositionList[lastIndex].y - linePositionList[0].y) *
                                      (linePositionList[lastIndex].y - linePositionList[0].y);
                        float len = (float) Math.Sqrt(value);

                        if (len > 550.0f)
                            isCanMoveCamera = true;
                    }

                    // Update starts moving the ship on its next frame; linetimeused is reset so
                    // the sample index begins at 0.
                    isShipMoving = true;

                    linetimeused = 0f;

                    destPortID = data.PortID;
                }
                else
                {
                    // Entry refusals are checked in order: a camp mismatch first, then a level
                    // shortfall, then a generic tip. A CampRequire of 3 passes the camp check for
                    // any actor camp.
                    if (data.BasicData.CampRequire != 3 && data.BasicData.CampRequire !=
                        (int) Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.CampID)
                    {
                        Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(GUIFontColor.NewColor8H +
                                                                                     Singleton
                                                                                         <Globals>.Instance.
                                                                                         MDataTableManager.
                                                                                         GetWordText(
                                                                                             21800016), 3.0f);
                    }
                    else if (data.BasicData.LevelRequire >
                             Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Level)
                    {
                        Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(GUIFontColor.NewColor8H +
                                                                                     Singleton
                                                                                         <Globals>.Instance.
                                                                                         MDataTableManager.
                                                                                         GetWordText(
                                                                                             21800017), 3.0f);
                    }
                    else
                    {
                        Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(GUIFontColor.NewColor8H +
                                                                                     Singleton
                                                                                         <Globals>.Instance.
                                                                                         MDataTableManager.
                                                                                         GetWordText(
                                                                                             21800018), 3.0f);
                    }
                }
            }
            // Reached when data is null, when entry is refused or after a voyage starts; the early
            // returns for a moving ship or a current-port press skip the sound.
            Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
        });

        // Exit always targets the current port: a copy entry is re-entered through EnterScene, and
        // an ordinary port just closes the map.
        exitBtn.SetValueChangedDelegate(delegate(IUIObject obj)
        {
            Debug.Log("You have press exitBtn, and the gui should be closed");

            Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
            // switch back to the current port
            destPortID = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.PortID;
            if( destPortID >= EliteCopyEntryBaseId )
            {
                EnterScene(destPortID);
            }
            else
            {
                base.Close();
            }
            return;
        });
        
    }

    protected override void Start()
    {
        if (null == Singleton<Globals>.Instance.MGUIManager)
        {
            return;
        }

        base.Start();
    }

    protected override void Update()
    {
        // Nothing runs until InitializeGUI has built the route graph and set _mIsLoaded.
        if (!_mIsLoaded)
        {
            return;
        }

        base.Update();

        if (isShipMoving && linePositionList.Count > 0)
        {
            //calc the index
            linetimeused += Time.deltaTime;
            // Larger routes play faster, using integer division: 45 samples give 10 + 4*4 = 26
            // samples per second, so the voyage lasts about 45 / 26 ≈ 1.7 s.
            int spd = 10 + linePositionList.Count / 10 * 4;          //划船的动画速度
            int index = (int) (linetimeused * spd);
            // Arrival happens once the time-derived index passes the last sample, and the port is
            // entered immediately.
            if (index >= linePositionList.Count)
            {
                isShipMoving = false;
                
                EnterScene(destPortID);
            }
            else
            {
                theShip.transform.localPosition = new Vector3(linePositionList[index].x, linePositionList[index].y, -3f);
                // The direction is taken from the next sample. Down-left plays "Ship", any upward
                // step plays "Ship1", and other directions keep the current animation.
                if (index < linePositionList.Count - 2)
                {
                    Vector2 dir = linePositionList[index + 1] - linePositionList[index];
                    if (dir.x < 0 && dir.y < 0)
                    {
                        theShip.PlayAnim("Ship");
                    }
                    else if (dir.y > 0)
                    {
                        theShip.PlayAnim("Ship1");
                    }
                }
                
                // Negating the ship position keeps it centred, subject to the clamp in
                // AnimationMapTo.
                if (isCanMoveCamera)
                {
                    AnimationMapTo(-theShip.transform.localPosition.x, -theShip.transform.localPosition.y, 0.5f, null);
                }
            }
        }
    }

    public override void InitializeGUI()
    {
        // Runs only once per instance; later calls return before rebuilding the graph.
        if (_mIsLoaded)
        {
            return;
        }

        _mIsLoaded = true;

        transform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
        GUILevel = 8;

        PackedSprite bg = theMapBG.GetComponent<PackedSprite>();
        GUIWidth = bg.width;
        GUIHeight = bg.height;
        // The background size is read first, but both values end at 1. GetPositionByPortID and
        // MoveToPortByID therefore use config coordinates unscaled.
        GUIWidth = 1;
        GUIHeight = 1;
        //get route config table
        seaAreaConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<SeaAreaConfig>();
        mapRouteConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<MapRouteConfig>();
        Dictionary<int, SeaAreaConfig.SeaAreaObject> seaAreaList = seaAreaConfig.GetSeaAreaMap();

        // Each sea area becomes a Location whose Identifier is its SeaAreaID, so route endpoints
        // and port IDs can be looked up directly.
        foreach (KeyValuePair<int, SeaAreaConfig.SeaAreaObject> pair in seaAreaList)
        {
            Location loc = new Location();
            loc.Identifier = pair.Value.SeaAreaID;
            routeEngine.Locations.Add(loc);
        }

        // Locations 1 to 3 are added as well, so FindLocationById can resolve routes that start or
        // end at those IDs.
        routeEngine.Locations.Add(new Location(1)); //盟
        routeEngine.Locations.Add(new Location(2)); //轴
        routeEngine.Locations.Add(new Location(3)); //中

        List<MapRouteConfig.Route> routeList = mapRouteConfig.GetRouteList();
        // Each route is added in both directions at cost 1, so the minimum-cost route is the one
        // with the fewest legs.
        foreach (MapRouteConfig.Route route in routeList)
        {
            Location A = routeEngine.FindLocationById(route.SrcPortId);
            Location B = routeEngine.FindLocationById(route.DestPortId);

            routeEngine.Connections.Add(new Connection(A, B, 1));
            routeEngine.Connections.Add(new Connection(B, A, 1));
        }

        currPortID = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.PortID;

        // Minimum costs are computed from wherever the player is now; if the port moves, this
        // instance keeps its old routes because InitializeGUI runs once.
        Location currLocation = routeEngine.FindLocationById(currPortID);

        if (currLocation != null)
        {
            this.routeList = routeEngine.CalculateMinCost(currLocation);
        }
    }

    public void UpdateGUI()
    {
        // The first call creates the icon objects and scales the window to the manager's width and
        // height ratios; later calls only refresh slot contents.
        if (isFirst)
        {
            isFirst = false;
            CreatePortInfoList();
            if (Singleton<Globals>.Instance.MGUIManager)
            {
                transform.localScale = new Vector3(Singleton<Globals>.Instance.MGUIManager.widthRatio,
                    Singleton<Globals>.Instance.MGUIManager.heightRatio, 1f);
            }
        }
        else
        {
            UpdatePortInfoList();
        }

        PortData curPortData = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData;

        currPortID = curPortData.PortID;
        // The ship is reset to the current port on every refresh and faces the default "Ship"
        // animation.
        Vector2 v = GetPositionByPortID(currPortID);
        theShip.transform.localPosition = new Vector3(v.x, v.y, -3f);
        theShip.PlayAnim("Ship");
        //计算摄像机范围
        AnimationMapTo(-theShip.transform.localPosition.x, -theShip.transform.localPosition.y, 0.5f, null);

        UpdatePortInfo(true, curPortData);

        //遍历刷新所有按钮状态
        int transId = currPortID;
        // For an auto transfer, transId switches to the target so that the target, not the current
        // port, is highlighted below.
        if (isAutoTransfer)
        {
            SeaAreaData data = null;
            if(Singleton<Globals>.Instance.MGameDataManager.MSeaAreaDataList.ContainsKey(autoTransPortID) == true)
                data = Singleton<Globals>.Instance.MGameDataManager.MSeaAreaDataList[autoTransPortID];

            if (data != null)
            {
                // The route is built first; the ship only starts if the target is enterable,
                // otherwise a 4-second tip is shown and the ship stays put.
                MoveToPortByID(autoTransPortID);
                if (data.MPortData.BasicData.IsCanEnter)
                {
                    //assign local Var
                    isCanMoveCamera = false;
                    if (linePositionList != null && linePositionList.Count > 1)
                    {
                        int lastIndex = linePositionList.Count - 1;
                        float value = (linePositionList[lastIndex].x - linePositionList[0].x) *
                                      (linePositionList[lastIndex].x - linePositionList[0].x)
                                      + (linePositionList[lastIndex].y - linePositionList[0].y) *
                                      (linePositionList[lastIndex].y - linePositionList[0].y);
                        float len = (float)Math.Sqrt(value);

                        // The camera-follow threshold here is 600, while the go button uses 550.
                        if (len > 600.0f)
                            isCanMoveCamera = true;
                    }

                    isShipMoving = true;

                    linetimeused = 0f;
                    transId = autoTransPortID;
                }
                else
                {
                    Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(GUIFontColor.NewColor8H +
                                                                                 Singleton<Globals>.Instance.
                                                                                     MDataTableManager.GetWordText(
                                                                                         21800018), 4.0f);
                }
            }
        }

        // Exactly the slot whose LogicID equals transId gets the selected state; every other slot
        // is reset.
        foreach (KeyValuePair<PortData, PortInfoSlot> info in portInfoSlots)
        {
            if (info.Key.BasicData.LogicID == transId)
            {
                info.Value.UpdateIconState(info.Key, true);
            }
            else
            {
                info.Value.UpdateIconState(info.Key, false);
            }
        }
        GUIRadarScan.Hide();
    }

    private void CreatePortInfoList()
    {
        // An empty route table stops creation, but a null one (current port not in the graph) does
        // not.
        if (routeList != null && routeList.Count == 0)
        {
            Debug.Log("[GUIWorldMap]: A error initialize sequence...");
            return;
        }

        foreach (SeaAreaData sd in Singleton<Globals>.Instance.MGameDataManager.MSeaAreaDataList.Values)
        {
            GameObject goo = null;
            // The ID range decides the template and the slot mode: copy entries get CopyEntryTP
            // and a slot without camp icons.
            if ( sd.SeaAreaID >= EliteCopyEntryBaseId )
            {
                goo = CreateCopyEntryInfo( sd.MPortData );
            }
            else
            {
                goo = CreatePortInfo(sd.MPortData);
            }
            // Parenting to the background makes icons pan with the map; the 0.8 scale shrinks the
            // template clones.
            goo.transform.parent = theMapBG;
            Vector2 v = GetPositionByPortID(sd.MPortData.BasicData.LogicID);
            goo.transform.localPosition = new Vector3(v.x, v.y, -1f);
            goo.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        }
    }

    private void UpdatePortInfoList()
    {
        // Before the first UpdateGUI no slots exist, so there is nothing to refresh.
        if (portInfoSlots.Count == 0)
        {
            return;
        }

        foreach (SeaAreaData sd in Singleton<Globals>.Instance.MGameDataManager.MSeaAreaDataList.Values)
        {
            // The Dictionary indexer throws if a sea area's PortData was never added by
            // CreatePortInfoList.
            portInfoSlots[sd.MPortData].UpdatePortInfo(sd.MPortData);
        }
    }

    private GameObject CreatePortInfo(PortData data)
    {
        // Missing data yields no object and no slot.
        if (data == null || data.BasicData == null)
        {
            Debug.Log("[GUIWorldMap]: ----------------------------------");
            return null;
        }

        GameObject portGameObject = (GameObject) Instantiate(PortInfoTP, Vector3.zero, Quaternion.identity);
        portGameObject.name = data.BasicData.LogicID.ToString();

        // The slot's button data and click handler make every icon route through OnClickPortIcon;
        // storing it in portInfoSlots lets UpdateGUI and clicks restyle it later.
        PortInfoSlot item = new PortInfoSlot(portGameObject.transform, true);

        item.UpdateInfo(data);
        item.ValueChangeDel = OnClickPortIcon;

        portInfoSlots[data] = item;

        return portGameObject;
    }

    private GameObject CreateCopyEntryInfo( PortData data )
    {

        GameObject portGameObject = (GameObject) Instantiate(CopyEntryTP, Vector3.zero, Quaternion.identity);
        portGameObject.name = data.BasicData.LogicID.ToString();

        // Passing false makes the slot look up the vortex and copy name children instead of the
        // camp and port name icons.
        PortInfoSlot item = new PortInfoSlot(portGameObject.transform, false);

        item.UpdateInfo(data);
        item.ValueChangeDel = OnClickPortIcon;

        portInfoSlots[data] = item;

        return portGameObject;
    }

    /// <summary>
    /// Ignored while sailing, so the route cannot be rebuilt under a moving ship. Otherwise it
    /// highlights the clicked icon, moves the selection sign, fills the info panel and pre-builds
    /// the route for the go button.
    /// </summary>
    public void OnClickPortIcon(IUIObject obj)
    {
        if (isShipMoving)
            return;

        PortData pd = ((IEZDragDrop)obj).Data as PortData;
        int portID = pd.BasicData.LogicID;

        //更新所有按钮状态
        foreach (KeyValuePair<PortData, PortInfoSlot> info in portInfoSlots)
        {
            if (info.Key.BasicData.LogicID == pd.BasicData.LogicID)
            {
                info.Value.UpdateIconState(info.Key, true);
            }
            else
            {
                info.Value.UpdateIconState(info.Key, false);
            }
        }

        // The sign is placed above the clicked icon, raised by 40% of its own height.
        theSign.transform.position = obj.transform.position + new Vector3(0f, 0.4f * theSign.height, 0f);

        UpdatePortInfo(true, pd);
        
        // LogicID 0 shows its info but builds no route, so linePositionList keeps whatever a
        // previous click produced.
        if (portID == 0)
            return;

        MoveToPortByID(portID);
    }

    /// <summary>
    /// goBtn.Data is always updated; with visible false nothing else changes.
    /// </summary>
    private void UpdatePortInfo(bool visible, PortData data)
    {
        goBtn.Data = data;

        if (visible)
        {
            // Copy entries show only their name, and every port-specific label and value is
            // hidden.
            if (data.BasicData.LogicID >= EliteCopyEntryBaseId)
            {
                copyEntryNameText.Hide(false);
                copyEntryNameText.Text = data.BasicData.PortName;
                portCampST.Hide(true);
                portFlourishContributorST.Hide(true);
                portFlourishLevelST.Hide(true);
                portWarContributorST.Hide(true);
                portNameText.Hide(true);
                portNationIcon.Hide(true);
                portCampText.Hide(true);
                portCountryText.Hide(true);
                portViePropertyText.Hide(true);
                portFlourishLevelText.Hide(true);
                portFlourishContributorText.Hide(true);
                portWarContributorText.Hide(true);
            }
            else
            {
                copyEntryNameText.Hide(true);
                portCampST.Hide(false);
                portFlourishContributorST.Hide(false);
                portFlourishLevelST.Hide(false);
                portWarContributorST.Hide(false);
                portNationIcon.Hide(false);
                portNameText.Hide(false);
                portCampText.Hide(false);
                portCountryText.Hide(false);
                portViePropertyText.Hide(false);
                portFlourishLevelText.Hide(false);
                portFlourishContributorText.Hide(false);
                portWarContributorText.Hide(false);
                portNationIcon.PlayAnim(data.BasicData.CountryFlagIcon);
                
                portNameText.Text = data.BasicData.PortName;

                portCampText.Text = data.BasicData.CampName;
                portCountryText.Text = data.BasicData.CountryName;
                // A contestable port shows the contest text regardless of camp; a non-contestable
                // port with CampID 3 keeps whatever text was shown before.
                if (data.BasicData.IsCanContest)
                {
                    portViePropertyText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21800003);
                }
                else if (data.BasicData.CampID == 1)
                {
                    portViePropertyText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21800001);
                }
                else if (data.BasicData.CampID == 2)
                {
                    portViePropertyText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21800002);
                }
                portFlourishLevelText.Text = data.FlourishData.FlourishLevel.ToString();
                // Contributor and occupier lines are hidden when their names are empty, so no
                // blank value appears.
                if (string.IsNullOrEmpty(data.BasicData.HighestInvestorName))
                {
                    portFlourishContributorText.Hide(true);
                }
                else
                {
                    portFlourishContributorText.Hide(false);
                    portFlourishContributorText.Text = data.BasicData.HighestInvestorName;
                }
                if (string.IsNullOrEmpty(data.BasicData.OccupierName))
                {
                    portWarContributorText.Hide(true);
                }
                else
                {
                    portWarContributorText.Hide(false);
                    portWarContributorText.Text = data.BasicData.OccupierName;
                }
            }

        }
    }

    /// <summary>
    /// Stores the callback and target statically, then asks the server for map info. UpdateGUI
    /// later reads the flag to start the voyage, and EnterScene invokes the callback and clears the
    /// flag.
    /// </summary>
    public static void AutoTransPort(int destPortId, MapLoadedDelegate callback)
    {
        mapLoadedDel = callback;
        isAutoTransfer = true;
        autoTransPortID = destPortId;
        int actorId = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
        NetSender.Instance.RequestMapInfo(actorId);
    }

    /// <summary>
    /// Looks up the sea area config entry, parses its PortPosition string into a Vector2 and scales
    /// it by GUIWidth and GUIHeight, which are both 1 after InitializeGUI.
    /// </summary>
    public Vector2 GetPositionByPortID(int portID)
    {
        Vector2 pos = new Vector2();
        SeaAreaConfig.SeaAreaObject soa = null;
        seaAreaConfig.GetSeaAreaElement(portID, out soa);
        pos = StrParser.ParseVec2(soa.PortPosition);

        pos.x *= GUIWidth;
        pos.y *= GUIHeight;

        return pos;
    }

    /// <summary>
    /// ID 0 does nothing. Otherwise it sends the enter-port request, runs and clears any auto
    /// transfer callback, and shows the loading window in enter-port mode from 0 progress.
    /// </summary>
    private void EnterScene(int destPordID)
    {
        if (destPordID != 0)
        {
            actorID = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
            NetSender.Instance.RequestEnterPort(actorID, destPordID);
            if (isAutoTransfer && mapLoadedDel != null)
            {
                mapLoadedDel(destPordID);
            }

            isAutoTransfer = false;

            //loading gui
            GUILoading loading = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUILoading>();
            if (null != loading)
            {
                loading.SetVisible(true);
                loading.Progress = 0.0f;

                loading.LoadingType = GUILoading.ELoadingType.ENTER_PORT;
                loading.MLoadingState = LoadingState.REQUEST_CHANGE_SCENE;
            }
        }
    }

    /// <summary>
    /// Builds linePositionList and the line renderer for the stored minimum-cost route to
    /// clickPortID. The first pass sizes each leg, and the second samples Bezier curves and draws
    /// segments.
    /// </summary>
    private void MoveToPortByID(int clickPortID)
    {
        currPortID = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.PortID;
        Location destLocation = routeEngine.FindLocationById(clickPortID);
        destPortID = clickPortID;

        if (destLocation == null)
        {
            isShipMoving = false;
            Debug.LogWarning("destLocation == null,portId:" + clickPortID);
            return;
        }

        // The Dictionary indexer throws if the destination has a Location but no computed route.
        currRoute = routeList != null ? routeList[destLocation] : null;
        if (currRoute != null)
        {
            linePositionList.Clear();
            List<Connection> listConnection = currRoute.Connections;
            // One sample count per leg, filled in order only for legs that have a configured route
            // path.
            int[] lenArr = new int[listConnection.Count];

            int n = 0, l = 0;
            foreach (Connection con in listConnection)
            {
                MapRouteConfig.Route routePath = mapRouteConfig.GetMapRouteByPortId(con.A.Identifier, con.B.Identifier);
                if (routePath != null)
                {
                    float[] points = new float[routePath.controlPoints.Count * 2];

                    //贝塞尔曲线生成方式
                    int num = 0;
                    foreach (Vector2 p in routePath.controlPoints)
                    {
                        points[num++] = p.x * GUIWidth;
                        points[num++] = p.y * GUIHeight;
                    }

                    //计算长度
                    int step = 0;
                    // Each control-point pair adds len / 13 + 1 samples. Two points 130 apart give
                    // 10 + 1 = 11, and a third point 26 further adds 3, for a total of 14.
                    for (int i = 0; i < points.Length - 2; i += 2)
                    {
                        float value = (points[i] - points[i + 2]) * (points[i] - points[i + 2])
                                      + (points[i + 1] - points[i + 3]) * (points[i + 1] - points[i + 3]);
                        float len = (float) Math.Sqrt(value);

                        step += (int) (len/13f) + 1;
                    }

                    lenArr[l] = step;

                    //总共多少个点
                    n += step;


                    //总路线个数
                    l++;
                }
            }


            //重复赋值
            //为了动画过程中的流畅性
            int lrLen =(n - lenArr.Length*2) * 2;
            // Each leg of s samples produces s - 1 positions and therefore s - 2 segments of two
            // vertices. For example, legs of 10 and 6 give (16 - 4) * 2 = 24 vertices, matching 16
            // + 8.
            lineRender.SetVertexCount(lrLen);

            // Computed here and not read by the time-based stepping in Update.
            totalShipMoveSecond = SingleLineMoveSecond * n;


            //draw the route use linerender
            l = 0;
            // The second pass repeats the control point scaling so it can sample each leg with its
            // sample count from lenArr.
            int index = 0;
            foreach(Connection con in listConnection)
            {
                MapRouteConfig.Route routePath = mapRouteConfig.GetMapRouteByPortId(con.A.Identifier, con.B.Identifier);
                if (routePath != null)
                {
                    int wayLen = 0;
                    float[] points = new float[routePath.controlPoints.Count * 2];
                    //贝塞尔曲线生成方式
                    int num = 0;
                    foreach (Vector2 p in routePath.controlPoints)
                    {
                        points[num++] = p.x * GUIWidth;
                        points[num++] = p.y * GUIHeight;
                    }

                    float[] ret = new float[lenArr[l] * 2];
                    // Fills ret with lenArr[l] samples of the curve through the scaled control
                    // points, two floats per sample.
                    bezierCurve.Bezier2D(points, lenArr[l], ret);


                    List<Vector2> list = new List<Vector2>();
                    //遍历生成每一个单位小线段
                    //把中间结果保存起来，为之后的动画做准备

                    for (int iCount = 1; iCount < ret.Length - 1; iCount += 2)
                    {
                        // Starts at index 1 and steps by 2, so s samples yield s - 1 positions; x
                        // is read from ret[iCount + 1] and y from ret[iCount].
                        list.Add(new Vector2(ret[iCount + 1], ret[iCount]));
                    }

                    // Legs are appended in route order, so the ship follows them consecutively.
                    linePositionList.AddRange(list);


                    // Each pair of consecutive positions becomes its own segment. The index guard
                    // stops writes past the vertex count that was set from the first pass.
                    for (int iCount = 0; iCount < list.Count - 1; ++iCount)
                    {
                        if (index > lrLen - 1)
                        {
                            break;
                        }

                        lineRender.SetPosition(index++,
                            new Vector3(list[iCount].x, list[iCount].y, -30f));
                        lineRender.SetPosition(index++,
                            new Vector3(list[iCount + 1].x, list[iCount + 1].y, -30f));
                    }

                    l++;
                }
            }
        }
    }

    /// <summary>
    /// Clamps the target to the pan limits and places the background there at once, with no tween.
    /// A destX of -400 becomes -268.
    /// </summary>
    private void AnimationMapTo(float destX, float destY, float timeSecond, EZAnimation.CompletionDelegate del)
    {
        Vector3 destPos = new Vector3(Mathf.Clamp(destX, WidthLeftLimit, WidthRightLimit),
            Mathf.Clamp(destY, HeightDownLimit, HeightUpLimit), theMapBG.localPosition.z);

        theMapBG.transform.localPosition = destPos;
    }

    /// <summary>
    /// Records where the drag started, so the first move event measures from this point.
    /// </summary>
    private void FingerGestures_OnFingerMoveBegin(int fingerIndex, Vector2 fingerPos)
    {
        if (currFingerIndex != -1)
        {
            currFingerIndex = fingerIndex;
        }

        startTouchPos = fingerPos;
    }

    /// <summary>
    /// Adds the finger movement since the previous event, scaled by moveSpeed (1), to the map
    /// offset. Dragging 20 right at x 260 gives 280, which is clamped to 268.
    /// </summary>
    private void FingerGestures_OnFingerMove(int fingerIndex, Vector2 fingerPos)
    {
        ////direction
        Vector2 deltaPos = fingerPos - startTouchPos;

        ////start to compute the speed value
        Vector3 setPos = new Vector3();

        setPos.y = moveSpeed * deltaPos.y;
        setPos.x = moveSpeed * deltaPos.x;

        AnimationMapTo(setPos.x + theMapBG.localPosition.x, setPos.y + theMapBG.localPosition.y, 1.0f, null);

        // Resetting the start point makes each event apply only its own increment rather than the
        // whole drag again.
        startTouchPos = fingerPos;
        lastMoveTime = Time.realtimeSinceStartup;
    }

    private void FingerGestures_OnFingerMoveEnd(int fingerIndex, Vector2 fingerPos)
    {
        currFingerIndex = -1;
        startTouchPos = fingerPos;
    }

    /// <summary>
    /// Wraps one instantiated icon object. isPortInfo picks between the port layout (camp and port
    /// name icons) and the copy entry layout (vortex and name icons), and every update method
    /// branches on it.
    /// </summary>
    public class PortInfoSlot
    {
        UIButton eventBtn;
        PackedSprite campIcon;
        PackedSprite portNameIcon;

        PackedSprite copyVotexIcon;
        PackedSprite copyNameIcon;
        bool isPortInfo;

        /// <summary>
        /// Looks up the children by name; only the children for the chosen layout are fetched, so
        /// the other layout's fields stay null.
        /// </summary>
        public PortInfoSlot(Transform tf, bool isPort)
        {
            isPortInfo = isPort;
            eventBtn = tf.FindChild("EventBtn").GetComponent<UIButton>();
            if (isPortInfo)
            {
                campIcon = tf.FindChild("CampIcon").GetComponent<PackedSprite>();
                portNameIcon = tf.FindChild("PortNameIcon").GetComponent<PackedSprite>();
            }
            else
            {
                copyVotexIcon = tf.FindChild("VotexIcon").GetComponent<PackedSprite>();
                // Copy entries start with the vortex frozen on frame 0 and tinted gray until
                // UpdateCopyEntryInfo decides whether to play it.
                copyVotexIcon.PlayAnim( 0 );
                copyVotexIcon.PauseAnim();
                copyVotexIcon.Color = Color.gray;

                copyNameIcon = tf.FindChild("CopyEntryNameIcon").GetComponent<PackedSprite>();
            }
        }

        /// <summary>
        /// Write-only: it forwards the handler straight to the slot's button.
        /// </summary>
        public EZValueChangedDelegate ValueChangeDel
        {
            set { eventBtn.SetValueChangedDelegate(value); }
        }

        public void UpdateInfo(PortData data)
        {
            if (isPortInfo)
            {
                UpdatePortInfo(data);
            }
            else
            {
                UpdateCopyEntryInfo(data);
            }
        }

        /// <summary>
        /// Stores the data on the button for OnClickPortIcon, then picks animations by name. A
        /// CampID 2 port that can be entered plays "TheAxisNormal" and name + "TheAxis"; a port
        /// that cannot be entered plays "TheAxisDisabled" and name + "Disabled".
        /// </summary>
        public void UpdatePortInfo(PortData data)
        {
            eventBtn.Data = data;
            string campName = GUIWorldMap.CampNames[data.BasicData.CampID - 1];
            string campState = GUIWorldMap.CampIconStates[(int) GUIWorldMap.IconState.Normal];
            bool isCanEnter = data.BasicData.IsCanEnter;
            if (!isCanEnter)
            {
                campState = GUIWorldMap.CampIconStates[(int) GUIWorldMap.IconState.Disabled];
            }

            campIcon.PlayAnim(campName + campState);

            string portName = MapRouteConfig.ConvertPortIDToName(data.BasicData.LogicID);
            if (isCanEnter)
            {
                portNameIcon.PlayAnim(portName + campName);
            }
            else
            {
                portNameIcon.PlayAnim(portName + GUIWorldMap.CampIconStates[(int) GUIWorldMap.IconState.Disabled]);
            }

            // The Brussels name icon is moved to local y 56.
            if (portName == "Brussels")
            {
                portNameIcon.transform.localPosition = new Vector3(portNameIcon.transform.localPosition.x, 56,
                    portNameIcon.transform.localPosition.z);
            }
            else if (portName == "Stalingrad" || portName == "Dunkirk")
            {
                
            }
            else if (portName == "Koblenz")
            {

            }
        }

        /// <summary>
        /// An enterable entry plays its vortex and uses the "Normal" name animation; otherwise the
        /// vortex pauses and the name uses "Disabled".
        /// </summary>
        public void UpdateCopyEntryInfo(PortData data)
        {
            eventBtn.Data = data;
            string campState = GUIWorldMap.CampIconStates[(int) GUIWorldMap.IconState.Normal];
            bool isCanEnter = data.BasicData.IsCanEnter;
            if( !isCanEnter )
            {
                campState = GUIWorldMap.CampIconStates[ (int)GUIWorldMap.IconState.Disabled ];
                copyVotexIcon.PauseAnim();
            }
            else
            {
                copyVotexIcon.PlayAnim( 0 );
            }

            string entryName = MapRouteConfig.ConvertPortIDToName( data.BasicData.LogicID );
            copyNameIcon.PlayAnim( entryName + campState );

            if( entryName.Equals( "E1" ) )
            {

            }
            else if( entryName.Equals( "E2" ) )
            {

            }
            else if( entryName.Equals( "E6" ) )
            {

            }
        }

        /// <summary>
        /// Dispatches by layout so callers can restyle any slot with one call.
        /// </summary>
        public void UpdateIconState(PortData data, bool selected)
        {
            if (isPortInfo)
            {
                UpdatePortIconState(data, selected);
            }
            else
            {
                UpdateCopyIconState(data, selected);
            }
        }

        /// <summary>
        /// Selection overrides the state with "Action", but only enterable ports change their icon,
        /// so a disabled port keeps its disabled look even when selected.
        /// </summary>
        public void UpdatePortIconState(PortData data, bool selected)
        {
            string campName = GUIWorldMap.CampNames[data.BasicData.CampID - 1];
            string campState = GUIWorldMap.CampIconStates[(int) GUIWorldMap.IconState.Normal];
            bool isCanEnter = data.BasicData.IsCanEnter;
            if (!isCanEnter)
            {
                campState = GUIWorldMap.CampIconStates[(int) GUIWorldMap.IconState.Disabled];
            }

            if (selected)
            {
                campState = GUIWorldMap.CampIconStates[(int) GUIWorldMap.IconState.Active];
            }

            if (isCanEnter)
            {
                campIcon.PlayAnim(campName + campState);
            }
        }

        public void UpdateCopyIconState(PortData data, bool selected)
        {
            string campName = GUIWorldMap.CampNames[data.BasicData.CampID - 1];
            string campState = GUIWorldMap.CampIconStates[(int) GUIWorldMap.IconState.Normal];
            bool isCanEnter = data.BasicData.IsCanEnter;
            if ( !isCanEnter )
            {
                campState = GUIWorldMap.CampIconStates[(int) GUIWorldMap.IconState.Disabled];
            }

            if ( selected )
            {
                campState = GUIWorldMap.CampIconStates[(int) GUIWorldMap.IconState.Active];
            }
        }
    }

    /// <summary>
    /// Receives the port ID that EnterScene requested, once it is invoked for an auto transfer.
    /// </summary>
    public delegate void MapLoadedDelegate(int portId);
}
