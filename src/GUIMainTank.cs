/*
 * Runs the main in-game HUD window. On Awake, InitTankSprite links each button found by hierarchy
 * path to a handler; the button's Data holds either an ETankBtnType or a DownBtnData.
 * InitializeGUI parents the window under the GUI camera, subscribes to player, copy, reward and
 * hint events, and sends the first network requests. Clicks go through tankBtnDelegate,
 * tankRadioBtnInputDelegate or FunctionBtnInputDelegate/FunctionBtnDelegate, which open windows
 * through MGUIManager or send NetSender requests. Panels slide and fade with iTween, level and VIP
 * digits are drawn as sprite animations, and copy scenes get per-ship health bars. Visibility is
 * mostly switched by setting localScale to zero or one.
 */
using System;

using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// Relies on GUIWindow for _mIsLoaded and GUILevel. Every Find path used below must match the
/// prefab hierarchy exactly; a missing child makes Find return null, and the chained GetComponent
/// or gameObject access then throws.
/// </summary>
public class GUIMainTank : GUIWindow
{

    /// <summary>
    /// Chooses the alpha direction in FadeTopWidgetColor. fadeIn also rescales topWidget to one
    /// before the tween starts, so the widget is on screen while it fades up.
    /// </summary>
    private enum EFadeType
    {
        fadeIn,
        fadeOut
    }

    /// <summary>
    /// Chooses which left-bottom button SetUISceneStatus shows. COPY and DOCK share one branch, but
    /// only COPY rebuilds the ship health bars and the port name text.
    /// </summary>
    public enum ESceneType
    {
        PORT,
        COPY,
        DOCK
    }

    /// <summary>
    /// ListLeft moves the bottom scroll list together with the left column and its background.
    /// ListRight moves the three right-hand buttons. DownListMoveControl hides one group when it
    /// opens the other.
    /// </summary>
    public enum EScrollListType
    {
        ListLeft,
        ListRight
    }

    /// <summary>
    /// Visible and Invisible make DownListMoveControl return early when the list is already in that
    /// state. Auto flips whatever the current state is.
    /// </summary>
    public enum EScrollListVisibleType
    {
        Visible,
        Invisible,
        Auto,
    }

    /// <summary>
    /// Stored in a button's Data and cast back by ButtonUpDelegate and RudderBtnInputDelegate. The
    /// cast expects a boxed value of exactly this type.
    /// </summary>
    public enum ENormalButtonType
    {
        ButtonCharge,
        ButtonChargeReward,
        ButtonRank,
        ButtonPort,
        ButtonPortReturn,
        ButtonPortLeave,
        ButtonChat,
        ButtonRudder,
        ButtonPlus,
        ButtonOil,
        ButtonZoom,
        ButtonDuiHuan,
    }

    /// <summary>
    /// BtnTopAnimation maps each value to a top button: Junxian to buttonRank, Chongzhi to
    /// buttonCharge, Duihuan to buttonDuihuan, Goumai to buttonOil, and Chakan to buttonPort.
    /// </summary>
    public enum ETopBtnType
    {
        Junxian,
        Chongzhi,
        Duihuan,
        Goumai,
        Chakan,
    }

    /// <summary>
    /// MCurrentLanguage is cast to this enum and its name is appended to sprite animation names.
    /// With language 1, Jiandui becomes "JianduiEN". An integer outside 0–3 has no name, so C#
    /// prints the number instead, for example "Jiandui5".
    /// </summary>
    public enum ELanguageType
    {
        CN,
        EN,
        JP,
        OTHER,
    }

    /// <summary>
    /// The ordinals matter. InitDownListButton and NewPlayerTeachFuncBtn loop i from 0 to
    /// FunctionBtnMaxCount - 1, so only Shangcheng to SheZhi (0–9) can come from those loops. Ditu
    /// is pinned at 11, so 10 has no member and later members count up 12, 13 and so on. Member
    /// names are also the stems of sprite animation names.
    /// </summary>
    public enum EFunctionButtonType
    {
        Shangcheng, //    0
        Jiandui,//     1
        Junguan,    //  2
        Zhenxing, //  3
        Junhun, //  4
        Keji, //  5
        Lantu, //  6
        Rizhi, //  7
        Haoyou,//8
        SheZhi,//9
        Ditu = 11,//       11
        Jingji,//      12
        Zhanyi,//      13
        Qianghua,//    14
        Qianghualengque,//  15
        Richangrenwu,//  16
        Baoweizhan,//  17
        Zhengduozhan,//  18
        Tansuo,//   19
        Gonghuizhan,//  20
        Gonghui,//    21      
        Bosszhan,//    22
        Huhang,//      23
        Jingcaihuodong,//  24
        Jinyindao,//  25
    }

    /// <summary>
    /// Stored as Data on the fixed HUD buttons in InitTankSprite and switched on in
    /// tankBtnDelegate. A button carrying any other Data type would make the cast there throw.
    /// </summary>
    private enum ETankBtnType
    {
        btn_playerName,
        btn_VIP,
        btn_zuanshi,
        btn_duihuang,
        btn_youliao,
        btn_shangcheng,
        btn_junxian,
        btn_port,
        btn_gongji,
        btn_return,
        btn_shezhi,
        btn_zhanghu,
        btn_jianchuan,
        btn_qianghua,
        btn_zhizao,
        btn_junhun,
        btn_peiyang,
        btn_yaoji,
        btn_zhuangbei,
        btn_gonghui,
        btn_haoyou,
        btn_rizhi,
        btn_keji,
        btn_zhenxing,
        btn_triangle,
        btn_chat,
        btn_activity,
        btn_getReward,
    }

    /// <summary>
    /// Names each right-bottom tab held in a DownBtnData. In tankRadioBtnInputDelegate, radio_ditu
    /// and radio_xitong act as one-shot actions and do not stay selected.
    /// </summary>
    public enum ETankRadioType
    {
        radio_jiandui,
        radio_junguan,
        radio_zhanshu,
        radio_ditu,
        radio_shejiao,
        radio_xitong,
    }

    /// <summary>
    /// 底部按钮数据类
    /// </summary>
    public class FunctionButtonData
    {
        public int index;
        /// <summary>
        /// Set to true by AddBottomBtn2ScrollList and CreateLeftBtn once the button's container has
        /// been handed to a scroll list.
        /// </summary>
        public bool isInScrollList;
        /// <summary>
        /// isToTeach marks the single button that NewPlayerTeachFuncBtn scrolls to.
        /// AddBottomBtn2ScrollList resets it to isAlreadyTeach as it adds the item, so a later
        /// rebuild no longer treats that entry as the target.
        /// </summary>
        public enum BtnTeachType
        {
            isAlreadyTeach,
            isToTeach,
        }
        /// <summary>
        /// Drives both the action in FunctionBtnDelegate and the animation name. AddLeftBtn may
        /// change Qianghua to Qianghualengque while the dictionary key stays Qianghua.
        /// </summary>
        public EFunctionButtonType       functionBtnType;
        public BtnTeachType             _btnTeachType;
        /// <summary>
        /// Sprite whose animations are named type + language, with "Active" appended while pressed,
        /// for example "KejiCN" and "KejiCNActive".
        /// </summary>
        public PackedSprite             packedBtn;
        public UIButton                 btn;
        /// <summary>
        /// packedDot and text are only created by CreateLeftBtn. SetDotVisible, SetTextVisible and
        /// the timer text therefore work only on data for a left-list button; on bottom-list data
        /// these fields are null.
        /// </summary>
        public PackedSprite             packedDot;
        public SpriteText               text;
        public UIListItemContainer      container;

        /// <summary>
        /// Hides by scaling to zero rather than deactivating, so the object stays active and keeps
        /// its text ready to show again.
        /// </summary>
        public void SetTextVisible(bool visible)
        {
            if (!visible)
            {
                text.transform.localScale = Vector3.zero;
            }
            else
            {
                text.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Same scale-based toggle for the red dot. Update calls it every frame for the
        /// Richangrenwu button.
        /// </summary>
        public void SetDotVisible(bool visible)
        {
            if (!visible)
            {
                packedDot.transform.localScale = Vector3.zero;
            }
            else
            {
                packedDot.transform.localScale = Vector3.one;
            }
        }
        /// <summary>
        /// Replays the idle animation for the current type and language. After AddLeftBtn switches
        /// the type to Qianghualengque with language 0, this plays "QianghualengqueCN".
        /// </summary>
        public void PlayAnimation()
        {
            packedBtn.PlayAnim(this.functionBtnType.ToString() + ((ELanguageType)Singleton<Globals>.Instance.MDataTableManager.MCurrentLanguage).ToString());
        }
    }

    /// <summary>
    /// 底部单选按钮数据类
    /// </summary>
    public class DownBtnData
    {
        /// <summary>
        /// Each instance is stored as the Data of one tab's ButtonInvisible and read back in
        /// tankRadioBtnInputDelegate.
        /// </summary>
        public ETankRadioType type;
        /// <summary>
        /// True while this tab's pop-up group is open. Changing it has no visible effect until
        /// SetBtnValue is called.
        /// </summary>
        public bool active;
        /// <summary>
        /// Left null for the radio_ditu tab, which has no group to pop up.
        /// </summary>
        public PopBtnControl popbtn;
        public PackedSprite bg;

        /// <summary>
        /// Applies active to the visuals: bg plays animation index 1 when active and 0 otherwise,
        /// then the pop-up group is told to show or hide. Every change to active must be followed
        /// by this call.
        /// </summary>
        public void SetBtnValue()
        {
            if (!active)
            {
                bg.PlayAnim(0);
            }
            else
            {
                bg.PlayAnim(1);
            }

            // The null check lets tabs without a group, such as radio_ditu, reuse the same method.
            if (popbtn != null)
            {
                popbtn.SetVisible(this, active);
            }
        }
    }

    private UIButton buttonCharge;
    private UIButton buttonRank;
    private UIButton buttonPort;
    private UIButton buttonOil;
    private UIButton buttonDuihuan;
    private UIButton buttonPortLeave;
    private PackedSprite packedPortLeave;
    private UIButton buttonPortReturn;
    private SpriteText TextIngotCount;
    private SpriteText TextVIPLevel;
    private SpriteText TextMoneyCount;
    private SpriteText TextOilCount;
    private SpriteText TextLevel;
    private SpriteText TextRoleName;
    private SpriteText TextPortName;
    private PackedSprite CampIcon;
    private PackedSprite RankIcon1;
    private PackedSprite RankIcon2;
    private PackedSprite RankIcon3;
    public UIButton buttonChat;
    private UIButton buttonRudder;
    private PackedSprite packedRudder;
    private UIScrollList scrollListBottom;
    private PackedSprite functionBtnBGLeft;
    private PackedSprite functionBtnBGRight;
    private UIButton btnDitu;
    private UIButton btnJingji;
    /// <summary>
    /// Set to true when the copy list is requested from Btn_gongji or the Zhanyi function button.
    /// It is not reset anywhere in this class.
    /// </summary>
    public bool isAccessFormZhanyi;
    private UIButton btnZhanyi;
    /// <summary>
    /// Whether the three right-hand buttons are slid out. DownListMoveControl keeps this flag and
    /// isScrollDownShow from both becoming true after a toggle.
    /// </summary>
    private bool isBtnRightShow;
    private PackedSprite functionButtonSpritePreb;
    public UIButton buttonInvisible;
    public UIProgressBar progressbarExp;
    public SpriteText textFleetCount;
    public UIProgressBar ProgressBarCarrier;
    public UIProgressBar ProgressBarSubmarine;
    public UIProgressBar ProgressBarSurfaceShip;
    public PackedSprite PackedRepairPreb;
    public GameObject bloodStartPoint;
    public UIButton btnLeftTopZoom;
    public GameObject topBG;
    public GameObject topWidget;
    public GameObject topBGInvisiblePoint;
    public GameObject topBGVisiblePoint;
    public SpriteText textSystemTime;
    private GameObject leftBG;
    private GameObject leftBGVisiblePoint;
    private GameObject leftBGInvisiblePoint;
    private GameObject leftScrollVisiblePoint;
    private GameObject leftScrollInvisiblePoint;
    private UIScrollList leftScrollList;
    private PackedSprite packedDotPreb;
    private SpriteText textPreb;
    public UIButton rewardBtn;
    public PackedSprite rewardBtnAnim;
    public SpriteText diamonRewardRemainText;
    public UIButton hintMsgBtn;
    public PackedSprite hintMsgBtnAnim;
    public bool isJoinSociaty;
    public UIButton btnActivity;
    public UIButton btnNewPackage;
    private bool flag;
    /// <summary>
    /// The tab most recently pressed. tankBtnDelegate and ControlTankBottomBar close it first, so
    /// any other HUD action collapses the open group. The reference is kept after closing, so
    /// pressing the same tab again opens it.
    /// </summary>
    private DownBtnData currSelectBtn;
    private bool is2Refresh;
    /// <summary>
    /// Set by FadeTopWidgetColor and cleared in oncompleteCallback. ControlTopBannerShow ignores
    /// clicks while it is set, so a fade is never restarted halfway.
    /// </summary>
    private bool isFadeAnimationOn;
    private ISubscriber rewardCheckSub;
    private ISubscriber rewardReceiveSub;
    private ISubscriber rewardDiamonCheckSub;
    private ISubscriber rewardDiamonReceiveSub;
    private ISubscriber hintMsgSub;
    /// <summary>
    /// Restarted only when it is non-null. The remaining time is multiplied by 1000 before being
    /// passed on, so 30 becomes 30000.
    /// </summary>
    private CDTiming diamonRewardCD;
    /// <summary>
    /// This window's transform, set in InitializeGUI. Health bars and the repair button are
    /// parented to it, so ControlShipBlood needs InitializeGUI to have run first.
    /// </summary>
    private Transform _mMainUI;
    private ISubscriber _mInfoUpdate;
    private ISubscriber _mFormationUpdate;
    private ISubscriber _mWarshipUpdate;
    private ISubscriber _mCopyFleetCountUpdate;
    private UIButton mButtonRepair;
    /// <summary>
    /// Found under ButtonChat in InitializeGUI. ChatBuffered uses it directly, so it expects
    /// InitializeGUI to have run.
    /// </summary>
    private Bubble m_chatBubble;
    private GameObject cam;
    private GameObject shipgo;
    private AAADel delcallback;
    public bool m_bInit = true;
    /// <summary>
    /// Supplies only the y and z of the bottom list's target in MoveScrollListDownLeft. The x comes
    /// from the visible and invisible marker objects.
    /// </summary>
    private Vector3 prScrollDownVec = Vector3.zero;
    private Vector3 prScrollDownLVec = Vector3.zero;
    /// <summary>
    /// True means the right-bottom panel is open. ControlTankBottomBar flips it before choosing the
    /// target position, so the first click closes the panel.
    /// </summary>
    private bool flag_tank_triangle_open = true;
    /// <summary>
    /// Starts true. ControlShipBlood clears it once any warship is at or above 40% of its max life.
    /// This class only clears it, so after that the automatic ship-blood request is no longer sent.
    /// </summary>
    public bool isAutoShowDialog = true;
    private bool isScrollDownShow = true;
    private bool isTopShow = true;
    /// <summary>
    /// Bars in creation order. Its Count is the slot index that spaces the next bar 94 units to the
    /// right.
    /// </summary>
    private List<UIProgressBar> listProgressShipBlood = new List<UIProgressBar>();
    /// <summary>
    /// Keyed by enum ordinal. Being sorted, it rebuilds the bottom list in ascending ordinal order
    /// whatever order the names arrived in, and ContainsKey stops a type being added twice.
    /// </summary>
    private SortedDictionary<int, FunctionButtonData> prSortDicFuncBtnDataDownNewPlayer = new SortedDictionary<int, FunctionButtonData>();
    /// <summary>
    /// Types already placed by InitDownListButton, so a repeated call adds no duplicates.
    /// </summary>
    private List<EFunctionButtonType> prListFuncBtnDown = new List<EFunctionButtonType>();
    /// <summary>
    /// Loop bound over enum ordinals. 10 covers 0–9, Shangcheng to SheZhi.
    /// </summary>
    private int FunctionBtnMaxCount = 10;
    /// <summary>
    /// One entry per type in the left list. Going from 0 to 1 entries shows leftBG, and going back
    /// to 0 hides it.
    /// </summary>
    private Dictionary<EFunctionButtonType, FunctionButtonData> dictLeftFunctionData = new Dictionary<EFunctionButtonType, FunctionButtonData>();
    /// <summary>
    /// Holds messages that arrived while no GUIChat window existed. GetChatBufferredMessage returns
    /// this same list; nothing here clears it.
    /// </summary>
    private List<ChatMessage> m_bufferedChatMsg = new List<ChatMessage>();

    /// <summary>
    /// Skips setup in edit mode or before the GUI manager exists, because InitTankSprite needs both
    /// the hierarchy and Globals.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if (!Application.isPlaying || Singleton<Globals>.Instance.MGUIManager == null)
        {
            return;
        }
        InitTankSprite();
    }

    /// <summary>
    /// GUIMainTank 刷新按钮小红点
    /// </summary>
    public void RefreshXiaodian()
    {

        // Both badges are reset to "0" and hidden first. The callbacks reveal a badge only for a
        // count above zero, so a count of 0, or a callback that never runs, leaves the badge
        // hidden.
        GameObject getReward = base.transform.Find("ButtonGetReward/PackedXiaodian").gameObject;
        GameObject activity = base.transform.Find("ButtonActivity/PackedXiaodian").gameObject;

        SpriteText textGetReward = base.transform.Find("ButtonGetReward/PackedXiaodian/SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;
        SpriteText textActivity = base.transform.Find("ButtonActivity/PackedXiaodian/SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;


        textGetReward.Text = "0";
        textActivity.Text = "0";

        getReward.transform.localScale = Vector3.zero;
        activity.transform.localScale = Vector3.zero;

        // The lambdas capture the local objects, so they still update the right badge if
        // GUIActivity calls them later.
        GUIActivity.ShowGetRewardAnimation((int count) =>
        {
            if (count > 0)
            {
                getReward.transform.localScale = Vector3.one;
                textGetReward.Text = count + "";
            }
        });

        GUIActivity.ShowActivityAnimation((int count) =>
        {

            if (count > 0)
            {
                activity.transform.localScale = Vector3.one;
                textActivity.Text = count + "";
            }
        });

    }

    /// <summary>
    /// Guarded by _mIsLoaded, so repeated calls do not subscribe twice or resend the startup
    /// requests.
    /// </summary>
    public override void InitializeGUI()
    {
        // Only init once
        if (_mIsLoaded)
        {
            return;
        }
        _mIsLoaded = true;
        // Parented under the GUI camera at local z 800, so the HUD follows that camera.
        _mMainUI = this.gameObject.transform;
        _mMainUI.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
        _mMainUI.localPosition = new Vector3(0, 0, 800);

        // The value this HUD window passes to GUIWindow's GUILevel property.
        GUILevel = 25;

        MissileManager.Instnace.StartProduceMissile();

        // register events
        RegisterInfoChange();

        // 军演期间的奖励领取状态服务器是通过这个值返回的 可不发送N多消息
        NetSender.Instance.RequestArenaRewardCheck();
        int playerId = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
        NetSender.Instance.RequestSystemBulletin();

        //直接请求是否有礼包
        NetSender.Instance.RequestHasGift(null);
        // notify all
        Singleton<Globals>.Instance.MGameDataManager.MActorData.NotifyWorthUpdate();

        // Event handlers are registered before the requests and the worth notification above, so
        // any event they cause through EventManager finds a handler. Level digits and rank icons
        // are then drawn straight from MActorData.
        UpdateLevelLevelUp();
        UpdateRankUp();

        // chat bubble
        m_chatBubble = base.transform.Find("ButtonChat/ChatBubble/BG").gameObject.GetComponent<Bubble>(); // This is the bubble's background 
        // The bubble stays hidden until ChatBuffered pops up the first message.
        m_chatBubble.SetVisible(false);

        // TimerStart schedules repeating calls by method name every second; the direct call that
        // follows runs one tick immediately.
        TimerStart();
        TimerTickNotify();


        NetSender.Instance.C2GS_UnionBattle_Info_Req();

        // The hint button stays hidden until PerformHintMsgState finds a message.
        hintMsgBtn.Hide(true);
        hintMsgBtnAnim.Hide(true);

        //刷新 能否领取的红点
        RefreshXiaodian();

    }

    /// <summary>
    /// 绑定界面上各个按钮的数据与回调
    /// </summary>
    private void InitTankSprite()
    {
        // Each fixed button gets its ETankBtnType as Data and shares tankBtnDelegate, which casts
        // Data back to pick the action. Buttons must exist at these exact paths.
        UIButton btn = null;

        // 左上
        btn = base.transform.Find("TankLeftTop/Btn_name").GetComponent(typeof(UIButton)) as UIButton;
        // Data is written before the delegate is attached, so the first click already finds a
        // valid type.
        btn.Data = ETankBtnType.btn_playerName;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankLeftTop/Btn_VIP").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_VIP;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankLeftTop/Btn_zuanshi").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_zuanshi;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankLeftTop/Btn_duihuang").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_duihuang;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankLeftTop/Btn_youliao").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_youliao;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankLeftTop/Btn_shangcheng").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_shangcheng;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankLeftTop/Btn_junxian").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_junxian;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        // 右上
        btn = base.transform.Find("TankRightTop/Btn_port").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_port;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        // 左下
        btn = base.transform.Find("TankLeftBottom/Btn_gongji").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_gongji;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankLeftBottom/Btn_return").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_return;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        // 右下
        btn = base.transform.Find("TankRightBottom/BG/xitong/group/Btn_shezhi").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_shezhi;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankRightBottom/BG/jiandui/group/Btn_jianchuan").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_jianchuan;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankRightBottom/BG/jiandui/group/Btn_qianghua").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_qianghua;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankRightBottom/BG/jiandui/group/Btn_zhizao").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_zhizao;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankRightBottom/BG/junguan/group/Btn_junhun").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_junhun;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankRightBottom/BG/junguan/group/Btn_peiyang").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_peiyang;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankRightBottom/BG/junguan/group/Btn_yaoji").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_yaoji;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankRightBottom/BG/junguan/group/Btn_zhuangbei").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_zhuangbei;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankRightBottom/BG/shejiao/group/Btn_gonghui").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_gonghui;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankRightBottom/BG/shejiao/group/Btn_haoyou").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_haoyou;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankRightBottom/BG/shejiao/group/Btn_rizhi").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_rizhi;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankRightBottom/BG/zhanshu/group/Btn_keji").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_keji;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        btn = base.transform.Find("TankRightBottom/BG/zhanshu/group/Btn_zhenxing").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_zhenxing;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        // 右下单选按钮
        DownBtnData downData = null;

        // Radio tabs store a DownBtnData and use SetInputDelegate for raw pointer events, unlike
        // the value-changed buttons above. Calling SetBtnValue right away starts the bg at frame 0
        // with the group hidden.
        btn = base.transform.Find("TankRightBottom/BG/zhanshu/ButtonInvisible").GetComponent(typeof(UIButton)) as UIButton;
        downData = new DownBtnData();
        downData.popbtn = btn.transform.parent.Find("group").GetComponent(typeof(PopBtnControl)) as PopBtnControl;
        downData.type = ETankRadioType.radio_zhanshu;
        downData.active = false;
        downData.bg = btn.transform.parent.Find("bg").GetComponent(typeof(PackedSprite)) as PackedSprite;
        downData.SetBtnValue();
        btn.Data = downData;
        btn.SetInputDelegate(tankRadioBtnInputDelegate);

        btn = base.transform.Find("TankRightBottom/BG/jiandui/ButtonInvisible").GetComponent(typeof(UIButton)) as UIButton;
        downData = new DownBtnData();
        downData.popbtn = btn.transform.parent.Find("group").GetComponent(typeof(PopBtnControl)) as PopBtnControl;
        downData.type = ETankRadioType.radio_jiandui;
        downData.active = false;
        downData.bg = btn.transform.parent.Find("bg").GetComponent(typeof(PackedSprite)) as PackedSprite;
        downData.SetBtnValue();
        btn.Data = downData;
        btn.SetInputDelegate(tankRadioBtnInputDelegate);

        // The ditu tab gets no popbtn, and SetBtnValue skips the group for it.
        btn = base.transform.Find("TankRightBottom/BG/ditu/ButtonInvisible").GetComponent(typeof(UIButton)) as UIButton;
        downData = new DownBtnData();
        downData.type = ETankRadioType.radio_ditu;
        downData.active = false;
        downData.bg = btn.transform.parent.Find("bg").GetComponent(typeof(PackedSprite)) as PackedSprite;
        downData.SetBtnValue();
        btn.Data = downData;
        btn.SetInputDelegate(tankRadioBtnInputDelegate);

        btn = base.transform.Find("TankRightBottom/BG/junguan/ButtonInvisible").GetComponent(typeof(UIButton)) as UIButton;
        downData = new DownBtnData();
        downData.popbtn = btn.transform.parent.Find("group").GetComponent(typeof(PopBtnControl)) as PopBtnControl;
        downData.type = ETankRadioType.radio_junguan;
        downData.active = false;
        downData.bg = btn.transform.parent.Find("bg").GetComponent(typeof(PackedSprite)) as PackedSprite;
        downData.SetBtnValue();
        btn.Data = downData;
        btn.SetInputDelegate(tankRadioBtnInputDelegate);

        btn = base.transform.Find("TankRightBottom/BG/shejiao/ButtonInvisible").GetComponent(typeof(UIButton)) as UIButton;
        downData = new DownBtnData();
        downData.popbtn = btn.transform.parent.Find("group").GetComponent(typeof(PopBtnControl)) as PopBtnControl;
        downData.type = ETankRadioType.radio_shejiao;
        downData.active = false;
        downData.bg = btn.transform.parent.Find("bg").GetComponent(typeof(PackedSprite)) as PackedSprite;
        downData.SetBtnValue();
        btn.Data = downData;
        btn.SetInputDelegate(tankRadioBtnInputDelegate);

        btn = base.transform.Find("TankRightBottom/BG/xitong/ButtonInvisible").GetComponent(typeof(UIButton)) as UIButton;
        downData = new DownBtnData();
        downData.popbtn = btn.transform.parent.Find("group").GetComponent(typeof(PopBtnControl)) as PopBtnControl;
        downData.type = ETankRadioType.radio_xitong;
        downData.active = false;
        downData.bg = btn.transform.parent.Find("bg").GetComponent(typeof(PackedSprite)) as PackedSprite;
        downData.SetBtnValue();
        btn.Data = downData;
        btn.SetInputDelegate(tankRadioBtnInputDelegate);

        // 收发三角
        btn = base.transform.Find("TankRightBottom/Btn").GetComponent(typeof(UIButton)) as UIButton;
        btn.Data = ETankBtnType.btn_triangle;
        btn.SetValueChangedDelegate(tankBtnDelegate);

        // buttonChat, btnActivity and btnNewPackage are public fields that must be set before
        // Awake; they are used here without a null check.
        buttonChat.Data = ETankBtnType.btn_chat;
        buttonChat.SetValueChangedDelegate(tankBtnDelegate);

        btnActivity.Data = ETankBtnType.btn_activity;
        btnActivity.SetValueChangedDelegate(tankBtnDelegate);

        btnNewPackage.Data = ETankBtnType.btn_getReward;
        btnNewPackage.SetValueChangedDelegate(tankBtnDelegate);

        // The activity button starts still on frame 0, and the new-package button starts visible
        // and sparkling.
        ControlBtnActivity(false);
        ControlBtnNewPackage(true, true);
    }

    /// <summary>
    /// When isSparkle is false, the animation is paused and rests on frame 0 so the button looks
    /// still. When true, animation 0 plays.
    /// </summary>
    public void ControlBtnActivity(bool isSparkle = false)
    {
        PackedSprite activityAnim = btnActivity.transform.Find("ButtonMessageAnim").GetComponent(typeof(PackedSprite)) as PackedSprite;

        if (isSparkle == false)
        {
            activityAnim.PauseAnim();
            activityAnim.SetFrame(0, 0);
        }
        else
        {
            activityAnim.PlayAnim(0);
        }
    }

    /// <summary>
    /// Visibility, set by scale, and sparkle are independent. The animation state is applied even
    /// when the button is hidden.
    /// </summary>
    public void ControlBtnNewPackage(bool isVisible, bool isSparkle)
    {
        if (isVisible == true)
        {
            btnNewPackage.transform.localScale = Vector3.one;

        }
        else
        {
            btnNewPackage.transform.localScale = Vector3.zero;
        }

        PackedSprite packageAnim = btnNewPackage.transform.Find("ButtonMessageAnim").GetComponent(typeof(PackedSprite)) as PackedSprite;

        if (isSparkle == false)
        {
            packageAnim.PauseAnim();
            packageAnim.SetFrame(0, 0);
        }
        else
        {
            packageAnim.PlayAnim(0);
        }
        
    }

    /// <summary>
    /// Null until InitBattleBtns has created the Zhanyi button.
    /// </summary>
    public UIButton BtnZhanyi
    {
        get
        {
            return this.btnZhanyi;
        }
    }

    /// <summary>
    /// 点击回调
    /// </summary>
    /// <param name="obj"></param>
    private void tankBtnDelegate(IUIObject obj)
    {
        //类关闭之前打开的窗口
        if (currSelectBtn != null)
        {
            currSelectBtn.active = false;
            currSelectBtn.SetBtnValue();
        }


        Debug.Log(obj.name);
        // Data was stored as a boxed ETankBtnType in InitTankSprite. The cast throws for any other
        // type.
        ETankBtnType btnType = (ETankBtnType)((IEZDragDrop)obj).Data;
        switch (btnType)
        {
            case ETankBtnType.btn_activity:
                #region 活动
                // InitializeGUI runs on the new window before PanelStyle is set, so the style
                // applies to a loaded panel.
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIActivity>((gui) =>
                {
                    gui.InitializeGUI();
                    gui.PanelStyle = GUIActivity.EPanelStyle.Activity;
                });
                #endregion
                break;
            case ETankBtnType.btn_getReward:
                #region 领奖
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIActivity>((gui) =>
                {
                    gui.InitializeGUI();
                    gui.PanelStyle = GUIActivity.EPanelStyle.GetReward;
                });
                #endregion
                break;
            case ETankBtnType.btn_chat:
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIChat>((gui) =>
                {
                    gui.SetVisible(true);
                });
                break;
            case ETankBtnType.btn_duihuang://兑换界面
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIIngotEx>(null);
                break;
            case ETankBtnType.btn_gonghui:
                NetSender.Instance.RequestFactionMemberInfo();
                break;
            case ETankBtnType.btn_gongji:
                #region 战役
                // While a sweep is running, the sweep window opens instead. Otherwise the
                // radar-scan overlay is shown on iOS and Android only, and the copy list for the
                // current port is requested.
                if (!Singleton<Globals>.Instance.MCopySweepManager.IsSweeping)
                {
                    if (GameSystemInfo.IsIPhonePlatform || GameSystemInfo.IsAndroindPlatform)
                    {
                        GUIRadarScan gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIRadarScan>();
                        if (gui != null)
                        {
                            gui.SetVisible(true);
                        }
                    }
                    int playerId = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                    int portId = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.PortID;
                    NetSender.Instance.RequestCopyList(playerId, portId);
                    isAccessFormZhanyi = true;
                }
                else
                {
                    Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUICopySweep>((gui) => { });
                }
                #endregion
                break;
            case ETankBtnType.btn_return://退出战斗
                #region 返回港湾
                // In the dock state the player returns at once; GUITaskTrack's y is reset to 0
                // before the state switch. In any other state a confirmation dialog is shown
                // first.
                if (Singleton<GameStatusManager>.Instance.GetStatus() == GameState.GAME_STATE_PLAYER_DOCK)
                {
                    GUITaskTrack gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITaskTrack>();
                    if (gui != null)
                    {
                        gui.transform.localPosition = new Vector3(gui.transform.localPosition.x, 0, gui.transform.localPosition.z);
                    }
                    Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_PORT);
                }
                else
                {
                    // The dialog set-up passes the copy's hold-monster count to the EXIT_COPY
                    // dialog and pauses the copy status while it is open. Outside a copy the count
                    // stays 0.
                    Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((gui) =>
                    {
                        int failedCopy = 0;
                        if (Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_COPY)
                        {
                            failedCopy = Singleton<GameStatusManager>.Instance.MCopyStatus.GetHoldMonsterList().Count;
                        }
                        gui.SetTextAnchor(ETextAnchor.MiddleCenter);
                        gui.SetDialogType(EDialogType.EXIT_COPY, failedCopy);
                        if (Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_COPY)
                        {
                            Singleton<GameStatusManager>.Instance.MCurrentGameStatus.Pause();
                        }
                        if (Singleton<GameStatusManager>.Instance._pCopyStatus.isRequestEnterBattle || Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_BATTLE)
                        {
                            return;
                        }
                    },
                    EDialogStyle.DialogOkCancel, () =>
                    {
                        // Runs on OK. It requests entry to the current port, then resets the
                        // loading window to progress 0 with REQUEST_CHANGE_SCENE and ENTER_PORT,
                        // and logs an InterruptCopy statistic with the current copy ID.
                        int playerId = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                        int portId = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.PortID;
                        NetSender.Instance.RequestEnterPort(playerId, portId);

                        GUILoading gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUILoading>();
                        if (null != gui)
                        {
                            gui.SetVisible(true);
                            gui.Progress = 0.0f;
                            gui.MLoadingState = LoadingState.REQUEST_CHANGE_SCENE;
                            gui.LoadingType = GUILoading.ELoadingType.ENTER_PORT;
                        }
                        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.InterruptCopy, "CopyID", Singleton<Globals>.Instance.MGameDataManager.MCurrentCopyData.MCopyBasicData.CopyID);

                    });
                }
                #endregion
                break;
            case ETankBtnType.btn_haoyou:
                #region 好友
                // If the friend list is not loaded yet, only a request is sent and no window opens
                // here. If it is loaded, GUIFriend opens and refreshes.
                if (Singleton<Globals>.Instance.MGameDataManager.GetFriendDataList() == null)
                {
                    NetSender.Instance.RequestFriendList();
                }
                else
                {
                    Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIFriend>((gui) =>
                    {
                        gui.UpdateData(true);
                    });
                }
                #endregion
                break;
            case ETankBtnType.btn_jianchuan://船舰界面
                #region 舰船
                // The radar-scan overlay covers the wait for window creation and is hidden again
                // in the creation callback.
                GUIRadarScan.Show();
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIShipInfo>((gui) =>
                {
                    gui.UpdateData();
                    GUIRadarScan.Hide();
                });
                #endregion
                break;
            case ETankBtnType.btn_junhun:
                #region 军魂
                GUIRadarScan.Show();
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIJunHun>((gui) =>
                {
                    gui.InitJunHunGeneral();
                    gui.UpdateData();
                });
                #endregion
                break;
            case ETankBtnType.btn_junxian:
                #region 军衔
                int playerIdd = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                NetSender.Instance.RequestRankInfo(playerIdd);
                #endregion
                break;
            case ETankBtnType.btn_keji://科技界面
                #region 科技
                NetSender.Instance.RequestGetTechnology();
                #endregion
                break;
            case ETankBtnType.btn_peiyang://军官界面
                #region 培养
                GUIRadarScan.Show();
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIGeneralInfo>((gui) =>
                {
                    gui.SetVisible(true);
                    gui.SetChildPanelVisible(GUIGeneralInfo.ChildPanelType.GLMain, true);
                    gui.SetChildPanelVisible(GUIGeneralInfo.ChildPanelType.GLTrain, true);
                    GUIRadarScan.Hide();
                });
                #endregion
                break;
            case ETankBtnType.btn_playerName:
                break;
            // Sends the same two store requests as btn_shangcheng and btn_zuanshi. The only
            // difference is which static GUIVipStore flag is set: OpenVIPCharge here, OpenRecharge
            // there.
            case ETankBtnType.btn_VIP:
                #region VIP
                GUIRadarScan.Show();
                NetSender.Instance.RequestVipStoreRechargeInfo();
                NetSender.Instance.RequestVipStoreGameItems();
                GUIVipStore.OpenVIPCharge = true;
                #endregion
                break;
            case ETankBtnType.btn_port:
                #region 港口信息
                NetSender.Instance.RequestPortInfo(Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID);
                #endregion
                break;
            case ETankBtnType.btn_qianghua://强化界面
                #region 强化
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIReinforce>((gui) =>
                {
                    gui.SetVisible(true);
                });
                #endregion
                break;
            case ETankBtnType.btn_rizhi:
                #region 日志
                NetSender.Instance.RequestServerStaticticsRank();
                GUIRadarScan.Show();
                #endregion
                break;
            case ETankBtnType.btn_shangcheng:
                #region 商城
                GUIRadarScan.Show();
                NetSender.Instance.RequestVipStoreRechargeInfo();
                NetSender.Instance.RequestVipStoreGameItems();
                GUIVipStore.OpenRecharge = true;
                #endregion
                break;
            case ETankBtnType.btn_shezhi:
                #region 设置
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIConfig>(null);
                #endregion
                break;
            case ETankBtnType.btn_yaoji://药剂
                #region 药剂
                GUIRadarScan.Show();
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIGeneralInfo>((gui) =>
                {
                    gui.SetVisible(true);
                    gui.SetChildPanelVisible(GUIGeneralInfo.ChildPanelType.GLMain, true);
                    gui.SetChildPanelVisible(GUIGeneralInfo.ChildPanelType.GLPotion, true);
                    GUIRadarScan.Hide();
                });
                #endregion
                break;
            case ETankBtnType.btn_youliao:
                #region 购买油
                NetSender.Instance.RequestOilPrice();
                #endregion
                break;
            case ETankBtnType.btn_zhanghu:
                break;
            case ETankBtnType.btn_zhenxing://阵型界面
                #region 阵型
                // The overlay is shown only on mobile platforms, but Hide is called in the
                // callback on every platform.
                if (GameSystemInfo.IsIPhonePlatform || GameSystemInfo.IsAndroindPlatform)
                {
                    GUIRadarScan.Show();
                }
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIFormation>((gui) =>
                {
                    gui.InitFormationRadioData();
                    GUIRadarScan.Hide();
                });
                #endregion

                break;
            case ETankBtnType.btn_zhizao://建造
                #region 建船
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUINewCard>((gui) =>
                {
                    gui.UpdateData();
                });
                #endregion
                break;
            case ETankBtnType.btn_zhuangbei://船配置
                #region 配置
                GUIRadarScan.Show();
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIGeneralInfo>((gui) =>
                {
                    gui.UpdateData();
                    GUIRadarScan.Hide();
                });
                #endregion
                break;
            case ETankBtnType.btn_zuanshi:
                #region 充值

                GUIRadarScan.Show();
                NetSender.Instance.RequestVipStoreRechargeInfo();
                NetSender.Instance.RequestVipStoreGameItems();
                GUIVipStore.OpenRecharge = true;
                #endregion
                break;
            // The triangle click is passed on with its own IUIObject so ControlTankBottomBar can
            // disable and rotate that button.
            case ETankBtnType.btn_triangle:
                Debug.Log("triangle ");
                ControlTankBottomBar(obj);
                break;
        }

    }

    private void tankRadioBtnInputDelegate(ref POINTER_INFO ptr)
    {
        // targetObj is cast to UIButton. Anything that is not a button is dropped by the null
        // check.
        UIButton btn = (UIButton)ptr.targetObj;
        if (btn == null)
        {
            return;
        }

        // The button must carry a DownBtnData; any other Data becomes null here and the PRESS
        // branch would throw.
        DownBtnData data = btn.Data as DownBtnData;

        // Only PRESS acts. Taps and releases are ignored, so the tab responds on touch-down.
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.PRESS:
                {
                    // Pressing the tab that is already open closes it, which makes the tab a
                    // toggle.
                    if (data.active)
                    {
                        data.active = false;
                        data.SetBtnValue();
                    }
                    else
                    {
                        // Closes the previously open tab before this one becomes current, so at
                        // most one group is open at a time.
                        if (currSelectBtn != null)
                        {
                            currSelectBtn.active = false;
                            currSelectBtn.SetBtnValue();
                        }
                        currSelectBtn = data;

                        // Ditu and xitong never stay highlighted. Ditu sets active back to false
                        // and requests the map; xitong leaves active false and opens config. Only
                        // the other tabs set active to true, and all of them go through the
                        // SetBtnValue call below.
                        if (data.type == ETankRadioType.radio_ditu)
                        {
                            #region 地图
                            currSelectBtn.active = false;
                            GUIRadarScan.Show();
                            int playerId = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                            NetSender.Instance.RequestMapInfo(playerId);
                            #endregion
                        }
                        else if (data.type == ETankRadioType.radio_xitong)
                        {
                            #region  设置系统
                            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIConfig>(null);
                            #endregion
                        }
                        else
                        {
                            currSelectBtn.active = true;
                        }
                        currSelectBtn.SetBtnValue();
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 收发
    /// </summary>
    /// <param name="obj"></param>
    private void ControlTankBottomBar(IUIObject obj)
    {
        //类关闭之前打开的窗口
        if (currSelectBtn != null)
        {
            // Collapses any open tab before the panel moves, so no group is left floating
            // off-panel.
            currSelectBtn.active = false;
            currSelectBtn.SetBtnValue();
        }



        // The triangle's collider is disabled until the move completes, so a second tap cannot
        // start a competing tween.
        obj.gameObject.collider.enabled = false;
        flag_tank_triangle_open = !flag_tank_triangle_open;

        //位置
        GameObject container = base.transform.Find("TankRightBottom/BG").gameObject;
        Vector3 v = container.transform.position;

        GameObject point_open = base.transform.Find("TankRightBottom/point_open").gameObject;
        Vector3 pv = point_open.transform.position;

        GameObject point_close = base.transform.Find("TankRightBottom/point_close").gameObject;
        Vector3 pv2 = point_close.transform.position;
        //定位
        Vector3 pos = Vector3.zero;
        Vector3 rota = Vector3.zero;

        // The panel slides to the x of point_open or point_close and keeps its current y and z.
        // The closed state also turns the triangle by 180 degrees.
        float time = 0.8f;
        if (flag_tank_triangle_open)
        {
            pos = new Vector3(pv.x, v.y, v.z);
            rota = Vector3.zero;
        }
        else
        {
            pos = new Vector3(pv2.x, v.y, v.z);
            rota = new Vector3(0f, 0f, 180f);
        }

        // Blocks all UI input for the 0.8 s slide. The completion callback re-enables both the
        // triangle collider and input.
        UIManager uiManager = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform.Find("UIManager").GetComponent(typeof(UIManager)) as UIManager;

        uiManager.blockInput = true;
        iTween.MoveTo(container, iTween.Hash("position", pos, "easetype", iTween.EaseType.easeOutExpo, "Time", time), null, (iTween.EventDelegate)delegate()
        {

            obj.gameObject.collider.enabled = true;
            uiManager.blockInput = false;
        });

        // Time 0 makes the triangle's rotation apply instantly, while the panel eases over 0.8 s.
        iTween.RotateTo(obj.gameObject, iTween.Hash("rotation", rota, "time", 0, "easetype", iTween.EaseType.easeOutExpo));
    }

    private void SetButtonUpDelegate()
    {
    }

    public void SetUISceneStatus(ESceneType sceneType)
    {
        // PORT shows Btn_gongji and hides Btn_return, and COPY and DOCK do the opposite. Both
        // branches refresh the reward badges first.
        GameObject btnPortRight = base.transform.Find("TankLeftBottom/Btn_gongji").gameObject;
        GameObject btnCopyLeft = base.transform.Find("TankLeftBottom/Btn_return").gameObject;
        switch (sceneType)
        {
            // Destroys any ship health bars and writes the current port's name on the port button.
            case ESceneType.PORT:
                {
                    RefreshXiaodian();

                    btnPortRight.transform.localScale = Vector3.one;
                    btnCopyLeft.transform.localScale = Vector3.zero;
                    ControlShipBlood(false);
                    SpriteText btnZhanyiName = base.transform.Find("TankRightTop/Btn_port/SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;
                    btnZhanyiName.Text = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.BasicData.PortName;

                    break;
                }
            // Only COPY rebuilds the bars. DOCK leaves existing bars, and the port name, as they
            // were.
            case ESceneType.COPY:
            case ESceneType.DOCK:
                {
                    RefreshXiaodian();

                    btnPortRight.transform.localScale = Vector3.zero;
                    btnCopyLeft.transform.localScale = Vector3.one;
                    if (sceneType == ESceneType.COPY)
                    {
                        ControlShipBlood(true);
                        SpriteText btnZhanyiName = base.transform.Find("TankRightTop/Btn_port/SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;
                        btnZhanyiName.Text = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.BasicData.PortName;
                    }
                    break;
                }
        }
    }

    private void SetRankIcon(int rankLevel)
    {
        PackedSprite rank1 = base.transform.Find("TankLeftTop/Btn_junxian/RankIcon1").GetComponent(typeof(PackedSprite)) as PackedSprite;
        PackedSprite rank2 = base.transform.Find("TankLeftTop/Btn_junxian/RankIcon2").GetComponent(typeof(PackedSprite)) as PackedSprite;
        PackedSprite rank3 = base.transform.Find("TankLeftTop/Btn_junxian/RankIcon3").GetComponent(typeof(PackedSprite)) as PackedSprite;


        SetRankIconImpl(rankLevel, rank1, rank2, rank3);
    }

    /// <summary>
    /// Plays the camp animation only if the sprite defines it; otherwise the current frame stays.
    /// Any CampID other than the two powers gets the neutral icon.
    /// </summary>
    public static void SetCampIcon(CampType campID, PackedSprite icon)
    {
        if (campID == CampType.ALLIED_POWERS)
        {
            if (icon.GetAnim("CampAllianceIcon") != null)
            {
                icon.PlayAnim("CampAllianceIcon");
            }
        }
        else if (campID == CampType.AXIS_POWSERS)
        {
            if (icon.GetAnim("CampAxisIcon") != null)
            {
                icon.PlayAnim("CampAxisIcon");
            }
        }
        else
        {
            if (icon.GetAnim("CampNeutralIcon") != null)
            {
                icon.PlayAnim("CampNeutralIcon");
            }

        }
    }

    /// <summary>
    /// Looks the level up in RankConfig and plays the three icon animations named there. An unknown
    /// level returns early and leaves the icons unchanged.
    /// </summary>
    public static void SetRankIconImpl(int rankLevel, PackedSprite rank1, PackedSprite rank2, PackedSprite rank3)
    {
        RankConfig rankAnimconfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<RankConfig>();
        if (rankAnimconfig._mRankElementList.ContainsKey(rankLevel) == false)
        {
            return;
        }
        RankConfig.RankElement element = rankAnimconfig._mRankElementList[rankLevel];
        rank1.PlayAnim(element.RankIcon1);
        rank2.PlayAnim(element.RankIcon2);
        rank3.PlayAnim(element.RankIcon3);
    }

    /// <summary>
    /// Slides five pieces together: the bottom list and left background along x, the left list and
    /// its background along y, and the rudder rotating to -90 when shown or 0 when hidden.
    /// </summary>
    private void MoveScrollListDownLeft(bool is2Show, float delay, bool MoveWithoutTime)
    {
        float listShowX = base.transform.Find("ScrollListVisiblePoint").transform.position.x;
        float listHideX = base.transform.Find("ScrollListInvisiblePoint").transform.position.x;
        float leftbgShowX = base.transform.Find("FunctionBGLeftVisiblePoint").transform.position.x;
        float leftbgHideX = base.transform.Find("FunctionBGLeftInVisiblePoint").transform.position.x;

        Vector3 showRotationValue = new Vector3(0, 0, -90);
        Vector3 hideRotationValue = new Vector3(0, 0, -0);
        float actionTime = .6f;

        float fancytime = .15f;
        // MoveWithoutTime zeroes durations and delays so everything snaps into place, for example
        // when restoring layout without animation.
        if (MoveWithoutTime)
        {
            actionTime = 0;
            fancytime = 0;
            delay = 0;
        }

        // The rudder is disabled until the bottom list's tween completes, so toggles cannot
        // overlap.
        buttonRudder.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        if (is2Show)
        {

            // When showing, the backgrounds start at delay and the lists at delay + 0.15. With
            // delay 0.2, the backgrounds move at 0.2 s and the lists at 0.35 s. Hiding reverses
            // the order, so lists leave before their backgrounds.
            iTween.MoveTo(scrollListBottom.gameObject,
               iTween.Hash(
                   "position", new Vector3(listShowX, prScrollDownVec.y, prScrollDownVec.z),
                   "easetype", iTween.EaseType.easeOutExpo, "Time", actionTime, "Delay", delay + fancytime),
               null,
               new iTween.EventDelegate(
                   () =>
                   {
                       buttonRudder.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                   })
               );

            iTween.RotateTo(packedRudder.gameObject, iTween.Hash("rotation", showRotationValue, "time", actionTime, "Delay", delay, "easetype", iTween.EaseType.easeOutExpo));

            iTween.MoveTo(functionBtnBGLeft.gameObject,
                iTween.Hash("position",
                new Vector3(leftbgShowX, functionBtnBGLeft.transform.position.y, functionBtnBGLeft.transform.position.z),
                "easetype", iTween.EaseType.easeOutExpo, "Time", actionTime, "Delay", delay), null, null);

            iTween.MoveTo(leftScrollList.gameObject,
               iTween.Hash(
                   "position", new Vector3(leftScrollList.transform.position.x, leftScrollVisiblePoint.transform.position.y, leftScrollList.transform.position.z),
                   "easetype", iTween.EaseType.easeOutExpo, "Time", actionTime, "Delay", delay + fancytime),
               null,
               null
               );

            iTween.MoveTo(leftBG.gameObject,
                iTween.Hash(
                    "position", new Vector3(leftBG.transform.position.x, leftBGVisiblePoint.transform.position.y, leftBG.transform.position.z),
                    "easetype", iTween.EaseType.easeOutExpo, "Time", actionTime, "Delay", delay),
                null,
                null
                );
        }
        else
        {
            // The rudder is re-enabled when this bottom-list tween completes, as in the show
            // branch.
            iTween.MoveTo(scrollListBottom.gameObject,
               iTween.Hash(
                   "position", new Vector3(listHideX, prScrollDownVec.y, prScrollDownVec.z),
                   "easetype", iTween.EaseType.easeOutExpo, "Time", actionTime, "Delay", delay),
               null,
               new iTween.EventDelegate(
                   () =>
                   {
                       buttonRudder.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                   }));
            iTween.RotateTo(packedRudder.gameObject, iTween.Hash("rotation", hideRotationValue, "time", actionTime, "Delay", delay, "easetype", iTween.EaseType.easeOutExpo));

            iTween.MoveTo(functionBtnBGLeft.gameObject,
                iTween.Hash("position",
                new Vector3(leftbgHideX, functionBtnBGLeft.transform.position.y, functionBtnBGLeft.transform.position.z),
                "easetype", iTween.EaseType.easeOutExpo, "Time", actionTime, "Delay", delay + fancytime), null, null);

            iTween.MoveTo(leftScrollList.gameObject,
               iTween.Hash(
                   "position", new Vector3(leftScrollList.transform.position.x, leftScrollInvisiblePoint.transform.position.y, leftScrollList.transform.position.z),
                   "easetype", iTween.EaseType.easeOutExpo, "Time", actionTime, "Delay", delay),
               null,
               null
               );

            iTween.MoveTo(leftBG.gameObject,
                iTween.Hash(
                    "position", new Vector3(leftBG.transform.position.x, leftBGInvisiblePoint.transform.position.y, leftBG.transform.position.z),
                    "easetype", iTween.EaseType.easeOutExpo, "Time", actionTime, "Delay", delay + fancytime),

                null,
                null
                );
        }
    }

    /// <summary>
    /// Slides the Ditu, Jingji and Zhanyi buttons and the right background. The buttons must
    /// already exist from InitBattleBtns.
    /// </summary>
    private void MoveListRight(bool is2Show, float delay, bool MoveWithoutTime)
    {
        float timeAction = .5f;
        float timefancy = .1f;
        if (MoveWithoutTime)
        {
            timeAction = 0f;
            timefancy = 0;
            delay = 0;
        }
        float backBGRightShow = base.transform.Find("FunctionBGRightVisiblePoint").position.x;
        float backBGRightHide = base.transform.Find("FunctionBGRightInVisiblePoint").position.x;
        float backBtnRightHide = base.transform.Find("FunctionBtnRightInVisiblePoint").position.x;

        float pointDituShowX = base.transform.Find("DituVisiblePoint").position.x;

        float pointJingjiShowX = base.transform.Find("JingjiVisiblePoint").position.x;

        float pointZhanyiShowX = base.transform.Find("ZhanyiVisiblePoint").position.x;

        // buttonPortLeave is disabled for the whole tween. It comes back as ACTIVE after showing
        // and NORMAL after hiding.
        buttonPortLeave.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        if (is2Show)
        {
            packedPortLeave.PlayAnim("Active");
            iTween.MoveTo(functionBtnBGRight.gameObject,
                iTween.Hash(
                    "position", new Vector3(backBGRightShow, functionBtnBGRight.transform.position.y, functionBtnBGRight.transform.position.z),
                    "easetype", iTween.EaseType.easeOutExpo, "Time", timeAction, "Delay", delay),

                null, null);

            iTween.MoveTo(btnDitu.gameObject,
                iTween.Hash(
                    "position", new Vector3(pointDituShowX, btnDitu.transform.position.y, btnDitu.transform.position.z),
                    "easetype", iTween.EaseType.easeOutExpo, "Time", timeAction, "Delay", delay + timefancy),

                null, null);

            iTween.MoveTo(btnJingji.gameObject,
                iTween.Hash(
                    "position", new Vector3(pointJingjiShowX, btnJingji.transform.position.y, btnJingji.transform.position.z),
                    "easetype", iTween.EaseType.easeOutExpo, "Time", timeAction, "Delay", delay + timefancy * 2),

                null, null);

            // When showing, the buttons are staggered by 0.1 s: background at delay, Ditu +0.1,
            // Jingji +0.2, Zhanyi +0.3. Zhanyi finishes last, so its completion re-enables the
            // leave button.
            iTween.MoveTo(btnZhanyi.gameObject,
                iTween.Hash(
                    "position", new Vector3(pointZhanyiShowX, btnZhanyi.transform.position.y, btnZhanyi.transform.position.z),
                    "easetype", iTween.EaseType.easeOutExpo, "Time", timeAction, "Delay", delay + timefancy * 3),

                null, new iTween.EventDelegate(
                    () =>
                    {
                        buttonPortLeave.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
                    })
                );
        }
        else
        {
            packedPortLeave.PlayAnim("Normal");
            // Hiding runs the stagger in reverse: Zhanyi at delay, Jingji +0.1, Ditu +0.2,
            // background +0.3. All three buttons go to the same hidden x.
            iTween.MoveTo(functionBtnBGRight.gameObject,
                iTween.Hash(
                    "position", new Vector3(backBGRightHide, functionBtnBGRight.transform.position.y, functionBtnBGRight.transform.position.z),
                    "easetype", iTween.EaseType.easeOutExpo, "Time", timeAction, "Delay", delay + timefancy * 3),

                null,
                 new iTween.EventDelegate(
                    () =>
                    {
                        buttonPortLeave.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                    })
                );

            iTween.MoveTo(btnDitu.gameObject,
                iTween.Hash(
                    "position", new Vector3(backBtnRightHide, btnDitu.transform.position.y, btnDitu.transform.position.z),
                    "easetype", iTween.EaseType.easeOutExpo, "Time", timeAction, "Delay", delay + timefancy * 2),

                null, null);

            iTween.MoveTo(btnJingji.gameObject,
                iTween.Hash(
                    "position", new Vector3(backBtnRightHide, btnJingji.transform.position.y, btnJingji.transform.position.z),
                    "easetype", iTween.EaseType.easeOutExpo, "Time", timeAction, "Delay", delay + timefancy),

                null, null);

            iTween.MoveTo(btnZhanyi.gameObject,
                iTween.Hash(
                    "position", new Vector3(backBtnRightHide, btnZhanyi.transform.position.y, btnZhanyi.transform.position.z),
                    "easetype", iTween.EaseType.easeOutExpo, "Time", timeAction, "Delay", delay),

                null, null);

        }
    }

    /// <summary>
    /// The overloads default visibleType to Auto and MoveWithoutTime to false.
    /// </summary>
    public void DownListMoveControl(EScrollListType type)
    {
        DownListMoveControl(type, EScrollListVisibleType.Auto);
    }

    public void DownListMoveControl(EScrollListType type, bool MoveWithoutTime)
    {
        DownListMoveControl(type, EScrollListVisibleType.Auto, MoveWithoutTime);
    }

    public void DownListMoveControl(EScrollListType type, EScrollListVisibleType visibleType)
    {
        DownListMoveControl(type, visibleType, false);
    }

    /// <summary>
    /// Visible and Invisible are no-ops when the list is already in that state. Note that
    /// isScrollDownShow starts true, so the first Auto call for ListLeft hides it.
    /// </summary>
    public void DownListMoveControl(EScrollListType type, EScrollListVisibleType visibleType, bool MoveWithoutTime)
    {
        switch (type)
        {
            case EScrollListType.ListLeft:

                switch (visibleType)
                {
                    case EScrollListVisibleType.Visible:
                        if (isScrollDownShow)
                        {
                            return;
                        }
                        break;
                    case EScrollListVisibleType.Invisible:
                        if (!isScrollDownShow)
                        {
                            return;
                        }
                        break;
                }


                // If the right group is out when the left opens, the right hides at 0 s and the
                // left shows after 0.2 s, so they do not overlap. Example: isBtnRightShow is true
                // and ListLeft Auto is called; isScrollDownShow becomes true, the right hides at
                // once and the left arrives 0.2 s later.
                isScrollDownShow = !isScrollDownShow;
                if (isScrollDownShow)
                {
                    if (isBtnRightShow)
                    {
                        isBtnRightShow = false;
                        MoveListRight(isBtnRightShow, 0, MoveWithoutTime);
                        MoveScrollListDownLeft(isScrollDownShow, 0.2f, MoveWithoutTime);
                    }
                    else
                    {
                        MoveScrollListDownLeft(isScrollDownShow, 0, MoveWithoutTime);
                    }
                }
                else
                {
                    MoveScrollListDownLeft(isScrollDownShow, 0, MoveWithoutTime);
                }

                break;
            case EScrollListType.ListRight:
                switch (visibleType)
                {
                    case EScrollListVisibleType.Visible:
                        if (isBtnRightShow)
                        {
                            return;
                        }
                        break;
                    case EScrollListVisibleType.Invisible:
                        if (!isBtnRightShow)
                        {
                            return;
                        }
                        break;
                }


                // Mirrors the ListLeft branch. Opening the right group while the bottom list is
                // out hides the list at 0 s and shows the right buttons after 0.2 s.
                isBtnRightShow = !isBtnRightShow;
                if (isBtnRightShow)
                {
                    if (isScrollDownShow)
                    {
                        isScrollDownShow = false;
                        MoveListRight(isBtnRightShow, .2f, MoveWithoutTime);
                        MoveScrollListDownLeft(isScrollDownShow, 0, MoveWithoutTime);
                    }
                    else
                    {
                        MoveListRight(isBtnRightShow, 0, MoveWithoutTime);
                    }
                }
                else
                {
                    MoveListRight(isBtnRightShow, 0, MoveWithoutTime);
                }
                break;
        }
    }

    /// <summary>
    /// Adds bottom buttons for ordinals 0–9 in order, skipping types already listed, so a second
    /// call adds nothing.
    /// </summary>
    public void InitDownListButton()
    {
        for (int i = 0; i < FunctionBtnMaxCount; i++)
        {
            if (prListFuncBtnDown.Contains((EFunctionButtonType)i))
            {
                continue;
            }
            FunctionButtonData data = new FunctionButtonData();
            data._btnTeachType = FunctionButtonData.BtnTeachType.isAlreadyTeach;
            data.functionBtnType = (EFunctionButtonType)i;
            prListFuncBtnDown.Add(data.functionBtnType);
            AddBottomBtn2ScrollList(data);
        }
    }


    private void InitBattleBtns()
    {

        // Each battle button is cloned from buttonInvisible, parked at the hidden right marker and
        // scaled by the window ratios; MoveListRight later slides it in. Each carries
        // FunctionButtonData, so FunctionBtnInputDelegate handles it.
        FunctionButtonData data = new FunctionButtonData();
        //ditu
        btnDitu = Instantiate(buttonInvisible) as UIButton;
        btnDitu.name = "btnDitu";
        btnDitu.SetInputDelegate(FunctionBtnInputDelegate);
        btnDitu.transform.parent = base.transform;

        btnDitu.transform.localPosition = base.transform.Find("FunctionBtnRightInVisiblePoint").transform.localPosition;

        btnDitu.transform.localScale = new Vector3(Singleton<Globals>.Instance.MGUIManager.windowFormWRatio, Singleton<Globals>.Instance.MGUIManager.windowFormHRatio, 1f);

        // The initial animation names use the fixed CN suffix. Pressing one of these buttons makes
        // FunctionBtnInputDelegate append the current language instead, for example "DituENActive"
        // for language 1.
        PackedSprite spriteNameDitu = Instantiate(functionButtonSpritePreb) as PackedSprite;
        spriteNameDitu.name = "DituCN";
        spriteNameDitu.transform.parent = btnDitu.transform;
        spriteNameDitu.transform.localPosition = Vector3.zero;
        spriteNameDitu.transform.localScale = Vector3.one;
        spriteNameDitu.PlayAnim("DituCN");
        data.packedBtn = spriteNameDitu;
        data.functionBtnType = EFunctionButtonType.Ditu;
        btnDitu.Data = data;

        //jingji
        data = new FunctionButtonData();
        btnJingji = Instantiate(buttonInvisible) as UIButton;
        btnJingji.name = "btnJingji";
        btnJingji.SetInputDelegate(FunctionBtnInputDelegate);
        btnJingji.transform.parent = base.transform;
        btnJingji.transform.localPosition = base.transform.Find("FunctionBtnRightInVisiblePoint").transform.localPosition;
        btnJingji.transform.localScale = new Vector3(Singleton<Globals>.Instance.MGUIManager.windowFormWRatio, Singleton<Globals>.Instance.MGUIManager.windowFormHRatio, 1f);

        spriteNameDitu = Instantiate(functionButtonSpritePreb) as PackedSprite;
        spriteNameDitu.name = "JingjiCN";
        spriteNameDitu.transform.parent = btnJingji.transform;
        spriteNameDitu.transform.localPosition = Vector3.zero;
        spriteNameDitu.transform.localScale = Vector3.one;
        spriteNameDitu.PlayAnim("JingjiCN");
        data.packedBtn = spriteNameDitu;
        data.functionBtnType = EFunctionButtonType.Jingji;
        btnJingji.Data = data;

        //zhanyi
        data = new FunctionButtonData();
        btnZhanyi = Instantiate(buttonInvisible) as UIButton;
        btnZhanyi.name = "btnZhanyi";
        btnZhanyi.SetInputDelegate(FunctionBtnInputDelegate);
        btnZhanyi.transform.parent = base.transform;
        btnZhanyi.transform.localPosition = base.transform.Find("FunctionBtnRightInVisiblePoint").transform.localPosition;
        btnZhanyi.transform.localScale = new Vector3(Singleton<Globals>.Instance.MGUIManager.windowFormWRatio, Singleton<Globals>.Instance.MGUIManager.windowFormHRatio, 1f);

        spriteNameDitu = Instantiate(functionButtonSpritePreb) as PackedSprite;
        spriteNameDitu.name = "ZhanyiCN";
        spriteNameDitu.transform.parent = btnZhanyi.transform;
        spriteNameDitu.transform.localPosition = Vector3.zero;
        spriteNameDitu.transform.localScale = Vector3.one;
        spriteNameDitu.PlayAnim("ZhanyiCN");
        data.packedBtn = spriteNameDitu;
        data.functionBtnType = EFunctionButtonType.Zhanyi;
        btnZhanyi.Data = data;
    }

    /// <summary>
    /// Builds one list item: a container holding a cloned invisible button, with the name sprite as
    /// a child.
    /// </summary>
    private void AddBottomBtn2ScrollList(FunctionButtonData btnData)
    {
        GameObject containerGo = new GameObject("Container");
        containerGo.name = "Container" + btnData.functionBtnType;
        UIListItemContainer container = containerGo.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;

        UIButton btn = Instantiate(buttonInvisible) as UIButton;
        btn.name = "ButtonInvisible";
        btn.SetInputDelegate(FunctionBtnInputDelegate);

        container.MakeChild(btn.gameObject);

        // The 45-unit x offset is scaled by widthRatio, whereas CreateLeftBtn uses an unscaled 45.
        btn.transform.localPosition = new Vector3(45 * Singleton<Globals>.Instance.MGUIManager.widthRatio, 0, 0);

        PackedSprite spriteName = Instantiate(functionButtonSpritePreb) as PackedSprite;
        spriteName.name = "BottomListButtonSprite";
        spriteName.transform.parent = btn.transform;
        spriteName.transform.localPosition = new Vector3(0, 0, -0.1f);
        btnData.packedBtn = spriteName;

        // Appending the enum uses its name, so Keji with language 0 plays "KejiCN".
        string animName = btnData.functionBtnType.ToString() + (ELanguageType)Singleton<Globals>.Instance.MDataTableManager.MCurrentLanguage;
        spriteName.PlayAnim(animName);

        btn.Data = btnData;
        btnData.isInScrollList = true;

        // Both branches add the item. A teach entry is downgraded to isAlreadyTeach once added, so
        // it is only the scroll target for the rebuild in progress.
        if (btnData._btnTeachType == FunctionButtonData.BtnTeachType.isAlreadyTeach)
        {
            scrollListBottom.AddItem(container);
        }
        else
        {
            btnData._btnTeachType = FunctionButtonData.BtnTeachType.isAlreadyTeach;
            scrollListBottom.AddItem(container);
        }
    }

    /// <summary>
    /// Both arguments are required; a null or empty list or teach name returns without changes.
    /// </summary>
    public void NewPlayerTeachFuncBtn(List<string> listBtnNames, string teachBtnName)
    {
        // Shorthand for this guard: the method only proceeds when there are names to match and a
        // button to teach.
        if (listBtnNames == null || listBtnNames.Count == 0 || teachBtnName == null || teachBtnName == string.Empty)
        {
            return;
        }

        if (listBtnNames != null)
        {
            foreach (string btnName in listBtnNames)
            {
                // Matching is by substring in ordinal order, and the first hit wins. "BtnKejiNew"
                // matches Keji (5). A name that contains no member name adds nothing.
                for (int i = 0; i < FunctionBtnMaxCount; i++)
                {
                    string funcBtnType = ((EFunctionButtonType)i).ToString();
                    if (btnName.Contains(funcBtnType))
                    {
                        if (!prSortDicFuncBtnDataDownNewPlayer.ContainsKey(i))
                        {
                            is2Refresh = true;
                            FunctionButtonData data = new FunctionButtonData();
                            data._btnTeachType = FunctionButtonData.BtnTeachType.isAlreadyTeach;
                            data.functionBtnType = (EFunctionButtonType)i;
                            prSortDicFuncBtnDataDownNewPlayer.Add((int)data.functionBtnType, data);
                        }
                        break;
                    }
                }
            }
        }

        // The teach button is added as isToTeach only if it is new. If the list already added it,
        // it stays isAlreadyTeach and the scroll target stays index 0.
        if (teachBtnName != null)
        {
            for (int i = 0; i < FunctionBtnMaxCount; i++)
            {
                string funcBtnType = ((EFunctionButtonType)i).ToString();
                if (teachBtnName.Contains(funcBtnType))
                {
                    if (!prSortDicFuncBtnDataDownNewPlayer.ContainsKey(i))
                    {
                        is2Refresh = true;
                        FunctionButtonData data = new FunctionButtonData();
                        data._btnTeachType = FunctionButtonData.BtnTeachType.isToTeach;
                        data.functionBtnType = (EFunctionButtonType)i;
                        prSortDicFuncBtnDataDownNewPlayer.Add((int)data.functionBtnType, data);
                    }
                    break;
                }
            }
        }

        // When nothing new was added, the list is not rebuilt.
        if (!is2Refresh)
        {
            return;
        }

        // The list is cleared and rebuilt from the sorted dictionary only; types placed earlier by
        // InitDownListButton are not added again here.
        is2Refresh = false;
        scrollListBottom.ClearList(true);
   
        int scrollNum = 0;
        int scrollToItemIndex = 0;
        // The scroll target is the position of the isToTeach entry in ascending key order. With
        // keys 1, 5 and 9 and 5 to be taught, the index is 1.
        foreach (FunctionButtonData data in prSortDicFuncBtnDataDownNewPlayer.Values)
        {
            if (data._btnTeachType == FunctionButtonData.BtnTeachType.isToTeach)
            {
                scrollToItemIndex = scrollNum;
            }

            AddBottomBtn2ScrollList(data);

            scrollNum++;
        }
        // Scrolls there over 0.5 s. With no new teach entry it scrolls to the first item.
        scrollListBottom.ScrollToItem(scrollToItemIndex, 0.5f);
    }

    /// <summary>
    /// Refreshes the top-left HUD from one PlayerData; the EVENT_WORTH_UPDATE handler calls it.
    /// </summary>
    private void InitUIData(PlayerData playerData)
    {
        // Exp
        Dictionary<int, GeneralData> dictGeneral = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetGeneralDataList();
        foreach (GeneralData data in dictGeneral.Values)
        {
            if (data.BasicData.IsAdmiral)
            {
                // Uses the first admiral found. The float casts avoid integer division, so
                // 300/1200 gives 0.25 rather than 0. With no admiral the bar keeps its old value.
                progressbarExp.Value = (float)data.BasicData.CurrentExp / (float)data.BasicData.NextLevelExp;
                break;
            }
        }

        SpriteText btnNameText = base.transform.Find("TankLeftTop/Btn_name/SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;
        btnNameText.Text = playerData.BasicData.Name;

        SpriteText btnZuanshiText = base.transform.Find("TankLeftTop/Btn_zuanshi/SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;
        btnZuanshiText.Text = playerData.WealthData.GoldIngot + "";

        SpriteText btnDuihangText = base.transform.Find("TankLeftTop/Btn_duihuang/SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;
        btnDuihangText.Text = playerData.GetMoneyFormattedText();

        SpriteText btnYouliaoText = base.transform.Find("TankLeftTop/Btn_youliao/SpriteText").GetComponent(typeof(SpriteText)) as SpriteText;
        // Shown as "current/max", for example "80/150".
        btnYouliaoText.Text = playerData.WealthData.Oil + "/" + playerData.WealthData.MaxOil;

        //lv
        updatePlayerUILevel(playerData);

        //vip
        updatePlayerVIPUIInfo(playerData);

        // The port button's camp icon uses MActorData's camp, not the passed playerData.
        PackedSprite btnPortIcon = base.transform.Find("TankRightTop/Btn_port/CampIcon").GetComponent(typeof(PackedSprite)) as PackedSprite;
        SetCampIcon(Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.CampID, btnPortIcon);
    }
    /// <summary>
    /// 玩家的等级需要单独考虑，需要显示灰色数字。
    /// 与vip的极其类似的，自己重新外部封装会好，特化模版
    /// </summary>
    /// <param name="playerData"></param>
    private void updatePlayerUILevel(PlayerData playerData)
    {
        // Shows exactly one digit group (one, two or three sprites) after hiding all three. Each
        // digit plays a "Gray" animation.
        PackedSprite one = null;
        PackedSprite two = null;
        PackedSprite three = null;

        GameObject levelOne = base.transform.Find("TankLeftTop/Btn_name/Level/one").gameObject;
        GameObject levelTwo = base.transform.Find("TankLeftTop/Btn_name/Level/two").gameObject;
        GameObject levelThree = base.transform.Find("TankLeftTop/Btn_name/Level/three").gameObject;

        levelOne.transform.localScale = Vector3.zero;
        levelTwo.transform.localScale = Vector3.zero;
        levelThree.transform.localScale = Vector3.zero;

        // Level 7 shows "Gray7". Level 57 uses the two-digit group: 57/10 = 5 and 57%10 = 7.
        if (playerData.BasicData.Level < 10)
        {
            levelOne.transform.localScale = Vector3.one;
            one = levelOne.transform.Find("EffectChar").GetComponent(typeof(PackedSprite)) as PackedSprite;
            one.PlayAnim("Gray" + playerData.BasicData.Level);

        }
        else if (playerData.BasicData.Level < 100)
        {
            levelTwo.transform.localScale = Vector3.one;

            one = levelTwo.transform.Find("EffectChar1").GetComponent(typeof(PackedSprite)) as PackedSprite;
            two = levelTwo.transform.Find("EffectChar2").GetComponent(typeof(PackedSprite)) as PackedSprite;

            int a = playerData.BasicData.Level / 10;
            int b = playerData.BasicData.Level % 10;
            one.PlayAnim("Gray" + a);
            two.PlayAnim("Gray" + b);

        }
        else
        {
            levelThree.transform.localScale = Vector3.one;

            one = levelThree.transform.Find("EffectChar1").GetComponent(typeof(PackedSprite)) as PackedSprite;
            two = levelThree.transform.Find("EffectChar2").GetComponent(typeof(PackedSprite)) as PackedSprite;
            three = levelThree.transform.Find("EffectChar3").GetComponent(typeof(PackedSprite)) as PackedSprite;

            // Level 123 gives a = 1, b = 23/10 = 2 and c = 23%10 = 3. At 1000 or more, a exceeds
            // 9; for example 1234 plays "Gray12", "Gray3" and "Gray4".
            int a = playerData.BasicData.Level / 100;
            int b = (playerData.BasicData.Level - a * 100) / 10;
            int c = (playerData.BasicData.Level - a * 100) % 10;
            one.PlayAnim("Gray" + a);
            two.PlayAnim("Gray" + b);
            three.PlayAnim("Gray" + c);
        }
    }

    /// <summary>
    /// Draws the VIP level as red digit sprites at 1.5 times scale.
    /// </summary>
    private void updatePlayerVIPUIInfo(PlayerData playerData)
    {
        PackedSprite one = base.transform.Find("TankLeftTop/Btn_VIP/VIP/EffectChar1").GetComponent(typeof(PackedSprite)) as PackedSprite;
        PackedSprite two = base.transform.Find("TankLeftTop/Btn_VIP/VIP/EffectChar2").GetComponent(typeof(PackedSprite)) as PackedSprite;

        // Below 10 only the first sprite shows, for example "Red7".
        float vip2Scale = 1.5f;
        if (playerData.VipData.Level < 10)
        {
            one.transform.localScale = Vector3.one * vip2Scale;
            two.transform.localScale = Vector3.zero;
            one.PlayAnim("Red" + playerData.VipData.Level);

        }
        else
        {
            // Level 12 plays "Red1" and "Red2". Level 100 or more gives a ≥ 10, for example
            // "Red10" and "Red0".
            one.transform.localScale = Vector3.one * vip2Scale;
            two.transform.localScale = Vector3.one * vip2Scale;
            int a = playerData.VipData.Level / 10;
            int b = playerData.VipData.Level % 10;
            one.PlayAnim("Red" + a);
            two.PlayAnim("Red" + b);

        }

    }

    /// <summary>
    /// Re-reads the level from MActorData, so callers need no PlayerData of their own.
    /// </summary>
    public void UpdateLevelLevelUp()
    {
        updatePlayerUILevel(Singleton<Globals>.Instance.MGameDataManager.MActorData);
    }

    public void UpdateRankUp()
    {
        SetRankIcon(Singleton<Globals>.Instance.MGameDataManager.MActorData.RankData.RankLevel);
    }

    /// <summary>
    /// 底部功能按钮组，也叫功能案例组
    /// </summary>
    /// <param name="ptr"></param>
    private void FunctionBtnInputDelegate(ref POINTER_INFO ptr)
    {
        // Shared by bottom, left and battle function buttons. Each carries a FunctionButtonData in
        // Data.
        UIButton button = (UIButton)ptr.targetObj;
        if (button == null)
        {
            return;
        }

        // A direct cast, so Data of another type throws rather than returning null. Null Data is
        // ignored.
        FunctionButtonData data = (FunctionButtonData)button.data;
        if (data == null)
        {
            return;
        }

        ELanguageType languageType = (ELanguageType)Singleton<Globals>.Instance.MDataTableManager.MCurrentLanguage;

        string animName = string.Empty;

        // PRESS plays the "Active" frame and the click sound. TAP runs the action and restores the
        // idle frame. Both release events restore the idle frame. For Keji in CN: "KejiCNActive"
        // on press, "KejiCN" after.
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.PRESS:
                animName = data.functionBtnType.ToString() + languageType.ToString() + "Active";
                data.packedBtn.PlayAnim(animName);
                Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
                break;
            case POINTER_INFO.INPUT_EVENT.TAP:
                FunctionBtnDelegate(data);
                animName = data.functionBtnType.ToString() + languageType.ToString();
                data.packedBtn.PlayAnim(animName);
                break;
            case POINTER_INFO.INPUT_EVENT.RELEASE:
            case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
                animName = data.functionBtnType.ToString() + languageType.ToString();
                data.packedBtn.PlayAnim(animName);
                Debug.Log("===========up======================");
                break;
        }

    }

    /// <summary>
    /// 舵的点击按钮
    /// </summary>
    /// <param name="ptr"></param>
    private void RudderBtnInputDelegate(ref POINTER_INFO ptr)
    {
        // On press, toggles the bottom and left lists through DownListMoveControl with Auto. Other
        // events do nothing.
        UIButton btn = (UIButton)(ptr.targetObj);
        if (btn == null)
        {
            return;
        }
        ENormalButtonType data = (ENormalButtonType)btn.data;
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.PRESS:
                DownListMoveControl(EScrollListType.ListLeft);
                break;
            case POINTER_INFO.INPUT_EVENT.TAP:
                break;
            case POINTER_INFO.INPUT_EVENT.RELEASE:
            case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
                break;
        }
    }

    /// <summary>
    /// Runs one function button's action. Every member of EFunctionButtonType has a case; most
    /// either open a window or send a request whose reply is handled elsewhere.
    /// </summary>
    public void FunctionBtnDelegate(EFunctionButtonType type)
    {
        switch (type)
        {
            // Sends the same two store requests as the fixed shop button but sets no GUIVipStore
            // flag.
            case EFunctionButtonType.Shangcheng:
                #region 商城
                GUIRadarScan.Show();
                NetSender.Instance.RequestVipStoreRechargeInfo();
                NetSender.Instance.RequestVipStoreGameItems();
                break;
            #endregion
            case EFunctionButtonType.Keji:
                #region 科技
                NetSender.Instance.RequestGetTechnology();
                break;

            #endregion
            case EFunctionButtonType.Junhun:
                #region 军魂
                GUIRadarScan.Show();
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIJunHun>((gui) =>
                {
                    gui.InitJunHunGeneral();
                    gui.UpdateData();
                });
                break;
            #endregion
            case EFunctionButtonType.Zhenxing:
                #region 阵型
                // As in tankBtnDelegate, the overlay is shown only on mobile but hidden on every
                // platform.
                if (GameSystemInfo.IsIPhonePlatform || GameSystemInfo.IsAndroindPlatform)
                {
                    GUIRadarScan.Show();
                }
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIFormation>((gui) =>
                {
                    GUIRadarScan.Hide();
                });
                break;
            #endregion
            case EFunctionButtonType.Junguan:
                #region 军官
                GUIRadarScan.Show();
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIGeneralInfo>((gui) =>
                {
                    gui.UpdateData();
                    GUIRadarScan.Hide();
                });
                break;
            #endregion
            case EFunctionButtonType.Ditu:
                #region 地图
                GUIRadarScan.Show();
                int playerId = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                NetSender.Instance.RequestMapInfo(playerId);
                break;
            #endregion
            case EFunctionButtonType.Rizhi:
                #region 日志
                NetSender.Instance.RequestServerStaticticsRank();
                GUIRadarScan.Show();
                break;
            #endregion
            case EFunctionButtonType.Jiandui:
                #region 舰队
                GUIRadarScan.Show();
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIShipInfo>((gui) =>
                {
                    gui.UpdateData();
                    GUIRadarScan.Hide();
                });
                break;
            #endregion
            // Inside a copy, the arena is refused with a green tooltip that hides after 2 s.
            // Otherwise the arena info is requested.
            case EFunctionButtonType.Jingji:
                #region 竞技场
                if (Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_COPY)
                {
                    Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIToolTips>((gui) =>
                    {
                        gui.IsAutoHide = true;
                        gui.Duration = 2f;
                        string wordContent = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21900044);//提示战斗中无法进入竞技场
                        gui.ShowTips(typeof(SimpleTipsContent), Vector3.zero, Vector2.zero,
                            GUIFontColor.PureGreen + wordContent);
                    });
                }
                else
                {
                    if (GameSystemInfo.IsIPhonePlatform || GameSystemInfo.IsAndroindPlatform)
                    {
                        GUIRadarScan.Show();
                    }
                    int playerIdA = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                    NetSender.Instance.RequestArenaInfo(playerIdA);
                }

                break;
            #endregion
            case EFunctionButtonType.Lantu:
                #region 建造
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUINewCard>((gui) =>
                {
                    gui.UpdateData();
                });
                break;
            #endregion
            case EFunctionButtonType.Haoyou:
                #region 好友
                if (Singleton<Globals>.Instance.MGameDataManager.GetFriendDataList() == null)
                {
                    NetSender.Instance.RequestFriendList();
                }
                else
                {
                    Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIFriend>((gui) =>
                    {
                        gui.UpdateData(true);
                    });
                }
                break;
            #endregion
            case EFunctionButtonType.SheZhi:
                #region 设置
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIConfig>(null);
                break;

            #endregion
            case EFunctionButtonType.Zhanyi:
                #region 战役
                if (!Singleton<Globals>.Instance.MCopySweepManager.IsSweeping)
                {
                    if (GameSystemInfo.IsIPhonePlatform || GameSystemInfo.IsAndroindPlatform)
                    {
                        GUIRadarScan gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIRadarScan>();
                        if (gui != null)
                        {
                            gui.SetVisible(true);
                        }
                    }
                    int playerId1 = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                    int portId = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.PortID;
                    NetSender.Instance.RequestCopyList(playerId1, portId);
                    isAccessFormZhanyi = true;
                }
                else
                {
                    Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUICopySweep>((gui) => { });
                }
                break;
            #endregion
            // Both the normal and the cooldown variant of the reinforce button open the same
            // window.
            case EFunctionButtonType.Qianghua:
            case EFunctionButtonType.Qianghualengque://强化界面
                #region 强化
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIReinforce>((gui) =>
                {
                    gui.SetVisible(true);
                });
                break;
            #endregion
            case EFunctionButtonType.Baoweizhan:
                #region 包围战
                NetSender.Instance.ReqPortDefEnter();
                break;
            #endregion
            // While the reward flag is on, the reward window opens and the case leaves before the
            // enter request.
            case EFunctionButtonType.Zhengduozhan:
                #region 争夺战
                if (Singleton<Globals>.Instance.MPortVieManager.sIsPortVieRewardOn)
                {
                    Singleton<Globals>.Instance.MPortVieManager.CreateGUIPortVieReward();
                    break;
                }
                NetSender.Instance.RequestPortVieEnter();
                break;
            #endregion
            case EFunctionButtonType.Richangrenwu:
                #region 每日任务
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUITaskDaily>((gui) =>
                {
                    gui.UpdateData();
                });
                break;
            #endregion
            // An open exploration window is resumed; only if none exists is a new exploration
            // requested.
            case EFunctionButtonType.Tansuo:
                #region 探索
                GUIExploration guiExploration = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIExploration>();
                if (guiExploration == null)
                {
                    NetSender.Instance.Explore_Start_Req();
                }
                else
                {
                    guiExploration.Resume();
                }
                break;
            #endregion
            // Sets isJoinSociaty before the faction request. The Gonghui case sends the same
            // request without touching the flag.
            case EFunctionButtonType.Gonghuizhan:
                #region 公会战
                isJoinSociaty = true;
                NetSender.Instance.RequestFactionMemberInfo();
                Debug.Log("gonghuizhan");
                break;
            #endregion
            case EFunctionButtonType.Gonghui:
                #region 公会
                NetSender.Instance.RequestFactionMemberInfo();
                break;
            #endregion
            case EFunctionButtonType.Bosszhan:
                #region boss战
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIBossBattle>((gui) =>{});
                break;
            #endregion
            case EFunctionButtonType.Huhang:
                #region 护航
                NetSender.Instance.Protect_Reward_Req();
                break;
            #endregion
            case EFunctionButtonType.Jingcaihuodong:
                #region 精彩活动
                NetSender.Instance.RequestHasGift(null);
                break;
                #endregion
            case EFunctionButtonType.Jinyindao:
                #region 金银岛
                NetSender.Instance.C2GS_TreasureIsland_Initial_Req();
                break;
                #endregion
        }

    }

    //加入公会的申请回应
    public void JoinSociatyRes(sg.Faction_Member_Info_Res res)
    {
        //该玩家已经加入公会
        if ((int)res.errorCode == 10000)
        {
            // Records membership and the faction ID. Any other error code clears the joined flag
            // but leaves isSociatyLeader as it was.
            Singleton<Globals>.Instance.MGameDataManager.MActorData.isJoinCustomSociaty = true;
            Singleton<Globals>.Instance.MGameDataManager.MActorData.SociatyID = res.factionMember.faction.factionId;
            //玩家为会长
            if (res.factionMember.faction.factionBase.factionRoleId == res.factionMember.roleId)
            {
                // The player is leader when the faction's factionRoleId equals their own roleId.
                Singleton<Globals>.Instance.MGameDataManager.MActorData.isSociatyLeader = true;
            }
            else
            {
                Singleton<Globals>.Instance.MGameDataManager.MActorData.isSociatyLeader = false;
            }
        }
        else
        {
            Singleton<Globals>.Instance.MGameDataManager.MActorData.isJoinCustomSociaty = false;
        }

        // Sent on both success and failure, after the flags are updated.
        NetSender.Instance.C2GS_UnionBattle_Info_Req();
    }


    /// <summary>
    /// Lets list handlers pass their data object; only the type is used.
    /// </summary>
    public void FunctionBtnDelegate(FunctionButtonData data)
    {
        FunctionBtnDelegate(data.functionBtnType);
    }

    /// <summary>
    /// Signature for AAA's argument and for delcallback.
    /// </summary>
    public delegate void AAADel();

    /// <summary>
    /// Value-changed handler; in this class only the repair button is given it, with Data set to
    /// ButtonPlus.
    /// </summary>
    private void ButtonUpDelegate(IUIObject obj)
    {
        UIButton btn = obj as UIButton;

        if (null == btn)
        {
            return;
        }
        // Data must be a boxed ENormalButtonType, or this cast throws.
        ENormalButtonType button = (ENormalButtonType)btn.data;
        switch (button)
        {
            case ENormalButtonType.ButtonCharge:
                #region 充值界面
                GUIRadarScan.Show();
                NetSender.Instance.RequestVipStoreRechargeInfo();
                NetSender.Instance.RequestVipStoreGameItems();
                GUIVipStore.OpenRecharge = true;
                break;
            #endregion
            case ENormalButtonType.ButtonChargeReward:
                #region 充值奖励
                int playerId = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                NetSender.Instance.RequestIngotPackage(playerId);
                break;
            #endregion
            case ENormalButtonType.ButtonPort:
                #region 港口信息
                NetSender.Instance.RequestPortInfo(Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID);
                break;
            #endregion
            case ENormalButtonType.ButtonPortLeave:
                #region 便捷功能
                Debug.Log("ButtonPortLeave");
                DownListMoveControl(EScrollListType.ListRight);
                break;
            #endregion
            case ENormalButtonType.ButtonPortReturn:
                #region 返回港湾
                // Same flow as btn_return in tankBtnDelegate, except GUITaskTrack is not
                // repositioned on the dock path.
                if (Singleton<GameStatusManager>.Instance.GetStatus() == GameState.GAME_STATE_PLAYER_DOCK)
                {
                    Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_PORT);
                }
                else
                {
                    Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((gui) =>
                    {
                        int failedCopy = 0;
                        if (Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_COPY)
                        {
                            failedCopy = Singleton<GameStatusManager>.Instance.MCopyStatus.GetHoldMonsterList().Count;
                        }
                        gui.SetTextAnchor(ETextAnchor.MiddleCenter);
                        gui.SetDialogType(EDialogType.EXIT_COPY, failedCopy);
                        if (Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_COPY)
                        {
                            Singleton<GameStatusManager>.Instance.MCurrentGameStatus.Pause();
                        }
                        if (Singleton<GameStatusManager>.Instance._pCopyStatus.isRequestEnterBattle || Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_BATTLE)
                        {
                            return;
                        }
                    },
                    EDialogStyle.DialogOkCancel, () =>
                    {
                        int playerIdC = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                        int portId = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.PortID;
                        NetSender.Instance.RequestEnterPort(playerIdC, portId);

                        GUILoading gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUILoading>();
                        if (null != gui)
                        {
                            gui.SetVisible(true);
                            gui.Progress = 0.0f;
                            gui.MLoadingState = LoadingState.REQUEST_CHANGE_SCENE;
                            gui.LoadingType = GUILoading.ELoadingType.ENTER_PORT;
                        }
                        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.InterruptCopy, "CopyID", Singleton<Globals>.Instance.MGameDataManager.MCurrentCopyData.MCopyBasicData.CopyID);

                    });
                }
                break;
            #endregion
            case ENormalButtonType.ButtonRank:
                #region 军衔
                Debug.Log("ButtonRank");
                int playerIdR = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                NetSender.Instance.RequestRankInfo(playerIdR);
                break;
            #endregion
            case ENormalButtonType.ButtonChat:
                #region 聊天
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIChat>((gui) =>
                {
                    gui.SetVisible(true);
                });
                break;
            #endregion
            // Pathfinding stops before ship blood is requested.
            case ENormalButtonType.ButtonPlus:
                #region 加血
                Debug.Log("plus");
                XunluControl.Instance.DoStopPathfinding();
                NetSender.Instance.RequestGetShipBlood();
                break;
            #endregion
            // The dialog gets no OK callback here.
            case ENormalButtonType.ButtonOil:
                #region 购买
                Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((gui) =>
                {
                    gui.SetTextAnchor(ETextAnchor.MiddleCenter);
                    gui.SetDialogType(EDialogType.BUY_OIL_INGOT, GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(20000014));
                }, EDialogStyle.DialogOkCancel, null);
                break;
            #endregion
            case ENormalButtonType.ButtonDuiHuan:
                #region 兑换界面
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIIngotEx>(null);
                break;
            #endregion
            case ENormalButtonType.ButtonZoom:
                #region 归类动画
                ControlTopBannerShow();
                break;
            #endregion
        }
        // The click sound plays after every case, including values with no case.
        Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
    }

    /// <summary>
    /// Polls the daily-task state every frame and mirrors it on the Richangrenwu dot. It does
    /// nothing while that button is not in the left list.
    /// </summary>
    public void Update()
    {
        if (Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mCurDailyState == TaskDailyData.DAILYTASKSTATE.CANCOMPLETE)
        {
            FunctionButtonData data = GetFunctionBtnData(EFunctionButtonType.Richangrenwu);
            if (data != null)
            {
                data.SetDotVisible(true);
            }
        }
        else
        {
            FunctionButtonData data = GetFunctionBtnData(EFunctionButtonType.Richangrenwu);
            if (data != null)
            {
                data.SetDotVisible(false);
            }
        }
    }

    private void RegisterInfoChange()
    {
        // Subscription keys are publisher NAME and event joined by ":". args[0] is the updated
        // PlayerData, which also refreshes any open shop and card windows.
        _mInfoUpdate = EventManager.Subscribe(PlayerDataPublisher.NAME + ":" + PlayerDataPublisher.EVENT_WORTH_UPDATE);
        _mInfoUpdate.Handler = (object[] args) =>
        {
            PlayerData playerData = (PlayerData)args[0];
            Debug.Log(playerData.BasicData.Name + " PlayerName");
            InitUIData(playerData);

            GUINewShop guiShop = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUINewShop>();
            if (guiShop != null)
            {
                guiShop.RefreshOwnMoneyText(playerData);
            }

            GUINewCardCm guiCard = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUINewCardCm>();
            if (guiCard != null)
            {
                guiCard.RefreshIngotGold();
            }
        };

        _mFormationUpdate = EventManager.Subscribe(PlayerDataPublisher.NAME + ":" + PlayerDataPublisher.EVENT_FORMATION_UPDATE);
        // Formation and warship changes rebuild the health bars, but only in the copy state.
        _mFormationUpdate.Handler = (object[] args) =>
        {
            if (Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_COPY)
            {
                ControlShipBlood(true);
            }
        };

        _mWarshipUpdate = EventManager.Subscribe(PlayerDataPublisher.NAME + ":" + PlayerDataPublisher.EVENT_WARSHIP_UPDATE);
        _mWarshipUpdate.Handler = (object[] args) =>
        {
            if (Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_COPY)
            {
                ControlShipBlood(true);
            }
        };

        _mCopyFleetCountUpdate = EventManager.Subscribe(CopyStatusPublisher.NAME + ":" + CopyStatusPublisher.EVENT_NPC_FLEET_COUNT);
        _mCopyFleetCountUpdate.Handler = (object[] args) =>
        {
            UpdateFleetCount((int)args[0]);
        };

        // Both the reward check and the receive events re-evaluate the reward button.
        rewardCheckSub = EventManager.Subscribe(NetRewardPackagePublisher.NAME + ":" + NetRewardPackagePublisher.EventRewardCheck);
        rewardCheckSub.Handler = (object[] args) =>
        {
            UpdateRewardPackage();
        };

        rewardReceiveSub = EventManager.Subscribe(NetRewardPackagePublisher.NAME + ":" + NetRewardPackagePublisher.EventRewardReceive);
        rewardReceiveSub.Handler = (object[] args) =>
        {
            UpdateRewardPackage();
        };

        rewardDiamonCheckSub = EventManager.Subscribe(NetRewardPackagePublisher.NAME + ":" + NetRewardPackagePublisher.EventDiamonRewardCheck);
        rewardDiamonCheckSub.Handler = (object[] args) =>
        {
            UpdateRechargeRewardPackage();
        };

        rewardDiamonReceiveSub = EventManager.Subscribe(NetRewardPackagePublisher.NAME + ":" + NetRewardPackagePublisher.EventDiamonRewardReceive);
        rewardDiamonReceiveSub.Handler = (object[] args) =>
        {
            // -1 means no cooldown to restart. Any other value restarts the cooldown, if one
            // exists, before the recharge reward is refreshed.
            NewPalyerPakeageData packageData = Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData;
            if (packageData.diamonReward.canReceiveRemainTime != -1L && diamonRewardCD != null)
            {
                diamonRewardCD.ActiveCDTiming(packageData.diamonReward.canReceiveRemainTime * 1000L);
            }
            UpdateRechargeRewardPackage();
        };

        hintMsgSub = EventManager.Subscribe(NetRewardPackagePublisher.NAME + ":" + NetRewardPackagePublisher.EventHintMsg);
        hintMsgSub.Handler = (object[] args) =>
        {
            UpdateHintMsg();
        };
    }

    /// <summary>
    /// Both getters return an offset from the GUI camera's position rather than a raw world
    /// position.
    /// </summary>
    public Vector3 GetButtonLevelPosition()
    {
        return base.transform.Find("TankLeftTop/Btn_name/Level").position - Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform.position;
    }

    public Vector3 GetButtonRankPosition()
    {
        return buttonRank.transform.position - Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform.position;
    }

    /// <summary>
    /// 舰船血条
    /// </summary>
    /// <param name="isCreate"></param>
    private void ControlShipBlood(bool isCreate)
    {
        // Always tears down first: bars are destroyed and the list cleared, so calling with false
        // only removes them.
        foreach (UIProgressBar bar in listProgressShipBlood)
        {
            Destroy(bar.gameObject);
        }
        listProgressShipBlood.Clear();

        if (mButtonRepair != null)
        {
            // DestroyImmediate makes Unity's overloaded == treat mButtonRepair as null at once, so
            // CreateProgressBlood will clone a fresh button within the same frame.
            DestroyImmediate(mButtonRepair.gameObject);
        }

        if (!isCreate)
        {
            return;
        }

        // Uses the selected formation. Slots holding -1 are empty, and ship IDs missing from the
        // warship list are skipped.
        int formationId = Singleton<Globals>.Instance.MGameDataManager.MActorData.currSelectFormationID;
        GameData.FormationData formationData = Singleton<Globals>.Instance.MGameDataManager.MActorData.MHoldFormationDataList[formationId];
        Dictionary<int, WarshipData> dictWarship = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetWarshipDataList();

        bool isShowButtonPlus = false;
        foreach (int shipId in formationData._dictFormationLocationShip.Values)
        {
            // Bars are created only for ships in the formation, and the plus button is needed if
            // any of them is below max life.
            if (shipId == -1)
            {
                continue;
            }

            WarshipData warshipData;
            if (!dictWarship.TryGetValue(shipId, out warshipData))
            {
                continue;
            }
            CreateProgressBlood(warshipData.BasicData.Type, warshipData, false, false);
            if (warshipData.PropertyData.Life < warshipData.PropertyData.MaxLife)
            {
                isShowButtonPlus = true;
            }
        }

        // Scans all warships, not just the formation. With MaxLife 1000, a ship at 400 counts as
        // healthy (400 ≥ 400) and turns off the automatic request.
        foreach (WarshipData warshipData in dictWarship.Values)
        {
            if (warshipData.PropertyData.Life >= warshipData.PropertyData.MaxLife * 0.4f)
            {
                isAutoShowDialog = false;
                break;
            }
        }

        // The automatic ship-blood request is sent only if no ship reached 40%, the dialog was not
        // muted and the copy still has monster fleets.
        if (isAutoShowDialog && !GUIDialog.IsPopTipsDontShowAgain(EDialogType.INGOT_ADD_BLOOD))
        {
            int monsterCount = Singleton<GameStatusManager>.Instance.MCopyStatus.MonsterFleetCount;
            if (monsterCount > 0)
            {
                NetSender.Instance.RequestGetShipBlood();
            }
        }

        // The final call with isEnd true places the repair button and creates no bar.
        CreateProgressBlood(EWarshipBigType.UNKNOWN, null, true, isShowButtonPlus);
    }

    private void CreateProgressBlood(EWarshipBigType type, WarshipData warshipData, bool isEnd, bool isShowButtonPlus)
    {
        // The existing bar count sets the slot: the third bar (count 2) sits at startX + 188.
        int count = listProgressShipBlood.Count;
        float startX = bloodStartPoint.transform.localPosition.x;
        float startY = bloodStartPoint.transform.localPosition.y;

        if (isEnd)
        {
            if (isShowButtonPlus)
            {
                // Reuses a live button or clones a new one, 35 units below the bars at z -5, wired
                // to ButtonUpDelegate with Data ButtonPlus.
                if (mButtonRepair == null)
                {
                    mButtonRepair = Instantiate(buttonInvisible) as UIButton;
                }
                mButtonRepair.transform.parent = _mMainUI.transform;
                mButtonRepair.transform.localScale = Vector3.one;
                mButtonRepair.transform.localPosition = new Vector3(startX, startY - 35f, -5f);
                mButtonRepair.Data = ENormalButtonType.ButtonPlus;
                mButtonRepair.SetValueChangedDelegate(ButtonUpDelegate);

                PackedSprite packedRepair = Instantiate(PackedRepairPreb) as PackedSprite;
                packedRepair.transform.parent = mButtonRepair.transform;
                packedRepair.transform.localScale = Vector3.one;
                packedRepair.transform.localPosition = Vector3.zero;
                packedRepair.PlayAnim(0);
            }
            return;
        }

        // Only the three listed types have prefabs. Any other type leaves progressBar null and the
        // lines below would throw.
        UIProgressBar progressBar = null;
        switch (type)
        {
            case EWarshipBigType.RocketLauncher:
                progressBar = Instantiate(ProgressBarCarrier) as UIProgressBar;
                break;
            case EWarshipBigType.AntiTank:
                progressBar = Instantiate(ProgressBarSubmarine) as UIProgressBar;
                break;
            case EWarshipBigType.Tank:
                progressBar = Instantiate(ProgressBarSurfaceShip) as UIProgressBar;
                break;
        }

        progressBar.transform.parent = _mMainUI.transform;
        progressBar.transform.localScale = Vector3.one;
        // Life 250 of 1000 sets the bar value to 0.25.
        progressBar.transform.localPosition = new Vector3(startX + count * 94, startY, 0f);
        progressBar.Value = (float)warshipData.PropertyData.Life / (float)warshipData.PropertyData.MaxLife;
        listProgressShipBlood.Add(progressBar);
    }

    public void UpdateFleetCount(int count)
    {
    }

    /// <summary>
    /// 顶部横条收放
    /// </summary>
    private void ControlTopBannerShow()
    {
        // Clicks are ignored while a fade is running; isFadeAnimationOn is cleared only by
        // oncompleteCallback.
        if (isFadeAnimationOn)
        {
            return;
        }

        isTopShow = !isTopShow;
        PackedSprite packedZoom = btnLeftTopZoom.transform.Find("ButtonMainZoom").GetComponent(typeof(PackedSprite)) as PackedSprite;
        // The zoom button's collider stays disabled until the move tween completes.
        btnLeftTopZoom.collider.enabled = false;

        // Showing moves the bar in over 1 s while the fade-in starts after 0.5 s.
        if (isTopShow)
        {
            packedZoom.PlayAnim("Right");
            FadeTopWidgetColor(topWidget, EFadeType.fadeIn);
            iTween.MoveTo(topBG.gameObject,
                iTween.Hash(
                    "position", new Vector3(topBGVisiblePoint.transform.position.x, topBG.transform.position.y, topBG.transform.position.z),
                    "easetype", iTween.EaseType.easeOutExpo, "Time", 1f),
                null,
                new iTween.EventDelegate(
                    () =>
                    {
                        btnLeftTopZoom.collider.enabled = true;
                    })
                );
        }
        else
        {
            // Hiding starts the fade-out at once and moves the bar after 0.2 s, over 0.5 s.
            packedZoom.PlayAnim("Left");
            FadeTopWidgetColor(topWidget, EFadeType.fadeOut);
            iTween.MoveTo(topBG.gameObject,
                iTween.Hash(
                    "position", new Vector3(topBGInvisiblePoint.transform.position.x, topBG.transform.position.y, topBG.transform.position.z),
                    "easetype", iTween.EaseType.easeOutExpo, "Time", 0.5f, "Delay", 0.2f),
                null,
                new iTween.EventDelegate(
                    () =>
                    {
                        btnLeftTopZoom.collider.enabled = true;
                    })
                );
        }
    }

    /// <summary>
    /// Tweens a float from this GameObject. iTween calls the update and complete methods by name,
    /// so renaming onupdataCallback or oncompleteCallback breaks the fade silently.
    /// </summary>
    private void FadeTopWidgetColor(GameObject target, EFadeType fadeType)
    {
        isFadeAnimationOn = true;

        float from = 0f;
        float to = 0f;
        float updateParam = 0f;
        float delay = 0f;

        // fadeIn goes 0 to 1 after a 0.5 s delay and restores topWidget's scale first. fadeOut
        // goes 1 to 0 at once; the widget is scaled away only in oncompleteCallback.
        switch (fadeType)
        {
            case EFadeType.fadeIn:
                from = 0f;
                to = 1f;
                delay = 0.5f;
                topWidget.transform.localScale = Vector3.one;
                break;
            case EFadeType.fadeOut:
                from = 1f;
                to = 0f;
                break;
        }

        // updateParam is a float set to 0 and passed as onupdateparams.
        iTween.ValueTo(base.gameObject, iTween.Hash("from", from, "to", to, "easetype", iTween.EaseType.easeOutExpo, "time", 1.5f, "delay", delay,
            "onupdate", "onupdataCallback", "onupdateparams", updateParam, "oncomplete", "oncompleteCallback"));
    }

    /// <summary>
    /// Receives the boxed float from the tween and applies it as alpha to the whole widget tree.
    /// </summary>
    private void onupdataCallback(object val)
    {
        float alpha = (float)val;
        FadeEZSprite(topWidget.transform, alpha);
    }

    /// <summary>
    /// Hides the widget only if the banner is hidden now, then clears the guard so the banner can
    /// toggle again.
    /// </summary>
    private void oncompleteCallback()
    {
        if (!isTopShow)
        {
            topWidget.transform.localScale = Vector3.zero;
        }
        isFadeAnimationOn = false;
        Debug.Log("complete");
    }

    /// <summary>
    /// Sets white with the given alpha on the first SpriteRoot or SpriteText found, so any tint is
    /// replaced by white, then recurses into every child.
    /// </summary>
    private void FadeEZSprite(Transform target, float val)
    {
        if ((target.GetComponent(typeof(SpriteRoot)) as SpriteRoot) != null)
        {
            (target.GetComponent(typeof(SpriteRoot)) as SpriteRoot).SetColor(new Color(1f, 1f, 1f, val));
        }
        else if ((target.GetComponent(typeof(SpriteText)) as SpriteText) != null)
        {
            (target.GetComponent(typeof(SpriteText)) as SpriteText).SetColor(new Color(1f, 1f, 1f, val));
        }

        // The recursion reaches every descendant, whether or not the parent had a sprite.
        foreach (Transform child in target.transform)
        {
            FadeEZSprite(child, val);
        }
    }

    /// <summary>
    /// Invoked by method name: the first call at 0 s, then every 1 s.
    /// </summary>
    public void TimerStart()
    {
        base.InvokeRepeating("TimerTickNotify", 0f, 1f);
    }

    public void TimerTickNotify()
    {
    }

    /// <summary>
    /// Builds a left-list item; unlike the bottom list, it also creates the red dot and the timer
    /// text and keeps the container so RemoveLeftBtn can remove it.
    /// </summary>
    private void CreateLeftBtn(FunctionButtonData btnData)
    {
        GameObject containerGo = new GameObject("Container");
        containerGo.transform.localScale = Vector3.one;
        containerGo.name = "Container" + btnData.functionBtnType;
        UIListItemContainer container = containerGo.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;
        btnData.container = container;

        UIButton btn = Instantiate(buttonInvisible) as UIButton;
        btn.name = "ButtonInvisible";
        btn.SetInputDelegate(FunctionBtnInputDelegate);

        container.MakeChild(btn.gameObject);

        // An unscaled 45-unit offset, whereas the bottom list scales it by widthRatio.
        btn.transform.localPosition = new Vector3(45f, 0f, 0f);
        btn.transform.localScale = Vector3.one;

        PackedSprite spriteName = Instantiate(functionButtonSpritePreb) as PackedSprite;
        spriteName.name = "LeftListButtonSprite";
        spriteName.transform.parent = btn.transform;
        spriteName.transform.localPosition = new Vector3(0f, 0f, -0.5f);
        spriteName.transform.localScale = Vector3.one;
        btnData.packedBtn = spriteName;

        string animName = btnData.functionBtnType.ToString() + (ELanguageType)Singleton<Globals>.Instance.MDataTableManager.MCurrentLanguage;
        spriteName.PlayAnim(animName);

        // The dot sits at the top-right (26, 27) in front at z -1 and starts hidden by zero scale.
        PackedSprite packedDot = Instantiate(packedDotPreb) as PackedSprite;
        packedDot.name = "packedDot";
        packedDot.transform.parent = btn.transform;
        packedDot.transform.localPosition = new Vector3(26f, 27f, -1f);
        packedDot.PlayAnim("Animation");
        packedDot.transform.localScale = Vector3.zero;
        btnData.packedDot = packedDot;

        // The timer text is size 20 at z -2 and starts hidden; AddLeftBtn shows it for the
        // cooldown.
        SpriteText text = Instantiate(textPreb) as SpriteText;
        text.name = "text";
        text.SetCharacterSize(20f);
        text.transform.parent = btn.transform;
        text.transform.localPosition = new Vector3(0f, 0f, -2f);
        text.transform.localScale = Vector3.zero;
        btnData.text = text;

        btn.Data = btnData;
        btnData.isInScrollList = true;

        leftScrollList.AddItem(container);
    }

    /// <summary>
    /// Idempotent: a type already present is returned unchanged, and dotVisible is not applied to
    /// it.
    /// </summary>
    public FunctionButtonData AddLeftBtn(EFunctionButtonType type, bool dotVisible = false)
    {
        // This early return skips creation, the leftBG check and the Qianghua cooldown handling.
        if (dictLeftFunctionData.ContainsKey(type))
        {
            return dictLeftFunctionData[type];
        }

        FunctionButtonData data = new FunctionButtonData();
        data.functionBtnType = type;
        dictLeftFunctionData.Add(type, data);
        CreateLeftBtn(data);

        // The first entry makes the left background visible.
        if (dictLeftFunctionData.Count == 1)
        {
            leftBG.transform.localScale = Vector3.one;
        }

        data.SetDotVisible(dotVisible);

        // During the reinforce cooldown, the Qianghua button becomes Qianghualengque with its dot,
        // cooldown animation and remaining time shown. The key stays Qianghua, so
        // GetFunctionBtnData(Qianghua) still finds it.
        if (type == EFunctionButtonType.Qianghua && Singleton<Globals>.Instance.MReinForceManager.isTimeGoing)
        {
            data.SetTextVisible(true);
            data.functionBtnType = EFunctionButtonType.Qianghualengque;
            data.SetDotVisible(true);
            data.PlayAnimation();
            data.text.Text = Singleton<Globals>.Instance.MReinForceManager.ConvertTime(false);
        }
        return data;
    }

    /// <summary>
    /// Removing a missing type changes nothing, but leftBG is still hidden if the dictionary is
    /// empty.
    /// </summary>
    public void RemoveLeftBtn(EFunctionButtonType type)
    {
        if (dictLeftFunctionData.ContainsKey(type))
        {
            FunctionButtonData data = dictLeftFunctionData[type];
            leftScrollList.RemoveItem(data.container, true);
            dictLeftFunctionData.Remove(type);
        }

        // Checked on every call.
        if (dictLeftFunctionData.Count == 0)
        {
            leftBG.transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Returns null for types not in the left list; callers such as Update check for null.
    /// </summary>
    public FunctionButtonData GetFunctionBtnData(EFunctionButtonType type)
    {
        if (dictLeftFunctionData.ContainsKey(type))
        {
            return dictLeftFunctionData[type];
        }
        return null;
    }

    /// <summary>
    /// Swaps a top button's own renderer for its animated PackedMainBtn child. The collider is
    /// disabled unless isClickable is true. Turning the animation off restores renderer and
    /// collider.
    /// </summary>
    public UIButton BtnTopAnimation(bool isAnimated, ETopBtnType type, bool isClickable = false)
    {
        UIButton btn = null;
        switch (type)
        {
            case ETopBtnType.Chakan:
                btn = buttonPort;
                break;
            case ETopBtnType.Chongzhi:
                btn = buttonCharge;
                break;
            case ETopBtnType.Duihuan:
                btn = buttonDuihuan;
                break;
            case ETopBtnType.Goumai:
                btn = buttonOil;
                break;
            case ETopBtnType.Junxian:
                btn = buttonRank;
                break;
        }

        // An unlisted type leaves btn null, and these accesses would throw.
        if (isAnimated)
        {
            btn.transform.Find("PackedMainBtn").localScale = Vector3.one;
            PackedSprite packedMainBtn = btn.transform.Find("PackedMainBtn").GetComponent(typeof(PackedSprite)) as PackedSprite;
            packedMainBtn.PlayAnim(0);
            btn.renderer.enabled = false;
            if (!isClickable)
            {
                btn.collider.enabled = false;
            }
        }
        else
        {
            // Both the renderer and the collider are re-enabled, whatever isClickable was.
            btn.transform.Find("PackedMainBtn").localScale = Vector3.zero;
            btn.renderer.enabled = true;
            btn.collider.enabled = true;
        }
        return btn;
    }

    /// <summary>
    /// Toggles only the animated child. The renderer and collider keep their current state.
    /// </summary>
    public UIButton BtnTopAnimation1(bool isAnimated, ETopBtnType type)
    {
        UIButton btn = null;
        switch (type)
        {
            case ETopBtnType.Chakan:
                btn = buttonPort;
                break;
            case ETopBtnType.Chongzhi:
                btn = buttonCharge;
                break;
            case ETopBtnType.Duihuan:
                btn = buttonDuihuan;
                break;
            case ETopBtnType.Goumai:
                btn = buttonOil;
                break;
            case ETopBtnType.Junxian:
                btn = buttonRank;
                break;
        }

        if (isAnimated)
        {
            btn.transform.Find("PackedMainBtn").localScale = Vector3.one;
            PackedSprite packedMainBtn = btn.transform.Find("PackedMainBtn").GetComponent(typeof(PackedSprite)) as PackedSprite;
            packedMainBtn.PlayAnim(0);
        }
        else
        {
            btn.transform.Find("PackedMainBtn").localScale = Vector3.zero;
        }
        return btn;
    }

    /// <summary>
    /// Re-sets the click delegate each time before showing the current state.
    /// </summary>
    public void UpdateRewardPackage()
    {
        rewardBtn.SetValueChangedDelegate(OnClickRewardBtn);
        PerformRewardState();
    }

    private void UpdateRechargeRewardPackage()
    {
    }

    /// <summary>
    /// Shows the first package waiting to be received and keeps it in Data for the click; with
    /// none, both button and animation hide.
    /// </summary>
    private void PerformRewardState()
    {
        NewPalyerPakeageData packageData = Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData;
        if (packageData.canReceiveRewardPackages.Count > 0)
        {
            rewardBtn.Hide(false);
            rewardBtnAnim.Hide(false);
            rewardBtnAnim.PlayAnim(0);
            rewardBtn.Data = packageData.canReceiveRewardPackages[0];
            rewardBtn.Text = packageData.canReceiveRewardPackages[0].name;
        }
        else
        {
            rewardBtn.Hide(true);
            rewardBtnAnim.Hide(true);
        }
    }

    /// <summary>
    /// Receives the package stored in Data and removes it from the pending list. The button
    /// refreshes on the next reward check or receive event.
    /// </summary>
    private void OnClickRewardBtn(IUIObject obj)
    {
        RewardPackageData data = ((IEZDragDrop)obj).Data as RewardPackageData;
        if (data == null)
        {
            return;
        }
        data.OnReceiveReward();
        // Removal uses reference equality on the same object that PerformRewardState stored.
        Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.canReceiveRewardPackages.Remove(data);
    }

    private void UpdateHintMsg()
    {
        hintMsgBtn.SetValueChangedDelegate(OnClickHintMsgBtn);
        PerformHintMsgState();
    }

    /// <summary>
    /// Shows the first pending hint message and its name, or hides button and animation when none
    /// remain.
    /// </summary>
    private void PerformHintMsgState()
    {
        HintMsgManager hintMsgMgr = Singleton<Globals>.Instance.MGUIDataManager.HintMsgMgr;
        if (hintMsgMgr.Count > 0)
        {
            hintMsgBtn.Hide(false);
            hintMsgBtnAnim.Hide(false);
            hintMsgBtnAnim.PlayAnim(0);
            hintMsgBtn.Data = hintMsgMgr.GetHintMsg(0);
            hintMsgBtn.Text = hintMsgMgr.GetHintMsg(0).Name;
        }
        else
        {
            hintMsgBtn.Hide(true);
            hintMsgBtnAnim.Hide(true);
        }
    }

    /// <summary>
    /// Runs the message's action, removes it, then refreshes at once so the next message, if any,
    /// takes its place.
    /// </summary>
    private void OnClickHintMsgBtn(IUIObject obj)
    {
        HintMsg hintMsg = ((IEZDragDrop)obj).Data as HintMsg;
        if (hintMsg == null)
        {
            return;
        }
        hintMsg.OnClickMsg();

        HintMsgManager hintMsgMgr = Singleton<Globals>.Instance.MGUIDataManager.HintMsgMgr;
        hintMsgMgr.RemoveHintMsg(hintMsg);
        // The refresh follows the removal, so the button reflects the shorter list.
        UpdateHintMsg();
        Debug.Log("HintMsgManager count is " + hintMsgMgr.Count);
    }

    /// <summary>
    /// Clips every bottom-list item to the list's viewable area centred on its position. An area of
    /// 400×100 at the origin gives corners (-200, 50), (200, 50) and (-200, -50).
    /// </summary>
    public void ManualClipScrollDown()
    {
        Vector3 listPos = scrollListBottom.transform.position;
        Vector2 area = scrollListBottom.viewableArea;
        Vector3 topLeft = listPos + new Vector3(-area.x / 2f, area.y / 2f);
        Vector3 topRight = listPos + new Vector3(area.x / 2f, area.y / 2f);
        Vector3 bottomLeft = listPos + new Vector3(-area.x / 2f, -area.y / 2f);

        for (int i = 0; i < scrollListBottom.Count; i++)
        {
            IUIListObject item = scrollListBottom.GetItem(i);
            item.ClippingRect = new Rect3D(topLeft, topRight, bottomLeft);
        }
        Debug.Log("manual clip scrolllist down items");
    }

    public List<ChatMessage> GetChatBufferredMessage()
    {
        return m_bufferedChatMsg;
    }

    /// <summary>
    /// Filters forbidden words, drops messages from forbidden players, sends the message to the
    /// chat window or buffers it, and then shows a preview bubble.
    /// </summary>
    public void ChatBuffered(GUIChat.ChannelStyle _chn, int roleID, string _playerName, string _message, int deviceModel)
    {
        // Filtering happens before the forbidden-player check, so the warning logs the filtered
        // text.
        _message = WordConfig.ProcessForbiddenWords(_message);
        if (GUIChatForbiddenListDlg.IsPlayerForbidden(_playerName))
        {
            Debug.LogWarning("Forbiddent Player:" + _playerName + " Message<" + _message + ">");
            return;
        }

        ChatMessage chatMsg = new ChatMessage();
        chatMsg.roleId = roleID;
        chatMsg.player = _playerName;
        chatMsg.message = _message;
        chatMsg.channel = _chn;
        chatMsg.deviceModel = deviceModel;

        // If the chat window exists, the message is appended to its channel. Channels without a
        // case are not appended. A visible chat window ends processing here, with no bubble.
        GUIChat guiChat = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIChat>();
        if (guiChat != null)
        {
            switch (_chn)
            {
                case GUIChat.ChannelStyle.e_worldChannel:
                    guiChat.AppendWorldChat(roleID, _playerName, _message, deviceModel);
                    break;
                case GUIChat.ChannelStyle.e_personalChannel:
                    guiChat.AddPersonalChatMessage(_playerName, false, _message, deviceModel);
                    break;
                case GUIChat.ChannelStyle.e_campChanel:
                    guiChat.AppendCampChat(roleID, _playerName, _message, deviceModel);
                    break;
                case GUIChat.ChannelStyle.e_armygroupChanel:
                    guiChat.AppendArmyGroupChat(_playerName, _message, deviceModel, -1);
                    break;
            }

            // Returning here skips all the preview bubbles, because the player is already reading
            // chat.
            if (guiChat.IsVisible)
            {
                return;
            }
        }
        else
        {
            // Buffered only when no chat window exists, so a message is never both appended and
            // buffered.
            m_bufferedChatMsg.Add(chatMsg);
        }

        // Messages longer than 60 characters are cut to 40 plus "...", so 75 characters become 43.
        // Exactly 60 characters stay whole.
        string composedMsg = chatMsg.GetComposedMessage();
        if (composedMsg.Length > 60)
        {
            composedMsg = composedMsg.Substring(0, 40) + "...";
        }

        // During battle the HUD bubble is hidden instead of shown.
        if (Singleton<GameStatusManager>.Instance.MGameState != GameState.GAME_STATE_BATTLE)
        {
            m_chatBubble.PopupText(composedMsg, new Vector2(buttonChat.width, buttonChat.height));
        }
        else
        {
            m_chatBubble.SetVisible(false);
        }

        // The same preview also pops up in the port-vie and boss-battle windows when they are
        // open.
        GUIPortVie guiPortVie = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIPortVie>();
        if (guiPortVie != null)
        {
            guiPortVie.PopupChatBubble(composedMsg);
        }

        GUIBossBattle guiBossBattle = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();
        if (guiBossBattle != null)
        {
            guiBossBattle.PopupChatBubble(composedMsg);
        }
    }

    /// <summary>
    /// Invokes the delegate synchronously; a null argument throws.
    /// </summary>
    public void AAA(AAADel aaa)
    {
        aaa();
    }

    /// <summary>
    /// Resumes the current game status, destroys cam and shipgo, then calls delcallback, which must
    /// be set beforehand.
    /// </summary>
    public void OnRotateComplete()
    {
        Singleton<GameStatusManager>.Instance.MCurrentGameStatus.Resume();
        Destroy(cam);
        Destroy(shipgo);
        delcallback();
    }
}
