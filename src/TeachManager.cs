/*
 * Runs a step-by-step beginner tutorial over the game's UI. A dictionary maps each guide key, such
 * as "x04", to its current step, and NewRefreshAllTeach has every NewTeachXnn method place an
 * arrow bubble on the UI object for its key's current step. Game events (accepted or finished
 * tasks, level ups, opened windows, error codes, tech upgrades) call NewOpenTeach to move a key
 * from 0 to step 1. Taps, double taps, knob drags and building clicks become UI paths for
 * NewTriggerSave, which removes the matching arrow, advances and saves the step, and refreshes
 * again. Start must run first, because most work needs the UICamera root.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 新手引导
/// </summary>
public class TeachManager : MonoBehaviour
{

    /// <summary>
    /// Value of mMiJiNum that forces the tutorial on; NewOpenFirstTeach then stores x64 as 0.
    /// </summary>
    public static readonly string MI_JI_TEACH_OPEN = "Teach";
    /// <summary>
    /// Value of mMiJiNum that forces the tutorial off; NewOpenFirstTeach then stores x64 as -1.
    /// </summary>
    public static readonly string MI_JI_TEACH_CLOSE = "NoTeach";
    /// <summary>
    /// Switch read by NewOpenFirstTeach. Any value other than the two constants above defers to the
    /// stored x64 step, and is then overwritten with the constant that matches the outcome.
    /// </summary>
    public static string mMiJiNum = "...";

    /// <summary>
    /// Arrow bubble template cloned by WaitFind for almost every guide step. A step that passes
    /// null instead shows a teach dialog.
    /// </summary>
    public GameObject mNewJianTouA;
    /// <summary>
    /// Highlight box template cloned by NewSetHighLightBox; the clone must carry a
    /// BackGroundPackage component, which is used for sizing.
    /// </summary>
    public GameObject mNewJianTouB;
    /// <summary>
    /// Cloned by NewSetHighLightBox and placed at the arrow's origin beside each highlight box.
    /// </summary>
    public GameObject mNewJianTouC;
    public GameObject mNewJianTouD;
    public GameObject mNewJianTouE;
    public GameObject mNewJianTouF;
    public GameObject mNewJianTouG;



    /// <summary>
    /// When false, NewGetTeachStep returns -1 for every key, so no guide opens, advances or places
    /// arrows. NewWriteSaveData and ReceiveOK still write to the dictionary.
    /// </summary>
    public bool IsOpenTeach {
        get { return mIsOpenTeach; }
        set { mIsOpenTeach = value; }
    }
    /// <summary>
    /// Starts on; NewOpenFirstTeach sets it from mMiJiNum or from the stored x64 step.
    /// </summary>
    private bool mIsOpenTeach = true;
    /// <summary>
    /// UICamera transform found in Start. Every UI path here (CMD strings and the results of
    /// GetFullPathFrmGO) is relative to it. While it is null, visibility changes and arrow
    /// placement do nothing.
    /// </summary>
    private Transform mRootTran;

    /// <summary>
    /// Key passed to NewOpenTeach for tasks 700000020 and 700010020. NewOpenTeach acts only if the
    /// dictionary holds this key with value 0.
    /// </summary>
    private string testOpenOneTeachName = "x26xxx";

    //---- 存储新手引导的存储文件名称 ----
    private string FILE_NAME = "temp_TeachSave.txt";
    //---- 新手引导的信息列表 ----
    private Dictionary<string, int> mNewTeachDataDic = new Dictionary<string, int>(); //module1引导   key = 模块+步骤 value =  key 的当前引导值
    #region --- module1命令定义
    /// <summary>
    /// Step stored once a guide is done. NewWriteSaveData refuses to overwrite it, so a finished
    /// key can change only through ReceiveOK. A step placed with this value finishes its guide on a
    /// single click.
    /// </summary>
    private int TeachFinishedValue = 1000000;
    /// <summary>
    /// A record placed with this step value makes NewTriggerSave reset its key to 0 on click
    /// instead of advancing it, so NewOpenTeach can start the guide again.
    /// </summary>
    private int TeachXunHuanValue = -1000000;

    /// <summary>
    /// CMD strings are UI paths under UICamera, compared against GetFullPathFrmGO results.
    /// EZ3DItemParent paths name port buildings in the same form that NewBuildingClickedEvent
    /// builds. Each group serves the NewTeachXnn method with the same number, listed in step order.
    /// </summary>
    private string CMD_X03_1 = "EZ3DItemParent/900060100";//迎宾大厅

    private string CMD_X04_1 = "GUITaskTrack/MainTaskButton0";//完成主线任务有指引
    private string CMD_X04_2 = "GUICopySelect/CustomRoot/ScrollList/Mover/Container1/SingleCopy(Clone)/Bottom/ButtonEnter";//迎宾大厅副本
    private string CMD_X04_3 = "GUIMainTank/Pathfinding/ButtonXunlu";//探索

    private string CMD_X05_1 = "GUIMainTank/ScrollListBottom/Mover/ContainerHuocang/ButtonInvisible";//收集携带的物资

    private string CMD_X06_1 = "GUIMainTank/TankLeftTop/Btn_name";//GUI主界面*角色名
    private string CMD_X06_2 = "GUIMainTank/TankLeftTop/Btn_zuanshi";//GUI主界面*钻石
    private string CMD_X06_3 = "GUIMainTank/TankLeftTop/Btn_duihuang";//GUI主界面*队皇
    private string CMD_X06_4 = "GUIMainTank/TankLeftTop/Btn_youliao";//GUI主界面*油料
    private string CMD_X06_5 = "GUIMainTank/TankRightTop/Btn_port";//GUI主界面*到港口

    private string CMD_X06_6 = "GUIMainTank/TankLeftTop/Btn_junxian";//GUI主界面*军衔

    private string CMD_X07_1 = "GUIMainTank/TankRightBottom/BG/zhanshu/ButtonInvisible";//GUI主界面*战术
    private string CMD_X07_2 = "GUIMainTank/TankRightBottom/BG/zhanshu/group/Btn_keji";//GUI主界面*战术中科技
    private string CMD_X07_3 = "GUITechnology/CustomRoot/FomationBtn";//GUI主界面*战术中科技队列
    private string CMD_X07_4 = "GUITechnology/CustomRoot/FormationScrollList/Mover/Container0/techItem/StartBtn";//GUI主界面*战术中科技队列*科技项*升级按钮
    private string CMD_X07_5 = "GUITechnology/CustomRoot/FormationScrollList/Mover/Container0/techItem/AcceleByNormalBtn";//使用普通加速加速科技
    private string CMD_X07_6 = "GUITechAccele/GUITechAccelerateBtn/Item1/AcceleBtn";//点击确认使用普通油料加速科技
    private string CMD_X07_7 = "GUITechAccele/GUITechAccelerateBtn/CloseBtn";//关闭使用油料的提示界面
    private string CMD_X07_8 = "GUITechnology/CustomRoot/FormationScrollList/Mover/Container0/techItem/AcceleByYuanBaoBtn";//使用元宝加速按钮
    private string CMD_X07_9 = "GUITechAccele/GUITechAccelerateBtn/Item1/AcceleBtn";//点击确认使用元宝加速科技

    private string CMD_X08_1 = "GUIMainTank/TankRightBottom/BG/zhanshu/ButtonInvisible";//GUI主界面*战术
    private string CMD_X08_2 = "GUIMainTank/TankRightBottom/BG/zhanshu/group/Btn_zhenxing";//GUI主界面*战术中阵型

    private string CMD_X09_1 = "GUIFormation/CustomRoot/ShipScrollList/Mover/Container0/Button7_0";//GUI阵型*左侧舰船
    private string CMD_X09_2 = "GUIFormation/CustomRoot/FormationCell/Button7_8";//GUI阵型*阵位1号位置
    private string CMD_X09_3 = "GUIFormation/CustomRoot/Button1FormationControl";//GUI底部形容替换阵型
    private string CMD_X09_4 = "GUIFormation/FormRoot/UICloseBtn";//GUI主界面

    private string CMD_X10_1 = "EZ3DItemParent/900040100";//军神大厅
    private string CMD_X10_2 = "GUIHeadQuarter/CustomRoot/Button1";
    private string CMD_X10_3 = "GeneralRecruitUnitSucc(Clone)/Letter/ButtonClose";

    private string CMD_X11_1 = "GUIMainTank/TankRightBottom/BG/jiandui/ButtonInvisible";//GUI主界面*舰队
    private string CMD_X11_2 = "GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_jianchuan";//GUI主界面*舰队中舰船
    private string CMD_X11_3 = "GUIShipInfo/CustomRoot/ShipMainPanel/GLChangeBtn";//GUI舰船详情*点击更换舰长
    private string CMD_X11_4 = "GUIShipInfo/CustomRoot/GLChangePanel/AvatarScrollList/Mover/Container1/1";//GUI舰长详情
    private string CMD_X11_5 = "GUIShipInfo/CustomRoot/GLChangePanel/AppointBtn";//GUI舰船详情*点击任命按钮
    private string CMD_X11_6 = "GUIShipInfo/FormRoot/UICloseBtn";//关闭舰船更换界面

    private string CMD_X12_1 = "GUIMainTank/TankRightBottom/BG/jiandui/ButtonInvisible";//GUI主界面*舰队
    private string CMD_X12_2 = "GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_jianchuan";//GUI主界面*舰队中舰船
    private string CMD_X12_3 = "GUIShipInfo/CustomRoot/ShipMainPanel/ThumbAvartList/Mover/Container1/1";//GUI舰船详情*列表中第一条舰船
    /// <summary>
    /// Not a path: specs that start with "item:" are resolved in WaitFind to a package icon, given
    /// as item id, type number and window prefix.
    /// </summary>
    private string CMD_X12_4 = "item:1802401000,13:GUIShipInfo";//GUI舰船详情*列表中第一条舰船的依附物
    private string CMD_X12_5 = "GUIShipInfo/CustomRoot/RoleBagPanel/PackageUnit/OpBtn";//GUI舰船详情*依附物品上装备按钮
    private string CMD_X12_6 = "GUIShipInfo/FormRoot/UICloseBtn";//关闭舰船界面

    private string CMD_X13_1 = "GUIBattle/QuickFightBtn";//GUI战役*快速战斗(已弃用)

    private string CMD_X14_0 = "GUIBattle/QuickFightBtn";//跳过战斗
    
    private string CMD_X15_1 = "GUIMainTank/TankRightBottom/BG/jiandui/ButtonInvisible";//GUI主界面*舰队
    private string CMD_X15_2 = "GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_qianghua";//GUI主界面*舰队中强化
    private string CMD_X15_3 = "GUIReinforce/CustomRoot/Button1";//GUI强化*左侧强化按钮
    private string CMD_X15_4 = "GUIReinforce/CustomRoot/Button1";//GUI强化*指引单次强化
    private string CMD_X15_5 = "GUIReinforce/FormRoot/UICloseBtn";//关闭强化界面

    private string CMD_X16_1 = "GUIMainTank/ButtonPortAction/ButtonPortLeave";//GUI主界面*离开港口

    private string CMD_X17_1 = "GUIMainTank/TankRightBottom/BG/ditu/ButtonInvisible";//GUI主界面*勤务扩编
    /// <summary>
    /// The {0} is filled with a camp-specific map id in NewTeachX17, which overwrites this field
    /// with the result.
    /// </summary>
    private string CMD_X17_2 = "GUIWorldMap/WorldMap/{0}/EventBtn";//GUIWorldMap*勤务扩编中世界地图
    private string CMD_X17_3 = "GUIWorldMap/Port_InfoBG/GoBtn";//GUIWorldMap*勤务扩编中世界地图

    private string CMD_X19_1 = "EZ3DItemParent/900070100";//船坞大厅
    private string CMD_X19_2 = "GUIShipProduce/CustomRoot/BackGround2/ShipList/Mover/Container31/ItemBtn";//GUI造船*驱逐
    private string CMD_X19_3 = "GUIShipProduce/FormRoot/UICloseBtn";//关闭造船界面

    private string CMD_X20_1 = "GUIMainTank/TankRightBottom/BG/jiandui/ButtonInvisible";//GUI主界面*舰队
    private string CMD_X20_2 = "GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_zhizao";//GUI主界面*舰队中造船
    private string CMD_X20_3 = "item:1807506011,15:GUINewCard";//GUI图纸界面要点击的图纸
    private string CMD_X20_4 = "GUINewCard/CustomRoot/OwnPackage/OpBtn";//GUI图纸界面合成按钮
    private string CMD_X20_5 = "GUINewCardCm/CustomRoot/ConfirmBtn";//GUI确认
    private string CMD_X20_6 = "GUINewCard/CustomRoot/Show3DTank/Button1";//GUI合成卡片点击放大看3D图

    private string CMD_X21_1 = "EZ3DItemParent/900070100";//船坞大厅
    private string CMD_X21_2 = "GUIShipProduce/CustomRoot/BackGround2/ShipList/Mover/Container31/ItemBtn";//GUI造船*驱逐

    private string CMD_X22_1 = "GUIMainTank/TankRightBottom/BG/junguan/ButtonInvisible";//GUI主界面*军官
    private string CMD_X22_2 = "GUIMainTank/TankRightBottom/BG/junguan/group/Btn_peiyang";//GUI主界面*军官中训练
    private string CMD_X22_3 = "GUIGeneralInfo/CustomRoot/GLMainPanel/TrainBtn";//GUI军官培养界面*培养按钮
    private string CMD_X22_4 = "GUIGeneralInfo/CustomRoot/GLTrainPanel/Train2Btn";//GUI军官培养界面*点击4号位职业晶体
    private string CMD_X22_5 = "GUIGeneralInfo/CustomRoot/GLTrainPanel/SaveBtn";//GUI军官培养界面*点击确认
    private string CMD_X22_6 = "GUIGeneralInfo/FormRoot/UICloseBtn";//关闭军官界面

    private string CMD_X23_1 = "GUIMainTank/TankRightBottom/BG/junguan/ButtonInvisible";//GUI主界面*军官
    private string CMD_X23_2 = "GUIMainTank/TankRightBottom/BG/junguan/group/Btn_yaoji";//GUI主界面*军官中药剂
    private string CMD_X23_3 = "GUIGeneralInfo/CustomRoot/GLMainPanel/PotionBtn";//GUI军官培养界面*药剂按钮
    private string CMD_X23_4 = "GUIGeneralInfo/CustomRoot/GLPotionPanel/Potion0/ProgressBarMask";//GUI*药剂界面*经验药剂
    private string CMD_X23_5 = "GUIGeneralInfo/CustomRoot/GLPotionPanel/UsePotionBtn";//GUI*药剂界面*药剂使用按钮
    private string CMD_X23_6 = "GUIGeneralInfo/FormRoot/UICloseBtn";//关闭军官界面

    private string CMD_X24_1 = "GUIMainTank/ButtonActivity";//GUI主界面*收集部
    private string CMD_X24_2 = "GUIActivity/CustomRoot/PanelActivity/jingjichang";//GUI主界面*收集部中竞技场
    private string CMD_X24_3 = "GUIArena/CustomRoot/GeneralList/Mover/Container/GeneralInfo/General1/AvatarIcon";//军官伙伴
    private string CMD_X24_4 = "GUIArena/CustomRoot/StartPVPButton";//GUI竞技场*PVP开始按钮

    private string CMD_X25_1 = "EZ3DItemParent/900040100";//军神大厅
    private string CMD_X25_2 = "GUIHeadQuarter/CustomRoot/GeneralList/AvatarList/Mover/Container0/AvatarBG";//GUI军神*军神选择
    private string CMD_X25_3 = "GUIHeadQuarter/CustomRoot/Button1";//GUI军神*配置按钮

    private string CMD_X26_1 = "GUIMainTank/TankRightBottom/BG/junguan/ButtonInvisible";//GUI主界面*军官
    private string CMD_X26_2 = "GUIMainTank/TankRightBottom/BG/junguan/group/Btn_junhun";//GUI主界面*军官中军魂
    private string CMD_X26_3 = "GUIJunHun/CustomRoot/JunHunWaBtn";//GUI军魂*军魂挖按钮
    private string CMD_X26_4 = "GUIJunHunFlash/CustomRoot/FlashFunsPanel/GameObject/BuyBtn";//GUI军魂*军魂挖界面按钮
    private string CMD_X26_5 = "GUIJunHunFlash/CustomRoot/FlashFunsPanel/ButtonInvisible";//GUI军魂*关闭界面
    private string CMD_X26_6 = "GUIJunHunFlash/CustomRoot/PackedBlack_BG/Icon8";//GUI军魂*军魂挖获得碎片
    private string CMD_X26_7 = "GUIJunHunFlash/FormRoot/UICloseBtn";//GUI军魂*繁衍界面关闭按钮

    private string CMD_X27_1 = "GUIJunHun/CustomRoot/Package/packageList/Mover/Page0/ItemIcon0";//GUI军魂*军魂挖背包
    private string CMD_X27_2 = "GUIJunHun/CustomRoot/Equipment/PackageItemIcon0";//GUI军魂*驱逐的繁衍背包
    private string CMD_X27_3 = "GUIJunHun/CustomRoot/ZhuangeiBtn";//GUI军魂*装备按钮
    private string CMD_X27_4 = "GUIJunHun/FormRoot/UICloseBtn";//关闭军魂界面

    private string CMD_X28_1 = string.Empty; //GUI*植物工坊(低级建筑)

    private string CMD_X29_1 = "GUIMainTank/ButtonActivity";//GUI主界面*收集部
    private string CMD_X29_2 = "GUIActivity/CustomRoot/PanelActivity/richangrenwu";//GUI主界面*收集部中日常任务
    private string CMD_X29_3 = "GUITaskDaily/CustomRoot/BackGround7_530X550/StartButton";//GUI副界面*副本按钮
    private string CMD_X29_4 = "GUITaskDaily/CustomRoot/BackGround7_530X550/StartButton";//GUI副界面*副本按钮

    private string CMD_X30_1 = "GUITaskDaily/CustomRoot/BackGround7_530X550/StartButton";//副本
    private string CMD_X30_2 = "GUITaskDaily/FormRoot/UICloseBtn";//GUI*关闭按钮
    private string CMD_X30_3 = "GUITaskTrack/GameObject/MainTaskButton1";//主线任务剧情提示框

    private string CMD_X31_1 = "GUIMainTank/TankLeftBottom/Btn_gongji";//GUI主界面*攻击
    private string CMD_X31_2 = "GUICopySelect/CustomRoot/ScrollList/Mover/Container1/SingleCopy(Clone)/Bottom/ButtonWipe";//爬塔副本
    private string CMD_X31_3 = "GUICopySweep/CustomRoot/BackGround7PackageRight/Button1Sweep";//扫荡
    private string CMD_X31_4 = "GUICopySweep/FormRoot/UICloseBtn";//关闭扫荡界面

    private string CMD_X32_1 = "EZ3DItemParent/900010100";//赚钱大厅
    private string CMD_X32_2 = "GUIPortInvest/CustomRoot/InvestPanleMain/Slider1/Slider1 - Knob";//GUI投资*滚动条
    private string CMD_X32_3 = "GUIPortInvest/CustomRoot/InvestPanleMain/Button1Invest";//GUI投资确认按钮
    private string CMD_X32_4 = "GUIDialog/Button1OK";//投资提示框确认按钮

    private string CMD_X33_1 = "GUIMainTank/TankRightBottom/BG/jiandui/ButtonInvisible";//GUI主界面*舰队
    private string CMD_X33_2 = "GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_zhizao";//GUI主界面*舰队中造船
    private string CMD_X33_3 = "item:1807506101,15:GUINewCard";//GUI图纸界面要点击的图纸
    private string CMD_X33_4 = "GUINewCard/CustomRoot/ShipCardParent/CardComposeBtn";//GUI招式合成按钮
    private string CMD_X33_5 = "item:1807507121,15:GUINewCardC";//GUI招式合成中的招式卡
    private string CMD_X33_6 = "GUINewCardC/CustomRoot/AddOrUpdateBtn";//GUI招式合成界面加号
    private string CMD_X33_7 = "GUINewCardC/CustomRoot/ComposeBtn";//GUI招式合成界面合成按钮
    private string CMD_X33_8 = "GUINewCardC/CustomRoot/ComposeBtn";//GUI招式合成界面合成按钮
    private string CMD_X33_9 = "GUINewCardC/CustomRoot/ComposeBtn";//GUI招式合成界面合成按钮

    private string CMD_X38_1 = "GUIPublicWarn/BtnScrollList/Mover/ContainerYaoQianShu/YaoQianShu"; //出钱界面
    private string CMD_X39_1 = "GUIMainTank/TopLabel/BtnDiamondPlus"; //钻石不足指引
    private string CMD_X40_1 = "GUIMainTank/TopLabel/BtnOilPlus";//油不足指引
    #endregion
    //---- 临时存储建筑点击事件动作序列(TeachBegin) ----
    private List<JianTouObject> mJianTouNameList = new List<JianTouObject>();



    /// <summary>
    /// Name suffix of the per-server marker file; the file's presence records that the
    /// first-enter-game tutorial is done.
    /// </summary>
    private static readonly string FIRST_ENTER_GAME_TEACHING_DONE_FILE = "EnterGameTeachingDone.txt";

    /// <summary>
    /// While false, IsFirstEnterGameDone probes the marker file on every call instead of returning
    /// the cached result.
    /// </summary>
    private bool m_readFirstEnterGameData = false;
    /// <summary>
    /// Cached result of the marker-file probe; SetFirstEnterGameDone sets it to true.
    /// </summary>
    private bool m_firstEnterGameTeachingDone = false;

    /// <summary>
    /// 缓存的登录游戏服务器请求
    /// 等待新手引导处理完HIDE_LOGING的事件之后再发送
    /// </summary>
    [HideInInspector]
    public Packet m_bufferEnterGamePacket = null;

    [HideInInspector]
    public Packet m_bufferCreatePlayerPacket = null;

    /// <summary>
    /// Callback that WaitFind runs after creating an arrow record, passing that record. Guide steps
    /// use it to add highlight boxes as children of the new arrow.
    /// </summary>
    private delegate void CreateJianTouDelEvent(JianTouObject tJianTouObject);


    /// <summary>
    /// Finds the UI root and subscribes the tap, double-tap and knob-drag handlers to the UI
    /// library's static listeners. If UICamera is absent, mRootTran stays null and all arrow and
    /// visibility work is skipped.
    /// </summary>
    void Start()
    {
        GameObject go = GameObject.Find("UICamera");
        if (null != go)
        {
            mRootTran = go.transform;
        }

        //---- 增加事件监听 ----
        AutoSpriteControlBase.AddMouseTouchPtrListener(EZBtnClickedListener);
        // Double taps and knob drags both reach NewTriggerSave with type 2. Drags also carry the
        // knob value that drag steps compare against.
        UIButton.AddDoubleClickDelegateListener(NewButtonnDoubleEvent);
        UIScrollKnob.AddDragDelegateListener(NewBtnDragEvent);
    }


    /// <summary>
    /// Decides whether the tutorial runs and starts the first guide. Worked cases: "Teach" stores
    /// x64=0 and turns the tutorial on; "NoTeach" stores x64=-1 and turns it off. Otherwise a
    /// stored x64 of 0 turns it on, while any other value, or a missing key (read as -1), turns it
    /// off. NewOpenTeach("x03") then has an effect only when the tutorial is on and x03 is stored
    /// as 0.
    /// </summary>
    public void NewOpenFirstTeach()
    {
        if (mMiJiNum == MI_JI_TEACH_OPEN)
        {
            NewWriteSaveData("x64", 0);
            mIsOpenTeach = true;
        }
        else if (mMiJiNum == MI_JI_TEACH_CLOSE)
        {
            NewWriteSaveData("x64", -1);
            mIsOpenTeach = false;
        }
        else
        {
            // This read uses the current mIsOpenTeach. If it is already false, the read returns -1
            // and the tutorial stays off.
            int step = NewGetTeachStep("x64");
            if (step == 0)
            {
                mMiJiNum = MI_JI_TEACH_OPEN;
                mIsOpenTeach = true;
            }
            else
            {
                mMiJiNum = MI_JI_TEACH_CLOSE;
                mIsOpenTeach = false;
            }
        }
        NewOpenTeach("x03");
    }

    /// <summary>
    /// Called when a window opens. Hides or shows that window's buttons according to guide
    /// progress, then refreshes all guides so arrows for the new window can be placed. A step above
    /// 0 means started or finished, 0 means registered but not opened, and -1 means the key is
    /// unknown.
    /// </summary>
    public void NewOpenWindowEvent(string _guiName)
    {
        if (!mIsOpenTeach)
        {
            return;
        }
        #region 打开主界面
        // Main window: first resets panels and sub-menus to the locked layout, then each check
        // below re-enables what a started guide unlocks. Later checks can override earlier ones;
        // for example, once x08 has begun, Btn_zhenxing, hidden by the x07 block, is shown again.
        if ("GUIMainTank" == _guiName)
        {
            //打开主界面时 将一些按钮设置为可见或不可见状态
            NewSetVisableObj("GUIMainTank/TankLeftTop", true);
            NewSetVisableObj("GUIMainTank/TankRightTop", true);
            NewSetVisableObj("GUIMainTank/TankLeftBottom", false);
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG_Arrow", true);
            NewSetVisableObj("GUIMainTank/TankRightBottom/Btn", true);
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG_Arrow", true);
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG/jiandui/group", false);
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG/junguan/group", false);
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG/shejiao/group", false);
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG/zhanshu/group", false);

            if (NewGetTeachStep("x04") > 0)
            {
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/junguan", true);
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/junguan/group/Btn_junhun", false);
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/junguan/group/Btn_yaoji", false);
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/junguan/group/Btn_peiyang", false);
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/shejiao", true);
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/shejiao/group/Btn_gonghui", false);
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/shejiao/group/Btn_gonghui", false);
            }
            if (NewGetTeachStep("x06") > 0)
            {
                NewSetVisableObj("GUIMainTank/TankLeftBottom", true);
                NewSetVisableObj("GUIMainTank/TankLeftTop", true);
                NewSetVisableObj("GUIMainTank/TankRightTop", true);
            }
            if (NewGetTeachStep("x07") > 0)
            {
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/zhanshu", true);
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/zhanshu/group/Btn_zhenxing", false);
            }
            if (NewGetTeachStep("x08") > 0)
            {
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/zhanshu/group/Btn_zhenxing", true);
            }
            if (NewGetTeachStep("x11") > 0)
            {
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/jiandui", true);
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_qianghua", false);
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_zhizao", false);
            }
            if (NewGetTeachStep("x15") > 0)
            {
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_qianghua", true);
            }
            if (NewGetTeachStep("x17") > 0)
            {
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/ditu", true);
            }
            if (NewGetTeachStep("x20") > 0)
            {
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_zhizao", true);
            }
            if (NewGetTeachStep("x22") > 0)
            {
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/junguan/group/Btn_peiyang", true);
            }
            if (NewGetTeachStep("x23") > 0)
            {
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/junguan/group/Btn_yaoji", true);
            }
            if (NewGetTeachStep("x26") > 0)
            {
                NewSetVisableObj("GUIMainTank/TankRightBottom/BG/junguan/group/Btn_junhun", true);
            }
        }
        #endregion
        #region 其他界面
        else if ("GUICopySelect" == _guiName)
        {
            // The wipe buttons in Container0 to Container29 stay hidden until x31 has started
            // (step above 0), and are shown for every container after that.
            if (NewGetTeachStep("x31") <= 0)
            {
                for (int i = 0; i < 30; i++)
                {
                    NewSetVisableObj("GUICopySelect/CustomRoot/ScrollList/Mover/Container" + i + "/SingleCopy(Clone)/Bottom/ButtonWipe", false);
                }
            }
            else
            {
                for (int i = 0; i < 30; i++)
                {
                    NewSetVisableObj("GUICopySelect/CustomRoot/ScrollList/Mover/Container" + i + "/SingleCopy(Clone)/Bottom/ButtonWipe", true);
                }
            }
        }
        else if ("GUINewCard" == _guiName)
        {
            if (NewGetTeachStep("x33") <= 0)
            {
                NewSetVisableObj("GUINewCard/CustomRoot/ShipCardParent/CardComposeBtn", false);
            }
            else
            {
                NewSetVisableObj("GUINewCard/CustomRoot/ShipCardParent/CardComposeBtn", true);
            }

            // If the item is already owned when the window opens and x33 has started, x33 is
            // stored as finished and sent to the server. Its arrows then stop being placed.
            if (NewGetTeachStep("x33") > 0 && NewGetIsHaveItem(1807506101))
            {
                NewWriteSaveData("x33", TeachFinishedValue);
            }
        }
        else if ("GUINewCardC" == _guiName)
        {
            if (NewGetTeachStep("x33") > 0 && NewGetIsHaveItem(1807507121))
            {
                NewWriteSaveData("x33", TeachFinishedValue);
            }
        }
        else if ("GUIGeneralInfo" == _guiName)
        {
            //屏蔽军官培养及药剂按钮
            if (NewGetTeachStep("x22") == 0)
            {
                // Hidden only while x22 is exactly 0. An unknown key gives -1 and leaves the
                // button shown, unlike the "> 0" checks used for the main window.
                NewSetVisableObj("GUIGeneralInfo/CustomRoot/GLMainPanel/TrainBtn", false);
            }
            else
            {
                NewSetVisableObj("GUIGeneralInfo/CustomRoot/GLMainPanel/TrainBtn", true);
            }
            if (NewGetTeachStep("x23") == 0)
            {
                NewSetVisableObj("GUIGeneralInfo/CustomRoot/GLMainPanel/PotionBtn", false);
            }
            else
            {
                NewSetVisableObj("GUIGeneralInfo/CustomRoot/GLMainPanel/PotionBtn", true);
            }

        }
        else if ("GUITaskTrack" == _guiName)
        {
            // The whole task-track panel is hidden; it is shown again, together with
            // MainTaskButton0, only once x04 has started.
            NewSetVisableObj("GUITaskTrack", false);
            if (NewGetTeachStep("x04") > 0)
            {
                NewSetVisableObj("GUITaskTrack/MainTaskButton0", true);
                NewSetVisableObj("GUITaskTrack", true);
            }

        }
        else if ("GUIActivity" == _guiName)
        {
            // Both activity entries start hidden and are unlocked separately, by x24 and by x29.
            NewSetVisableObj("GUIActivity/CustomRoot/PanelActivity/jingjichang", false);
            NewSetVisableObj("GUIActivity/CustomRoot/PanelActivity/richangrenwu", false);
            if (NewGetTeachStep("x24") > 0)
            {
                NewSetVisableObj("GUIActivity/CustomRoot/PanelActivity/jingjichang", true);
            }
            if (NewGetTeachStep("x29") > 0)
            {
                NewSetVisableObj("GUIActivity/CustomRoot/PanelActivity/richangrenwu", true);
            }
        }
        #endregion
        #region --- 命令模式 公共调用 --- 打开一个界面就刷新一次地图上的指引清单
        // Runs for every opened window that passes the mIsOpenTeach check, including windows not
        // listed above.
        NewRefreshAllTeach();
        #endregion
    }


    /// <summary>
    /// Shows each port building and enables its collider only once the guide that introduces it has
    /// started. A step of 0 or -1 hides the building and disables every collider named after it.
    /// NewOpenTeach calls this after opening any guide, so newly unlocked buildings appear at once.
    /// </summary>
    public void NewTeachEnterPort()
    {
        if (!mIsOpenTeach)
        {
            return;
        }
        bool isShow = false;
        if (NewGetTeachStep("x03") <= 0)
        {
            isShow = false;
        }
        else
        {
            isShow = true;
        }
        NewSetVisableObj(CMD_X03_1, isShow);
        // Colliders are matched by object name alone, so the bare building id is passed, without
        // the EZ3DItemParent prefix.
        NewSetColliderEnabled("900060100", isShow);

        if (NewGetTeachStep("x19") <= 0)
        {
            isShow = false;
        }
        else
        {
            isShow = true;
        }
        NewSetVisableObj(CMD_X19_1, isShow);
        NewSetColliderEnabled("900070100", isShow);

        if (NewGetTeachStep("x07") <= 0)
        {
            isShow = false;
        }
        else
        {
            isShow = true;
        }
        NewSetVisableObj("EZ3DItemParent/900080100", isShow);
        NewSetColliderEnabled("900080100", isShow);

        if (NewGetTeachStep("x10") <= 0)
        {
            isShow = false;
        }
        else
        {
            isShow = true;
        }
        NewSetVisableObj(CMD_X10_1, isShow);
        NewSetColliderEnabled("900040100", isShow);

        if (NewGetTeachStep("x32") <= 0)
        {
            isShow = false;
        }
        else
        {
            isShow = true;
        }
        NewSetVisableObj(CMD_X32_1, isShow);
        NewSetColliderEnabled("900010100", isShow);

        if (NewGetTeachStep("x17") <= 0)
        {
            isShow = false;
        }
        else
        {
            isShow = true;
        }
        NewSetVisableObj("EZ3DItemParent/900030100", isShow);
        NewSetColliderEnabled("900030100", isShow);

        if (NewGetTeachStep("x04") <= 0)
        {
            isShow = false;
        }
        else
        {
            isShow = true;
        }
        NewSetVisableObj("EZ3DItemParent/900090100", isShow);
        NewSetColliderEnabled("900090100", isShow);
    }

    /// <summary>
    /// 强制完成引导任务
    /// </summary>
    /// <param name="key">引导任务键值</param>
    public void NewQiangZhiFinishTeach(string key)
    {
        // When the tutorial is off, the read gives -1, so this still writes. NewWriteSaveData
        // skips keys that are already finished and sends the value to the server. No refresh
        // follows, so arrows already placed remain until the next refresh.
        if (NewGetTeachStep(key) != TeachFinishedValue)
        {
            NewWriteSaveData(key, TeachFinishedValue);
        }
    }


    /// <summary>
    /// x25 选择新获得的军神
    /// </summary>
    public void NewUpdateGeneralEvent()
    {
        string cmd = string.Empty;
        int newGeneralLogicId = -1;
        cmd = "x25";
        newGeneralLogicId = -1;
        // The general id depends on camp. A camp other than the two listed leaves it at -1, and
        // x25 is finished only if the actor owns a general with the chosen logic id.
        if (Globals.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.ALLIED_POWERS)
        {
            newGeneralLogicId = 1100021000;
        }
        else if (Globals.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.AXIS_POWSERS)
        {
            newGeneralLogicId = 1100001000;
        }
        if (NewGetTeachStep(cmd) != TeachFinishedValue &&
            (Globals.Instance.MGameDataManager.MActorData.GetGeneralDataByLogicId(newGeneralLogicId) != null))
        {
            NewWriteSaveData(cmd, TeachFinishedValue);
        }
    }

    /// <summary>
    /// x08科技事件
    /// </summary>
    public void NewTechnologyEvent(int technologyTypeId, int technologyDegree)
    {
        // Opens x08 once tech type 630001 reaches level 2 or higher. Later calls do nothing,
        // because NewOpenTeach needs step 0.
        if (technologyTypeId == 630001 && technologyDegree >= 2)
        {
            NewOpenTeach("x08");
        }
    }
    /// <summary>
    /// 弹出窗口调用
    /// </summary>
    /// <param name="errorCode"></param>
    public void NewErrorCodeEvent(int errorCode)
    {
        // Maps failure codes to one-shot warning guides: 20007 opens x39 (arrow on the diamond
        // plus button) and 31002 opens x40 (the oil plus button). Each opens only from step 0, and
        // its single step stores the finished value on click.
        if (errorCode == 20006)//投资金币资源不足
        {
            NewOpenTeach("x38");
        }
        else if (errorCode == 20007)
        {
            NewOpenTeach("x39");
        }
        else if (errorCode == 31002)
        {
            NewOpenTeach("x40");
        }
    }

    /// <summary>
    /// Returns false when the tutorial is off, so guide checks that rely on it fail then. Otherwise
    /// it returns true for any nonzero count from ItemDataManager.
    /// </summary>
    public bool NewGetIsHaveItem(int itemId)
    {
        if (!mIsOpenTeach)
        {
            return false;
        }
        if (ItemDataManager.Instance.GetItemNumById(itemId, null) == 0)
        {
            return false;
        }
        return true;
    }



    /// <summary>
    /// 触发升级指引功能
    /// </summary>
    /// <param name="_level">玩家等级</param>
    /// <returns></returns>
    public bool NewLevelUpEvent(int _level)
    {
        // Returns false on every path. Any level from 2 to 150 opens x06.
        if (!mIsOpenTeach)
        {
            return false;
        }
        if (_level >= 2 && _level <= 150)
        {
            NewOpenTeach("x06");
        }
        return false;
    }

    /// <summary>
    /// 触发已接任务新手指引功能
    /// </summary>
    /// <param name="_taskId">任务ID</param>
    /// <returns></returns>
    public bool NewTaskAcceptedEvent(int _taskId)
    {
        if (!mIsOpenTeach)
        {
            return false;
        }
        // Task ids come in two parallel series, 7000000xx and 7000100xx, and the >= thresholds
        // cover both. Example: 700010020 opens testOpenOneTeachName and x04, but not x06, because
        // it is excluded by name. 700000020 is below 700000030, so it also skips x06. Always
        // returns false.
        if (_taskId == 700000020 || _taskId == 700010020)
        {
            NewOpenTeach(testOpenOneTeachName);
        }
        if (_taskId >= 700000020)
        {
            NewOpenTeach("x04");
        }
        if (_taskId >= 700000030 && _taskId != 700010020)
        {
            NewOpenTeach("x06");
        }

        //---- 接完其中的任务开启相应指引 ----
        if (_taskId == 700000020 || _taskId == 700010020)
        {
            // Reopening x04 here does nothing when the threshold check above has already moved it
            // from 0 to 1.
            NewOpenTeach("x04");
        }
        else if (_taskId == 700000060 || _taskId == 700010060)
        {
            NewOpenTeach("x09");
        }
        else if (_taskId == 700000070 || _taskId == 700010070)
        {
            NewOpenTeach("x10");
        }
        if (_taskId == 700000170 || _taskId == 700010170)
        {
            NewOpenTeach("x17");
        }
        return false;
    }

    /// <summary>
    /// 触发已完成任务新手指引功能
    /// </summary>
    /// <param name="_taskId">任务ID</param>
    /// <returns></returns>
    public bool NewTaskFinishedEvent(int _taskId)
    {
        if (!mIsOpenTeach)
        {
            return false;
        }

        // Opens the same threshold guides as NewTaskAcceptedEvent, then at most one guide from the
        // chain below. Guides already past step 0 ignore the call. Always returns false.
        if (_taskId == 700000020 || _taskId == 700010020)
        {
            NewOpenTeach(testOpenOneTeachName);
        }
        if (_taskId >= 700000020)
        {
            NewOpenTeach("x04");
        }
        if (_taskId >= 700000030 && _taskId != 700010020)
        {
            NewOpenTeach("x06");
        }
        if (_taskId == 700000030 || _taskId == 700010030)
        {
            NewOpenTeach("x07");
        }
        else if (_taskId == 700000080 || _taskId == 700010080)
        {
            NewOpenTeach("x11");
        }
        else if (_taskId == 700000100 || _taskId == 700010100)
        {
            NewOpenTeach("x12");
        }
        else if (_taskId == 700000150 || _taskId == 700010150)
        {
            NewOpenTeach("x15");
        }
        else if (_taskId == 700000160 || _taskId == 700010160)
        {
            NewOpenTeach("x16");
        }
		else if (_taskId == 700000180 || _taskId == 700010180)
		{
			NewOpenTeach("x18");
		}
        else if (_taskId == 700000210 || _taskId == 700010210)
        {
            NewOpenTeach("x19");
        }
        else if (_taskId == 700000260 || _taskId == 700010260)
        {
            NewOpenTeach("x22");
        }
        else if (_taskId == 700000270 || _taskId == 700010270)
        {
            NewOpenTeach("x23");
        }
        else if (_taskId == 700000280 || _taskId == 700010280)
        {
            NewOpenTeach("x24");
        }
        else if (_taskId == 700000290 || _taskId == 700010290)
        {
            NewOpenTeach("x25");
        }
        else if (_taskId == 700000300 || _taskId == 700010300)
        {
            NewOpenTeach("x26");
        }
        else if (_taskId == 700000350 || _taskId == 700010350)
        {
            NewOpenTeach("x29");
        }
        else if (_taskId == 700000370 || _taskId == 700010370)
        {
            NewOpenTeach("x31");
        }
        else if (_taskId == 700000380 || _taskId == 700010380)
        {
            NewOpenTeach("x32");
        }
        else if (_taskId == 700000550 || _taskId == 700010550)
        {
            NewOpenTeach("x33");
        }
        return false;
    }

    public bool NewEnterBattleEvent(int _copyId) // 简化为进战斗即打开引导
    {
        if (!mIsOpenTeach)
        {
            return false;
        }
        // Either id range opens x13. NewTeachX13 places no arrows, so the only effect is the
        // stored step 1, which is sent to the server.
        if (_copyId >= 1701010050 && _copyId <= 1702000000)
        {
            NewOpenTeach("x13");
        }
        if (_copyId >= 1702010050 && _copyId <= 1703000000)
        {
            NewOpenTeach("x13");
        }
        return false;
    }


    /// <summary>
    /// Each NewTeachXnn method reads its key's step and places the arrow for that step. The step
    /// argument given to NewSetJianTouPos is the value a click records: the click stores that value
    /// plus one, or the finished value when TeachFinishedValue is passed. These methods run on
    /// every refresh, and WaitFind skips an arrow whose record already exists, so repeated calls do
    /// not stack arrows.
    /// </summary>
    private void NewTeachX03()
    {
        string keyStep = "x03";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            // Both camp branches replace this word id before it is used; the arrow's X offset also
            // differs by camp.
            int wordId_yinbin = 20000001;
            if (Globals.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.ALLIED_POWERS)
            {
                wordId_yinbin = 22600012;
                NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X03_1, wordId_yinbin, 90, -290, 0, -10, mNewJianTouA, false);
            }
            else
            {
                wordId_yinbin = 22600166;
                NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X03_1, wordId_yinbin, 90, -230, 0, -10, mNewJianTouA, false);
            }
            // Pans the main camera to the building the arrow points at.
            MoveCameraToTargetBuilding("900060100");
        }
        else if (TeachFinishedValue == step)
        {
        }
    }

    private void NewTeachX04()
    {
        string keyStep = "x04";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetVisableObj(CMD_X04_1, true);
            // The trailing arguments false, 0, false mean: not click-anywhere, no drag threshold,
            // and the advance to step 2 is kept locally rather than sent to the server.
            NewSetJianTouPos(keyStep, step, CMD_X04_1, 22600013, 90, -300, 0, -10, mNewJianTouA, false, 0, false);
        }
        else if (step == 2)
        {
            // Step 2 records TeachFinishedValue, so a click on the copy's enter button finishes
            // x04.
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X04_2, 22600014, 180, 0, -150, -2, mNewJianTouA, false);
        }
        else if (step == 3)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X04_3, 22600015, 90, -300, 0, -10, mNewJianTouA);
        }
        else if (TeachFinishedValue == step)
        {
        }
    }

    //探索解锁后打开此指引
    public void ShowXunLuTeach()
    {
        // Places the finishing x04 arrow on the pathfinding button, with offsets different from
        // step 3, whatever the current x04 step is. A click there stores x04 as finished.
        NewSetJianTouPos("x04", TeachFinishedValue, CMD_X04_3, 22600015, 180, 0, -180, -10, mNewJianTouA);
    }

    /// <summary>
    /// Only reads the step; x05 places no arrows. NewTeachX13, X14, X16, X18 and X30 follow the
    /// same pattern.
    /// </summary>
    private void NewTeachX05()
    {
        string keyStep = "x05";
        int step = NewGetTeachStep(keyStep);
    }

    private void NewTeachX06()
    {
        string keyStep = "x06";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetVisableObj("GUIMainTank/TankLeftBottom", true);
            NewSetVisableObj("GUIMainTank/TankLeftTop", true);
            NewSetVisableObj("GUIMainTank/TankRightTop", true);
            // Every x06 step is click-anywhere: the bubble gets a screen-sized trigger collider,
            // and any tap advances the step. For example, at step 2 any tap stores 3 and the arrow
            // moves to the diamond button.
            NewSetJianTouPos(keyStep, step, CMD_X06_1, 22600105, 180, 0, -230, -10, mNewJianTouA, true);
        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, step, CMD_X06_2, 22600106, 180, 0, -170, -10, mNewJianTouA, true);
        }
        else if (step == 3)
        {
			NewSetJianTouPos(keyStep, step, CMD_X06_3, 22600107, 180, 0, -160, -10, mNewJianTouA, true);
        }
        else if (step == 4)
        {
            NewSetJianTouPos(keyStep, step, CMD_X06_4, 22600108, 180, 0, -145, -10, mNewJianTouA, true);
        }
        else if (step == 5)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X06_5, 22600109, 180, 0, -185, -10, mNewJianTouA, true);
        }
        else if (TeachFinishedValue == step)
        {
        }
    }

    private void NewTeachX07()
    {
        string keyStep = "x07";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            // Steps 1 and 2 advance only locally. Steps 3 to 9 use the defaults, so their clicks
            // are sent to the server.
            NewSetJianTouPos(keyStep, step, CMD_X07_1, 22600029, 0, 0, 150, 0, mNewJianTouA, false, 0, false);
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG/zhanshu", true);
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG/zhanshu/group/Btn_zhenxing", false);
        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, step, CMD_X07_2, 22600029, 0, 0, 150, -10, mNewJianTouA, false, 0, false);
        }
        else if (step == 3)
        {
            NewSetJianTouPos(keyStep, step, CMD_X07_3, 22600030, 180, 0, -140, -10, mNewJianTouA);
        }
        else if (step == 4)
        {
            NewSetJianTouPos(keyStep, step, CMD_X07_4, 22600031, 270, 240, 0, -100, mNewJianTouA);
        }
        else if (step == 5)
        {
            NewSetJianTouPos(keyStep, step, CMD_X07_5, 22600065, 270, 280, 0, -10, mNewJianTouA);
        }
        else if (step == 6)
        {
            NewSetJianTouPos(keyStep, step, CMD_X07_6, 22600129, 90, -240, 0, -10, mNewJianTouA);
        }
        else if (step == 7)
        {
            NewSetJianTouPos(keyStep, step, CMD_X07_7, 22600018, 135, -135, -100, -10, mNewJianTouA);
        }
        else if (step == 8)
        {
            NewSetJianTouPos(keyStep, step, CMD_X07_8, 22600123, 270, 280, 0, -10, mNewJianTouA);
        }
        else if (step == 9)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X07_9, 22600130, 90, -240, 0, -10, mNewJianTouA);
        }
        else if (TeachFinishedValue == step)
        {
            // Finishing x07 opens x08 and x09. Each NewOpenTeach that finds step 0 triggers a
            // nested NewRefreshAllTeach; the nesting ends because the key is set to 1 first.
            NewOpenTeach("x08");
            NewOpenTeach("x09");
        }
    }

    private void NewTeachX08()
    {
        string keyStep = "x08";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetJianTouPos(keyStep, step, CMD_X08_1, 22600016, 0, 0, 150, 0, mNewJianTouA);
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG/zhanshu/group/Btn_zhenxing", true);
        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X08_2, 22600016, 0, 0, 160, -1, mNewJianTouA);
        }
        else if (TeachFinishedValue == step)
        {
        }
    }

    private void NewTeachX09()
    {
        string keyStep = "x09";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetJianTouPos(keyStep, step, CMD_X09_1, 22600088, 180, 16, -190, -1, mNewJianTouA, false, 0, false);
            // Reaching x09 forces x07 to finished, whatever step x07 had reached.
            NewWriteSaveData("x07", TeachFinishedValue);
        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, step, CMD_X09_2, 22600089, 90, -220, 0, -1, mNewJianTouA, false, 0, false);
        }
        else if (step == 3)
        {
            NewSetJianTouPos(keyStep, step, CMD_X09_3, 22600090, 0, 0, 170, -10, mNewJianTouA);
        }
        else if (step == 4)
        {
            // A null template shows no bubble. WaitFind opens a teach dialog with this word id and
            // expects a click on the dialog's OK button, so tapping GUIDialog/Button1OK finishes
            // x09. The close-button path must still resolve for this to happen.
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X09_4, 22600131, 135, -135, -90, -1, null);
        }
        else if (TeachFinishedValue == step)
        {

        }
    }

    private void NewTeachX10()
    {
        string keyStep = "x10";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetJianTouPos(keyStep, step, CMD_X10_1, 22600019, 90, -270, 0, -1, mNewJianTouA, false, 0, false);
            MoveCameraToTargetBuilding("900040100");
        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, step, CMD_X10_2, 22600020, 0, 0, 170, -1, mNewJianTouA);
        }
        else if (step == 3)
        {
            // For a camp other than these two, step 3 places nothing.
            if (Globals.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.ALLIED_POWERS)
            {
                NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X10_3, 22600132, 180, 0, -160, -1, null);
            }
            else if (Globals.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.AXIS_POWSERS)
            {
                NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X10_3, 22600152, 180, 0, -160, -1, null);
            }
        }
        else if (TeachFinishedValue == step)
        {
        }
    }

    private void NewTeachX11()
    {
        string keyStep = "x11";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetJianTouPos(keyStep, step, CMD_X11_1, 22600021, 0, 0, 150, -1, mNewJianTouA, false, 0, false);
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG/jiandui", true);
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_qianghua", false);
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_zhizao", false);
        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, step, CMD_X11_2, 22600021, 0, 0, 150, -1, mNewJianTouA, false, 0, false);
        }
        else if (step == 3)
        {
            NewSetJianTouPos(keyStep, step, CMD_X11_3, 22600043, 0, 0, 140, -10, mNewJianTouA, false, 0, false);
        }
        else if (step == 4)
        {
            NewSetJianTouPos(keyStep, step, CMD_X11_4, 22600126, 180, 0, -180, -10, mNewJianTouA, false, 0, false);
        }
        else if (step == 5)
        {
            NewSetJianTouPos(keyStep, step, CMD_X11_5, 22600112, 0, 0, 170, -1, mNewJianTouA);
        }
        else if (step == 6)
        {
            // Same dialog pattern as the last step of x09: the OK button of the teach dialog
            // finishes x11.
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X11_6, 22600133, 135, -135, -90, -1, null);
        }
        else if (TeachFinishedValue == step)
        {
        }
    }

    private void NewTeachX12()
    {
        string keyStep = "x12";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetJianTouPos(keyStep, step, CMD_X12_1, 22600021, 0, 0, 150, -1, mNewJianTouA, false, 0, false);
        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, step, CMD_X12_2, 22600021, 0, 0, 150, -1, mNewJianTouA, false, 0, false);
        }
        else if (step == 3)
        {
            NewSetJianTouPos(keyStep, step, CMD_X12_3, 22600088, 180, 0, -190, -2, mNewJianTouA, false, 0, false);
        }
        else if (step == 4)
        {
            // Item-spec target: the package icon for item 1802401000 whose path lies inside
            // GUIShipInfo.
            NewSetJianTouPos(keyStep, step, CMD_X12_4, 22600062, 180, 0, -175, -10, mNewJianTouA, false, 0, false);
        }
        else if (step == 5)
        {
            NewSetJianTouPos(keyStep, step, CMD_X12_5, 22600069, 270, 200, 0, -10, mNewJianTouA);
        }
        else if (step == 6)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X12_6, 22600134, 135, -135, -90, -1, null);
        }
        else if (TeachFinishedValue == step)
        {
        }
    }

    private void NewTeachX13()
    {
        string keyStep = "x13";
        int step = NewGetTeachStep(keyStep);
    }

    private void NewTeachX14()
    {
        string keyStep = "x14";
        int step = NewGetTeachStep(keyStep);
    }



    private void NewTeachX15()
    {
        string keyStep = "x15";
        int step = NewGetTeachStep(keyStep);
        // At VIP level 1 or higher, step 4 is skipped locally: the stored value stays 4, but the
        // step-5 arrow is placed, and clicking it writes the finished value.
        if (Globals.Instance.MGameDataManager.MActorData.VipData.Level >= 1 && step == 4)
        {
            step = 5;
        }
        if (step == 1)
        {
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_qianghua", true);
            NewSetJianTouPos(keyStep, step, CMD_X15_1, 22600039, 0, 0, 150, -1, mNewJianTouA, false, 0, false);
        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, step, CMD_X15_2, 22600039, 0, 0, 150, -1, mNewJianTouA, false, 0, false);
        }
        else if (step == 3)
        {
            NewSetJianTouPos(keyStep, step, CMD_X15_3, 22600127, 90, -260, 0, -10, mNewJianTouA);
        }
        else if (step == 4)
        {
            // Click-anywhere step that is sent to the server. The callback adds a 430 by 45
            // highlight box positioned 400 to the right of the new arrow. The CMD_X15_3 path only
            // has to exist.
            NewSetJianTouPos(keyStep, step, CMD_X15_4, 22600135, 90, -400, 74, -10, mNewJianTouA, true, 0, true, delegate(JianTouObject tJianTouObject)
            {
                // 增强框
                NewSetHighLightBox(CMD_X15_3, 400, 0, -12, 430, 45, mNewJianTouB, tJianTouObject);
            });
        }
        else if (step == 5)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X15_5, 22600136, 135, -135, -90, -1, null);
        }
        else if (TeachFinishedValue == step)
        {
        }
    }

    private void NewTeachX16()
    {
        string keyStep = "x16";
        int step = NewGetTeachStep(keyStep);
    }

    private void NewTeachX17()
    {
        string keyStep = "x17";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG/ditu", true);
            NewSetJianTouPos(keyStep, step, CMD_X17_1, 22600033, 0, 0, 150, -1, mNewJianTouA, false, 0, false);
        }
        else if (step == 2)
        {
            if (Globals.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.ALLIED_POWERS)
            {
                // Overwrites the field; for example, ALLIED_POWERS gives
                // GUIWorldMap/WorldMap/1600000002/EventBtn. Once formatted, no {0} remains, so
                // later calls keep the first result.
                CMD_X17_2 = string.Format(CMD_X17_2, 1600000002);
            }
            else if (Globals.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.AXIS_POWSERS)
            {
                CMD_X17_2 = string.Format(CMD_X17_2, 1600000006);
            }
            else if (Globals.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.NEUTRAL)
            {
                CMD_X17_2 = string.Format(CMD_X17_2, 1600000003);
            }
            else
            {
                CMD_X17_2 = string.Format(CMD_X17_2, 1600000004);
            }
            NewSetJianTouPos(keyStep, step, CMD_X17_2, 22600113, 180, 0, -190, -11, mNewJianTouA);

        }
        else if (step == 3)
        {

            // Rotation 45 gives a bottom-right arrow in WaitFind.
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X17_3, 22600035, 45, -150, 120, 0, mNewJianTouA);
        }
        else if (TeachFinishedValue == step)
        {
        }
    }

    private void NewTeachX18()
    {
		string keyStep = "x18";
		int step = NewGetTeachStep(keyStep);
	}

    private void NewTeachX19()
    {
        string keyStep = "x19";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetJianTouPos(keyStep, step, CMD_X19_1, 22600092, 90, -240, 0, -1, mNewJianTouA, false);
            // Pans to the shipyard building so its arrow is in view.
            MoveCameraToTargetBuilding("900070100");
        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, step, CMD_X19_2, 22600093, 180, 0, -140, -1, mNewJianTouA);
        }
        else if (step == 3)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X19_3, 22600137, 135, -135, -90, -1, null);
        }
        else if (TeachFinishedValue == step)
        {
            // Finishing x19 opens x20.
            NewOpenTeach("x20");
        }
    }

    private void NewTeachX20()
    {
        string keyStep = "x20";
        int step = NewGetTeachStep(keyStep);
        // Every x20 step records its own number, so the click on step 5 stores 6, and this method
        // has no branch for 6. AAAA places the arrow that finishes x20.
        if (step == 1)
        {
            NewSetJianTouPos(keyStep, step, CMD_X20_1, 22600041, 0, 0, 150, -10, mNewJianTouA, false, 0, false);
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG/jiandui/group/Btn_zhizao", true);
        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, step, CMD_X20_2, 22600041, 0, 0, 150, -10, mNewJianTouA, false, 0, false);
        }
        else if (step == 3)
        {
            if (Globals.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.ALLIED_POWERS)
            {
                // Allied players get a different blueprint item spec, and the field keeps it
                // afterwards.
                CMD_X20_3 = "item:1807506101,15:GUINewCard";
            }
            NewSetJianTouPos(keyStep, step, CMD_X20_3, 22600094, 180, 0, -200, -10, mNewJianTouA, false, 0, false);
        }
        else if (step == 4)
        {
            NewSetJianTouPos(keyStep, step, CMD_X20_4, 22600146, 0, 0, 150, -10, mNewJianTouA, false, 0, false);
        }
        else if (step == 5)
        {
            NewSetJianTouPos(keyStep, step, CMD_X20_5, 22600146, 0, 0, 150, -10, mNewJianTouA, false, 0, false);
        }
        else if (TeachFinishedValue == step)
        {
            NewOpenTeach("x21");
        }
    }
    /// <summary>
    /// Public hook: places a dialog-style finishing arrow for x20 (null template), which requires
    /// the 3D-view button path to exist, and opens x21.
    /// </summary>
    public void AAAA()
    {
        NewSetJianTouPos("x20", TeachFinishedValue, CMD_X20_6, 22600138, 0, 0, 170, -10, null);
        NewOpenTeach("x21");
    }

    /// <summary>
    /// Public hook: sets x20 back to 5 through ReceiveOK, which bypasses the finished guard and the
    /// server, then re-places the step-5 arrow.
    /// </summary>
    public void BBBB()
    {
        ReceiveOK("x20", 5);
        NewSetJianTouPos("x20", 5, CMD_X20_5, 22600146, 0, 0, 150, -10, mNewJianTouA, false, 0, false);
    }

    private void NewTeachX21()
    {
        string keyStep = "x21";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetJianTouPos(keyStep, step, CMD_X21_1, 22600092, 90, -240, 0, -10, mNewJianTouA, false);
            MoveCameraToTargetBuilding("900070100");
        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X21_2, 22600124, 0, 0, 160, -1, mNewJianTouA);
        }
        else if (TeachFinishedValue == step)
        { }
    }

    private void NewTeachX22()
    {
        string keyStep = "x22";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetJianTouPos(keyStep, step, CMD_X22_1, 22600128, 0, 0, 150, -1, mNewJianTouA, false, 0, false);
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG/junguan/group/Btn_peiyang", true);

        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, step, CMD_X22_2, 22600128, 0, 0, 150, -1, mNewJianTouA, false, 0, false);
        }
        else if (step == 3)
        {
            NewSetJianTouPos(keyStep, step, CMD_X22_3, 22600044, 0, 0, 140, -10, mNewJianTouA, false, 0, false);
        }
        else if (step == 4)
        {
            NewSetJianTouPos(keyStep, step, CMD_X22_4, 22600147, 0, 0, 170, -10, mNewJianTouA, false, 0, false);
        }
        else if (step == 5)
        {
            NewSetJianTouPos(keyStep, step, CMD_X22_5, 22600068, 0, 0, 140, -10, mNewJianTouA);
        }
        else if (step == 6)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X22_6, 22600140, 135, -135, -90, -1, null);
        }
        else if (TeachFinishedValue == step)
        {
        }
    }

    private void NewTeachX23()
    {
        string keyStep = "x23";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG/junguan/group/Btn_yaoji", true);
            NewSetJianTouPos(keyStep, step, CMD_X23_1, 22600128, 0, 0, 150, -1, mNewJianTouA, false, 0, false);

        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, step, CMD_X23_2, 22600128, 0, 0, 150, -1, mNewJianTouA, false, 0, false);
        }
        else if (step == 3)
        {
            NewSetVisableObj(CMD_X23_3, true);
            NewSetJianTouPos(keyStep, step, CMD_X23_3, 22600148, 0, 0, 140, -10, mNewJianTouA);
        }
        else if (step == 4)
        {
            // Step 4 places no arrow unless item 1805001000 is owned and the tutorial is on.
            if (NewGetIsHaveItem(1805001000))
            {
                NewSetJianTouPos(keyStep, step, CMD_X23_4, 22600095, 180, 0, -180, -1, mNewJianTouA);
            }
        }
        else if (step == 5)
        {
            NewSetJianTouPos(keyStep, step, CMD_X23_5, 22600149, 0, 0, 160, -10, mNewJianTouA);
        }
        else if (step == 6)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X23_6, 22600141, 135, -135, -90, -1, null);
        }
        else if (TeachFinishedValue == step)
        {
        }
    }

    private void NewTeachX24()
    {
        string keyStep = "x24";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetJianTouPos(keyStep, step, CMD_X24_1, 22600036, 270, 220, 0, -1, mNewJianTouA, false, 0, false);
        }
        else if (step == 2)
        {
            NewSetVisableObj(CMD_X24_2, true);
            NewSetJianTouPos(keyStep, step, CMD_X24_2, 22600036, 180, 0, -180, -1, mNewJianTouA);
        }
        else if (step == 3)
        {
            NewSetJianTouPos(keyStep, step, CMD_X24_3, 22600037, 180, 0, -200, -10, mNewJianTouA, false, 0, false);
        }
        else if (step == 4)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X24_4, 22600038, 0, 0, 165, -10, mNewJianTouA);
        }
        else if (TeachFinishedValue == step)
        {
        }
    }

    private void NewTeachX25()
    {
        string keyStep = "x25";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetJianTouPos(keyStep, step, CMD_X25_1, 22600019, 90, -270, 0, -1, mNewJianTouA, false, 0, false);
            MoveCameraToTargetBuilding("900040100");
        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, step, CMD_X25_2, 22600091, 180, 0, -250, -1, mNewJianTouA);
        }
        else if (step == 3)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X25_3, 22600020, 0, 0, 170, -1, mNewJianTouA);
        }
        else if (TeachFinishedValue == step)
        {
        }
    }

    private void NewTeachX26()
    {
        string keyStep = "x26";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetVisableObj("GUIMainTank/TankRightBottom/BG/junguan/group/Btn_junhun", true);
            NewSetJianTouPos(keyStep, step, CMD_X26_1, 22600096, 0, 0, 150, -10, mNewJianTouA, false, 0, false);
        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, step, CMD_X26_2, 22600096, 0, 0, 150, -10, mNewJianTouA, false, 0, false);
        }
        else if (step == 3)
        {
            NewSetJianTouPos(keyStep, step, CMD_X26_3, 22600097, 270, 220, 0, -10, mNewJianTouA);
        }
        else if (step == 4)
        {
            // Click-anywhere step. The callback highlights an 850 by 114 box offset from the new
            // arrow; CMD_X26_3 is only checked for existence.
            NewSetJianTouPos(keyStep, step, CMD_X26_4, 22600115, 0, 360, 350, -50, mNewJianTouA, true, 0, true, delegate(JianTouObject tJianTouObject)
            {
                NewSetHighLightBox(CMD_X26_3, -70, -325, -1, 850, 114, mNewJianTouB, tJianTouObject);
            });
        }
        else if (step == 5)
        {
            // Same pattern: a tall 100 by 400 box placed relative to the new arrow, with CMD_X26_4
            // only checked for existence.
            NewSetJianTouPos(keyStep, step, CMD_X26_5, 22600116, 90, -230, 160, -50, mNewJianTouA, true, 0, true, delegate(JianTouObject tJianTouObject)
            {
                // 碎片框主框
                NewSetHighLightBox(CMD_X26_4, 240, -15, -15, 100, 400, mNewJianTouB, tJianTouObject);
            });
        }
        else if (step == 6)
        {
            NewSetJianTouPos(keyStep, step, CMD_X26_6, 22600117, 180, 0, -150, -10, mNewJianTouA);
        }
        else if (step == 7)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X26_7, 22600142, 180, 0, -195, -10, mNewJianTouA);
        }
        else if (TeachFinishedValue == step)
        {
            // Finishing x26 opens x27.
            NewOpenTeach("x27");
        }
    }

    private void NewTeachX27()
    {
        string keyStep = "x27";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetJianTouPos(keyStep, step, CMD_X27_1, 22600099, 180, 0, -160, -10, mNewJianTouA);
        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, step, CMD_X27_2, 22600100, 180, 0, -150, -10, mNewJianTouA);
        }
        else if (step == 3)
        {
            NewSetJianTouPos(keyStep, step, CMD_X27_3, 22600069, 0, 0, 150, -10, mNewJianTouA);
        }
        else if (step == 4)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X27_4, 22600143, 135, -135, -90, -10, null);
        }
        else if (TeachFinishedValue == step)
        {
        }
    }

    private void NewTeachX28()
    {//植物工坊(低级建筑)
    }

    private void NewTeachX29()
    {
        string keyStep = "x29";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetJianTouPos(keyStep, step, CMD_X29_1, 22600052, 270, 220, 0, -1, mNewJianTouA, false, 0, false);
        }
        else if (step == 2)
        {
            NewSetVisableObj(CMD_X29_2, true);
            NewSetJianTouPos(keyStep, step, CMD_X29_2, 22600052, 270, 220, 0, -1, mNewJianTouA);
        }
        // This if is separate from the chain above, but step can hold only one value, so it
        // behaves like else if.
        if (step == 3)
        {
            NewSetJianTouPos(keyStep, step, CMD_X29_3, 22600150, 0, 0, 160, -10, mNewJianTouA);
        }
        else if (step == 4)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X29_4, 22600144, 180, 0, -120, -1, null);
        }
        else if (TeachFinishedValue == step)
        {
            // Finishing x29 opens x30, which places no arrows.
            NewOpenTeach("x30");
        }
    }

    private void NewTeachX30()
    {
        string keyStep = "x30";
        int step = NewGetTeachStep(keyStep);
    }

    private void NewTeachX31()
    {
        string keyStep = "x31";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetJianTouPos(keyStep, step, CMD_X31_1, 22600151, 0, 0, 170, -10, mNewJianTouA, false, 0, false);
        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, step, CMD_X31_2, 22600056, 180, 0, -170, -100, mNewJianTouA, false, 0, false);
        }
        else if (step == 3)
        {
            NewSetJianTouPos(keyStep, step, CMD_X31_3, 22600058, 90, -200, 0, -1, mNewJianTouA);
        }
        else if (step == 4)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X31_4, 22600145, 135, -135, -90, -1, null);
        }
        else if (TeachFinishedValue == step)
        {
        }
    }

    private void NewTeachX32()
    {
        string keyStep = "x32";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetJianTouPos(keyStep, step, CMD_X32_1, 22600026, 90, -240, 0, -10, mNewJianTouA, false, 0, false);
            MoveCameraToTargetBuilding("900010100");
        }
        else if (step == 2)
        {
            // Drag step: val 0.05 becomes DragVal, so NewTriggerSave advances only on a knob drag
            // whose value exceeds 0.05. For example, a drag to 0.03 leaves step 2, while a drag to
            // 0.08 stores step 3.
            NewSetJianTouPos(keyStep, step, CMD_X32_2, 22600027, 0, 0, 190, -1, mNewJianTouA, false, 0.05f);
        }
        else if (step == 3)
        {
            NewSetJianTouPos(keyStep, step, CMD_X32_3, 22600028, 90, -220, 0, -1, mNewJianTouA);
        }
        else if (step == 4)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X32_4, 22600066, 90, -220, 0, -1, mNewJianTouA);
        }
        else if (TeachFinishedValue == step)
        {
        }
    }

    private void NewTeachX33()
    {
        string keyStep = "x33";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            NewSetJianTouPos(keyStep, step, CMD_X33_1, 22600041, 0, 0, 170, 0, mNewJianTouA, false, 0, false);
        }
        else if (step == 2)
        {
            NewSetJianTouPos(keyStep, step, CMD_X33_2, 22600041, 0, 0, 170, 0, mNewJianTouA, false, 0, false);
        }
        else if (step == 3)
        {
            // Each camp gets its own blueprint item spec. For any other camp, the field keeps its
            // earlier value.
            if (Globals.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.ALLIED_POWERS)
            {
                CMD_X33_3 = "item:1807503091,15:GUINewCard";
            }
            else if (Globals.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.AXIS_POWSERS)
            {
                CMD_X33_3 = "item:1807503011,15:GUINewCard";
            }
            NewSetJianTouPos(keyStep, step, CMD_X33_3, 22600094, 180, 0, -200, -1, mNewJianTouA, false, 0, false);
        }
        else if (step == 4)
        {
            NewSetJianTouPos(keyStep, step, CMD_X33_4, 22600059, 0, 0, 180, -1, mNewJianTouA, false, 0, false);
        }
        else if (step == 5)
        {
            if (Globals.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.ALLIED_POWERS)
            {
                CMD_X33_5 = "item:1807506101,15:GUINewCardC";
            }
            else if (Globals.Instance.MGameDataManager.MActorData.BasicData.CampID == CampType.AXIS_POWSERS)
            {
                CMD_X33_5 = "item:1807506011,15:GUINewCardC";
            }
            NewSetJianTouPos(keyStep, step, CMD_X33_5, 22600101, 180, 0, -180, -10, mNewJianTouA, false, 0, false);
        }
        else if (step == 6)
        {
            NewSetJianTouPos(keyStep, step, CMD_X33_6, 22600102, 0, 0, 170, -10, mNewJianTouA, false, 0, false);
        }
        else if (step == 7)
        {
            // Click-anywhere step kept locally. The callback draws a 476 by 150 highlight box next
            // to the new arrow; CMD_X33_6 is only checked for existence.
            NewSetJianTouPos(keyStep, step, CMD_X33_7, 22600119, 270, 560, 240, -50, mNewJianTouA, true, 0, false, delegate(JianTouObject tJianTouObject)
            {
                NewSetHighLightBox(CMD_X33_6, -408, 00, -14, 476, 150, mNewJianTouB, tJianTouObject);
            });
        }
        else if (step == 8)
        {
            NewSetJianTouPos(keyStep, step, CMD_X33_8, 22600120, 270, 560, 65, -50, mNewJianTouA, true, 0, false, delegate(JianTouObject tJianTouObject)
            {
                NewSetHighLightBox(CMD_X33_7, -408, 00, -15, 476, 70, mNewJianTouB, tJianTouObject);
            });
        }
        else if (step == 9)
        {
            NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X33_9, 22600103, 0, 0, 170, -10, mNewJianTouA, false);
        }
        else if (TeachFinishedValue == step)
        {
        }

    }

    private void NewTeachX34()
    {
    }

    private void NewTeachX35()
    {//npc 公会事件
    }

    private void NewTeachX36()
    {//军官挖掘事件
    }

    private void NewTeachX37()
    {//植物科技事件
    }

    private void NewTeachX38()
    {
        string keyStep = "x38";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            // NewSetJianTouPos returns false only when the tutorial is off or mRootTran is null;
            // x38 then goes back to 0 so a later error can reopen it. A target that WaitFind
            // cannot find does not reset it.
            if (!NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X38_1, 22600041, 0, 0, 170, 0, mNewJianTouA, false))
            {
                NewWriteSaveData(keyStep, 0);
            }
        }
    }

    private void NewTeachX39()
    {
        string keyStep = "x39";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            if (!NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X39_1, 22600041, 0, 0, 170, 0, mNewJianTouA, false))
            {
                NewWriteSaveData(keyStep, 0);
            }
        }
    }
    private void NewTeachX40()
    {
        string keyStep = "x40";
        int step = NewGetTeachStep(keyStep);
        if (step == 1)
        {
            if (!NewSetJianTouPos(keyStep, TeachFinishedValue, CMD_X40_1, 22600041, 0, 0, 170, 0, mNewJianTouA, false))
            {
                NewWriteSaveData(keyStep, 0);
            }
        }
    }





    /// <summary>
    /// Central click handler. Finds the first arrow record this input satisfies, destroys its
    /// arrow, removes the record and, when the step moves forward, saves the new step and refreshes
    /// all guides. A record matches when its name equals the clicked path plus key plus step, when
    /// it has a drag threshold, or when it accepts clicks anywhere. Unmatched records passed over
    /// before the match are dropped if the input is a close button of their window.
    /// </summary>
    private void NewTriggerSave(string _fullName, int type, float val = 0)
    {
        if (_fullName.Length > 0)
        {
            Debug.Log("------_fullName- = " + _fullName);
        }
        string detKey = string.Empty;
        int detStep = 0;
        int sendStep = 0;

        JianTouObject tmp = null;

        for (int i = 0; i < mJianTouNameList.Count; i++)
        {
            JianTouObject tJianTouObject = mJianTouNameList[i];
            // Example: record x04 step 1 is named GUITaskTrack/MainTaskButton0x041, and a tap on
            // GUITaskTrack/MainTaskButton0 builds the same string and matches.
            if (tJianTouObject.JianTouName == _fullName + tJianTouObject.Key + tJianTouObject.Value || tJianTouObject.DragVal > 0 || tJianTouObject.CanClickAnyWhere)
            {
                tmp = tJianTouObject;
                if (tJianTouObject.DragVal > 0) //处理拖动
                {
                    // Taps and double taps pass val 0. When they reach a drag record they return
                    // here without change, and later records are not checked in that call.
                    if (val > tJianTouObject.DragVal)
                    {
                        tJianTouObject.DragVal = 0;
                    }
                    else
                    {
                        return;
                    }
                }
                GameObject tJianTou = GameObject.Find(tJianTouObject.JianTouName);
                if (null != tJianTou)
                {
                    Destroy(tJianTou);
                }
                if (tJianTouObject.go != null)
                {
                    // Destroy completes at the end of the frame. Renaming first means a
                    // GameObject.Find on the record name in the meantime does not return the
                    // object being destroyed.
                    tJianTouObject.go.name = tJianTouObject.go.name + "__";
                    Destroy(tJianTouObject.go);
                }

                detKey = tJianTouObject.Key;
                detStep = tJianTouObject.Value;
                // A finished record stores TeachFinishedValue. detStep is set one below it so the
                // sendStep > detStep test below passes. Otherwise sendStep is the next step; for
                // example, Value 3 sends 4.
                if (detStep == TeachFinishedValue)
                {
                    detStep = TeachFinishedValue - 1;
                    sendStep = TeachFinishedValue;
                }
                else
                {
                    // Looping records reset their key to 0 and return without a refresh, so the
                    // guide waits for the next NewOpenTeach.
                    if (detStep == TeachXunHuanValue)
                    {
                        NewWriteSaveData(detKey, 0);
                        mJianTouNameList.RemoveAt(i);
                        return;
                    }
                    sendStep = detStep + 1;
                }
                mJianTouNameList.RemoveAt(i);
                break;
            }
            else
            {
                string[] parts = _fullName.Split('/');
                if (parts.Length > 1 && parts[0] == tJianTouObject.guiName) //关闭相应界面
                {
                    // Example: tapping GUIShipInfo/FormRoot/UICloseBtn drops every unmatched
                    // record whose window is GUIShipInfo. Their steps stay unchanged, so the next
                    // refresh places those arrows again. The i-- keeps the loop from skipping the
                    // element that shifts into this slot.
                    if (parts[parts.Length - 1] == "UICloseBtn" || parts[parts.Length - 1] == "CloseBtn")
                    {
                        GameObject tJianTou = GameObject.Find(tJianTouObject.JianTouName);
                        if (null != tJianTou)
                        {
                            Destroy(tJianTou);
                        }
                        if (tJianTouObject.go != null)
                        {
                            Destroy(tJianTouObject.go);
                        }
                        mJianTouNameList.RemoveAt(i);
                        i--;
                    }
                }
            }
        }
        // Both values stay 0 when nothing matched.
        if (sendStep == 0 || detStep == 0)
        {
            return;
        }
        if (sendStep > detStep)
        {
            // Whether the step is sent to the server comes from the matched record. tmp is set
            // whenever detStep is nonzero, because both come from the same match.
            NewWriteSaveData(detKey, sendStep, tmp == null ? false : tmp.IsSaveToServer);
            NewRefreshAllTeach();
        }
    }

    /// <summary>
    /// Returns -1 for unknown keys, and for every key while the tutorial is off. Guides then
    /// neither open (NewOpenTeach needs 0) nor place arrows.
    /// </summary>
    public int NewGetTeachStep(string key)
    {
        if (!mNewTeachDataDic.ContainsKey(key) || !mIsOpenTeach)
        {
            return -1;
        }
        return mNewTeachDataDic[key];
    }

    /// <summary>
    /// Starts a guide only from step 0: stores 1 (sent to the server), updates port buildings, then
    /// refreshes. Keys at -1, at a higher step or finished are left alone, so repeated triggers
    /// have no effect.
    /// </summary>
    private void NewOpenTeach(string key)
    {
        int step = NewGetTeachStep(key);
        if (step == 0)
        {
            NewWriteSaveData(key, 1);
            NewTeachEnterPort();
            NewRefreshAllTeach();
        }
    }



    /// <summary>
    /// Calls every guide method in key order, so every guide whose step changed places its current
    /// arrow, including guides opened by another guide's finish branch. Finish branches may call
    /// NewOpenTeach, which nests another full refresh.
    /// </summary>
    private void NewRefreshAllTeach()
    {
        //刷新所有引导步骤 - 之所以每次全部刷新 是因为引导步骤可能跨模块

        this.NewTeachX03();

        this.NewTeachX04();
        this.NewTeachX05();
        this.NewTeachX06();

        this.NewTeachX07();
        this.NewTeachX08();

        this.NewTeachX09();
        this.NewTeachX10();
        this.NewTeachX11();
        this.NewTeachX12();

        this.NewTeachX13();
        this.NewTeachX14();

        this.NewTeachX15();
        this.NewTeachX16();

        this.NewTeachX17();
        this.NewTeachX18();

        this.NewTeachX19();
        this.NewTeachX20();
        this.NewTeachX21();

        this.NewTeachX22();
        this.NewTeachX23();
        this.NewTeachX24();

        this.NewTeachX25();
        this.NewTeachX26();
        this.NewTeachX27();

        this.NewTeachX28();
        this.NewTeachX29();
        this.NewTeachX30();

        this.NewTeachX31();
        this.NewTeachX32();
        this.NewTeachX33();
        this.NewTeachX34();
        this.NewTeachX35();
        this.NewTeachX36();
        this.NewTeachX37();

        this.NewTeachX38();
        this.NewTeachX39();
        this.NewTeachX40();
    }

    //---- 管理新手引导过程 ----
    public void EZBtnClickedListener(POINTER_INFO ptr)
    {
        if (ptr.targetObj == null)
        {
            return;
        }
        // Only taps on enabled controls count; all other pointer events are ignored.
        if (ptr.targetObj.controlIsEnabled && ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            NewButtonTapEvent(ptr.targetObj);
        }
    }

    /// <summary>
    /// Converts the tapped control into its path under UICamera and passes it on as a tap. For
    /// players below level 2, or with no actor data yet, the path is also reported to Statistics.
    /// </summary>
    public void NewButtonTapEvent(IUIObject _btn)
    {
        try
        {
            // Reading _btn.name sits inside the try, so an exception there, such as a null _btn,
            // is logged and the tap ignored.
            if (_btn.name == "GUIPreLogin")
            {
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogWarning(ex.Message + "\n" + ex.StackTrace);
            return;
        }

        if (!mIsOpenTeach)
        {
            return;
        }
        string _fullName = GetFullPathFrmGO(_btn.gameObject);
        if (Globals.Instance.MGameDataManager.MActorData == null || Globals.Instance.MGameDataManager.MActorData.BasicData.Level < 2)
        {
            Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.GUIButtonEvent, "ButtonEvent", _fullName);
        }
        NewTriggerSave(_fullName, 1);



    }

    /// <summary>
    /// Building clicks arrive as the building object's name. Prefixing EZ3DItemParent/ forms the
    /// same path as CMD strings such as CMD_X03_1.
    /// </summary>
    public void NewBuildingClickedEvent(string _name)
    {
        if (!mIsOpenTeach)
        {
            return;
        }
        NewTriggerSave("EZ3DItemParent/" + _name, 0);
    }

    /// <summary>
    /// 双击按钮时触发引导
    /// </summary>
    /// <param name="obj">按钮obj</param>
    public void NewButtonnDoubleEvent(IUIObject obj)
    {
        if (!mIsOpenTeach)
        {
            return;
        }
        if (obj.controlIsEnabled)
        {
            string _fullName = GetFullPathFrmGO(obj.gameObject);
            NewTriggerSave(_fullName, 2);
        }
    }

    /// <summary>
    /// 拖动滚动条时触发引导
    /// </summary>
    /// <param name="obj">滚动条obj</param>
    /// <param name="val">拖动值</param>
    public void NewBtnDragEvent(IUIObject obj, float val)
    {
        if (!mIsOpenTeach)
        {
            return;
        }
        if (obj.controlIsEnabled)
        {
            string _fullName = GetFullPathFrmGO(obj.gameObject);
            // val is the knob's drag value; NewTriggerSave compares it with a record's DragVal.
            NewTriggerSave(_fullName, 2, val);
        }
    }

    /// <summary>
    /// Shows or hides a UI subtree by toggling SpriteRoot and SpriteText rendering, and returns
    /// false when the root or path is missing. With isHaveChilds true (the default), every
    /// descendant, inactive ones included, is changed, and each SpriteRoot's BoxCollider follows
    /// the visibility. With false, only the object's own SpriteRoot and SpriteText change, and
    /// colliders are left as they are.
    /// </summary>
    private bool NewSetVisableObj(string _fullName, bool _isShow, bool isHaveChilds = true)
    {
        if (null == mRootTran)
        {
            return false;
        }
        Transform tran = mRootTran.Find(_fullName);
        if (null != tran)
        {
            if (!isHaveChilds)//签出来的小船
            {
                SpriteRoot spriteRoot = tran.GetComponent<SpriteRoot>();
                if (spriteRoot == null)
                {
                    return false;
                }
                // TeachRenderEnabled is cleared before unhiding and set after hiding, so it is
                // true while this method keeps the sprite hidden.
                if (_isShow)
                {
                    if (spriteRoot.spriteMesh != null)
                    {
                        spriteRoot.spriteMesh.TeachRenderEnabled = false;
                    }
                    else
                    {
                        Debug.LogError("---------------------------- = " + spriteRoot.gameObject.name);
                    }
                    spriteRoot.Hide(false);
                }
                else
                {
                    spriteRoot.Hide(true);
                    if (spriteRoot.spriteMesh != null)
                    {
                        spriteRoot.spriteMesh.TeachRenderEnabled = true;
                    }
                    else
                    {
                        Debug.LogError("---------------------------- = " + spriteRoot.gameObject.name);
                    }
                }
                SpriteText spriteText = tran.GetComponent<SpriteText>();
                if (spriteText == null)
                {
                    // A missing SpriteText returns false, even though the SpriteRoot above has
                    // already been changed.
                    return false;
                }
                if (_isShow)
                {
                    spriteText.TeachRenderEnabled = false;
                    spriteText.Hide(false);
                }
                else
                {
                    spriteText.Hide(true);
                    spriteText.TeachRenderEnabled = true;
                }
                return true;
            }
            SpriteRoot[] srs = tran.GetComponentsInChildren<SpriteRoot>(true);
            foreach (SpriteRoot sr in srs)
            {
                if (_isShow)
                {
                    if (sr.spriteMesh != null)
                    {
                        sr.spriteMesh.TeachRenderEnabled = false;
                    }
                    else
                    {
                        Debug.LogError("---------------------------- = " + sr.gameObject.name);
                    }
                    sr.Hide(false);
                }
                else
                {
                    sr.Hide(true);
                    if (sr.spriteMesh != null)
                    {
                        sr.spriteMesh.TeachRenderEnabled = true;
                    }
                    else
                    {
                        Debug.LogError("---------------------------- = " + sr.gameObject.name);
                    }
                }

                //----- 若为collider 其enabled属性改为显示状态 ------
                BoxCollider boxCollider = sr.gameObject.GetComponent<BoxCollider>();
                if (boxCollider != null)
                {
                    boxCollider.enabled = _isShow;
                }
            }
            SpriteText[] spriteTexts = tran.GetComponentsInChildren<SpriteText>(true);
            foreach (SpriteText spriteText in spriteTexts)
            {
                if (_isShow)
                {
                    spriteText.TeachRenderEnabled = false;
                    spriteText.Hide(false);
                }
                else
                {
                    spriteText.Hide(true);
                    spriteText.TeachRenderEnabled = true;
                }
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// 设置碰撞盒的状态 使能或关闭
    /// </summary>
    /// <param name="name"></param>
    /// <param name="_isShow"></param>
    private void NewSetColliderEnabled(string name, bool _isShow)
    {
        // Scans every active collider in the scene and compares its object name exactly, so all
        // colliders with that name change together.
        Collider[] cols = FindObjectsOfType(typeof(Collider)) as Collider[];
        if (cols == null)
        {
            return;
        }
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].name == name)
            {
                cols[i].enabled = _isShow;
            }
        }
    }

    /// <summary>
    /// 设置高亮框方法
    /// </summary>
    /// <param name="_fullName">全称路径 - 可相对</param>
    /// <param name="_offX">偏移量X</param>
    /// <param name="_offY">偏移量Y</param>
    /// <param name="_offZ">偏移量Z</param>
    /// <param name="_sizeX">高亮框宽度</param>
    /// <param name="_sizeY">高亮框高度</param>
    /// <param name="_srcJianTou">高亮框一个模板 克隆出来使用</param>
    /// <returns></returns>
    private bool NewSetHighLightBox(string _fullName, float _offX, float _offY, float _offZ, float _sizeX, float _sizeY, GameObject _srcJianTou, JianTouObject tJianTouObject = null)
    {
        // The path only has to resolve. The box itself is parented to the arrow named by
        // tJianTouObject and positioned by the offsets relative to that arrow, so it is destroyed
        // together with the arrow.
        if (null == mRootTran || _srcJianTou == null)
        {
            return false;
        }
        Transform parent = mRootTran.Find(_fullName);
        if (null != parent)
        {
            GameObject highLightBox = null;
            if (null != _srcJianTou)
            {
                // The box name joins the path and the numbers: GUIReinforce/CustomRoot/Button1
                // with 400, 0, -12, 430, 45 gives GUIReinforce/CustomRoot/Button14000-1243045. An
                // existing object with that name means the box is already in place.
                if (GameObject.Find(_fullName + _offX + _offY + _offZ + _sizeX + _sizeY) != null)
                {
                    return true;
                }
                highLightBox = (GameObject)GameObject.Instantiate(_srcJianTou);
            }
            if (null != highLightBox && tJianTouObject != null)
            {
                GameObject tjj2 = GameObject.Find(tJianTouObject.JianTouName);
                if (tjj2 == null)
                {
                    return false;
                }
                highLightBox.name = _fullName + _offX + _offY + _offZ + _sizeX + _sizeY;
                highLightBox.transform.parent = tjj2.transform;
                highLightBox.transform.localPosition = new Vector3(_offX, _offY, _offZ);
                highLightBox.transform.localScale = Vector3.one;

                BackGroundPackage tBackGroundPackage = highLightBox.GetComponent<BackGroundPackage>();
                // BackGroundPackage resizes the box to the given width and height.
                tBackGroundPackage.width = _sizeX;
                tBackGroundPackage.height = _sizeY;
                tBackGroundPackage.AdjustSize();

                // An extra mNewJianTouC clone sits at the arrow's origin.
                GameObject jiantou3 = (GameObject)GameObject.Instantiate(mNewJianTouC);
                if (null != jiantou3)
                {
                    jiantou3.transform.parent = tjj2.transform;
                    jiantou3.transform.localPosition = Vector3.zero;
                }

            }
        }
        return true;
    }


    /// <summary>
    /// 显示指引箭头方法
    /// </summary>
    /// <param name="_key">引导模块键值</param>
    /// <param name="_step">点击后记录的引导步骤</param>
    /// <param name="_fullName">全称路径 - 可相对</param>
    /// <param name="_worldId">文字ID</param>
    /// <param name="_rotate">方向0 - 360 每45度一变换</param>
    /// <param name="_offX">偏移量X</param>
    /// <param name="_offY">偏移量Y</param>
    /// <param name="_offZ">偏移量Z</param>
    /// <param name="_srcJianTou">指引一个模板 克隆出来使用</param>
    /// <returns></returns>
    private bool NewSetJianTouPos(string _key, int _step, string _fullName, int _worldId, int _rotate, float _offX, float _offY, float _offZ, GameObject _srcJianTou, bool _canClickAnyWhere = false, float val = 0, bool IsSaveToServer = true, CreateJianTouDelEvent _CreateJianTouDelEvent = null)
    {
        // Schedules arrow creation in the WaitFind coroutine and returns true at once; it returns
        // false only when the tutorial is off or mRootTran is null. Whether the target is found is
        // decided later, so true does not mean an arrow appeared.
        if (!mIsOpenTeach)
        {
            return false;
        }
        if (null == mRootTran)
        {
            return false;
        }
        StartCoroutine(WaitFind(_key, _step, _fullName, _worldId, _rotate, _offX, _offY, _offZ, _srcJianTou, _canClickAnyWhere, val, IsSaveToServer, _CreateJianTouDelEvent));

        return true;
    }


    /// <summary>
    /// Coroutine body of NewSetJianTouPos. Resolves the target, skips duplicates, adds a
    /// JianTouObject record to mJianTouNameList, clones the template under the target with its text
    /// and arrow direction, then runs the optional callback. Nothing is added when the target
    /// cannot be resolved.
    /// </summary>
    IEnumerator WaitFind(string _key, int _step, string _fullName, int _worldId, int _rotate, float _offX, float _offY, float _offZ, GameObject _srcJianTou, bool _canClickAnyWhere = false, float val = 0, bool IsSaveToServer = true, CreateJianTouDelEvent _CreateJianTouDelEvent = null)
    {
        // Defers the search until after the current frame instead of running it at once.
        yield return new WaitForSeconds(0);
        Transform tran = null;
        // Item spec example: item:1807506011,15:GUINewCard splits into id 1807506011, type 15 and
        // prefix GUINewCard, and the first icon for that id whose path starts with the prefix is
        // used. StartsWith also accepts longer window names, such as GUINewCardC. With no match,
        // any icon of type 15 is used.
        if (_fullName.StartsWith("item:"))
        {
            List<PackageUnit.IconData> mFindItemList = new List<PackageUnit.IconData>();
            string[] strParts = _fullName.Split(':');
            if (strParts.Length >= 2)
            {
                string[] item_type = strParts[1].Split(',');
                if (item_type.Length <= 0)
                {
                    yield break;
                }
                int itemId = 0;
                int itemType = 0;
                if (item_type.Length == 1)
                {
                    itemId = int.Parse(item_type[0]);
                }
                else
                {
                    itemId = int.Parse(item_type[0]);
                    itemType = int.Parse(item_type[1]);
                }
                bool isFind = false;
                PackageUnit.GetItemIconFromPackagesByType(itemId, itemType, mFindItemList);
                for (int i = 0; i < mFindItemList.Count; i++)
                {
                    tran = mFindItemList[i].checkButton.transform;
                    _fullName = GetFullPathFrmGO(tran.gameObject);
                    if (strParts.Length >= 3)
                    {
                        if (_fullName.StartsWith(strParts[2]))
                        {
                            isFind = true;
                            break;
                        }
                        else
                        {
                            tran = null;
                        }
                    }
                    else
                    {
                        isFind = true;
                        break;
                    }
                }
                if (!isFind)
                {
                    PackageUnit.IconData iconData = PackageUnit.GetAnyItemIconFromPackagesByType(itemType);
                    if (iconData != null)
                    {
                        tran = iconData.checkButton.transform;
                        _fullName = GetFullPathFrmGO(tran.gameObject);
                    }
                }
            }
        }
        else
        {
            tran = mRootTran.Find(_fullName);
        }
        // A null template means a dialog will be shown, so the expected click path becomes the
        // dialog's OK button.
        if (null == _srcJianTou)
        {
            _fullName = "GUIDialog/Button1OK";
        }
        if (null != tran)
        {
            for (int i = 0; i < mJianTouNameList.Count; i++)
            {
                JianTouObject tJianTouObject = mJianTouNameList[i];
                // A record with the same path, key and step already exists, so nothing is added;
                // this keeps repeated refreshes from stacking arrows. Coroutines resume one at a
                // time, so two started in the same frame cannot both pass this check.
                if (tJianTouObject.JianTouName == _fullName + _key + _step)
                {
                    yield break;
                }
            }

            string[] names1 = _fullName.Split('/');
            JianTouObject tJianTouObject1 = new JianTouObject();
            // The record name is path + key + step, which NewTriggerSave rebuilds from the clicked
            // path; for example, GUIMainTank/TankLeftTop/Btn_namex061.
            tJianTouObject1.JianTouName = _fullName + _key + _step;
            if (names1.Length > 0)
            {
                tJianTouObject1.guiName = names1[0];
            }
            tJianTouObject1.Key = _key;
            tJianTouObject1.Value = _step;
            tJianTouObject1.CanClickAnyWhere = _canClickAnyWhere;
            tJianTouObject1.DragVal = val;
            tJianTouObject1.IsSaveToServer = IsSaveToServer;
            mJianTouNameList.Add(tJianTouObject1);

            GameObject jianTou = null;
            if (null != _srcJianTou)
            {
                jianTou = (GameObject)GameObject.Instantiate(_srcJianTou);
                if (null != jianTou)
                {
                    jianTou.name = tJianTouObject1.JianTouName;
                    tJianTouObject1.go = jianTou;
                    if (tJianTouObject1.CanClickAnyWhere)
                    {
                        BoxCollider bc = jianTou.gameObject.GetComponent<BoxCollider>();
                        if (bc != null)
                        {
                            // A click-anywhere arrow gets a 5000 by 5000 trigger collider covering
                            // taps across the screen.
                            bc.size = new Vector3(5000, 5000, 1);
                            bc.center = new Vector3(1, 1, 5);
                            bc.isTrigger = true;
                        }
                    }

                    TeachBubble tTeachBubble = jianTou.GetComponent<TeachBubble>();
                    if (tTeachBubble != null)
                    {
                        if (_worldId != -1)
                        {
                            if (GameDefines.ToastEnabled)
                            {
                                // With toasts enabled, the key and step are appended to the word
                                // text; for example, " x061".
                                tTeachBubble.SetText(Globals.Instance.MDataTableManager.GetWordText(_worldId) + " " + _key + _step);
                            }
                            else
                            {
                                tTeachBubble.SetText(Globals.Instance.MDataTableManager.GetWordText(_worldId));
                            }
                        }
                        else
                        {
                            tTeachBubble.SetText(null);
                        }

                        // The bubble is parented to the target, so the offsets are local to it and
                        // the bubble moves with it.
                        tTeachBubble.gameObject.transform.parent = tran;
                        tTeachBubble.gameObject.transform.localPosition = new Vector3(_offX, _offY, _offZ);
                        tTeachBubble.gameObject.transform.localScale = Vector3.one;

                        // Angles map to arrow sides in 45 degree steps: 0 gives e_bottom, 90
                        // e_right, 180 e_top, 270 e_left. Any other value gives e_noArrow.
                        switch (_rotate)
                        {
                            case 0:
                                tTeachBubble.SetArrowType(TeachBubble.ArrowType.e_bottom);
                                break;
                            case 45:
                                tTeachBubble.SetArrowType(TeachBubble.ArrowType.e_bottomRight);
                                break;
                            case 90:
                                tTeachBubble.SetArrowType(TeachBubble.ArrowType.e_right);
                                break;
                            case 135:
                                tTeachBubble.SetArrowType(TeachBubble.ArrowType.e_topRight);
                                break;
                            case 180:
                                tTeachBubble.SetArrowType(TeachBubble.ArrowType.e_top);
                                break;
                            case 225:
                                tTeachBubble.SetArrowType(TeachBubble.ArrowType.e_topLeft);
                                break;
                            case 270:
                                tTeachBubble.SetArrowType(TeachBubble.ArrowType.e_left);
                                break;
                            case 315:
                                tTeachBubble.SetArrowType(TeachBubble.ArrowType.e_bottomLeft);
                                break;
                            default:
                                tTeachBubble.SetArrowType(TeachBubble.ArrowType.e_noArrow);
                                break;
                        }
                    }
                    else
                    {
                        jianTou.transform.parent = tran;
                        jianTou.transform.localPosition = new Vector3(_offX, _offY, _offZ);
                        jianTou.transform.localScale = Vector3.one;
                    }
                    //--当该控件位于未显示界面，则将指引屏蔽掉
                    jianTou.SetActiveRecursively(tran.gameObject.active);
                }
            }
            else
            {
                // The dialog is created only when no GUIDialog window exists; the record was added
                // either way.
                GUIDialog tGUIDialog = Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>();
                if (tGUIDialog == null)
                {
                    Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
                    {
                        gui.SetTextAnchor(ETextAnchor.MiddleCenter);
                        gui.SetDialogType(EDialogType.TEACH_WARN, Globals.Instance.MDataTableManager.GetWordText(_worldId),Globals.Instance.MDataTableManager.GetWordText(30000077));
                    }, EDialogStyle.DialogOk);
                }
            }

            // Runs for every created record, including the dialog case.
            if (_CreateJianTouDelEvent != null)
            {
                _CreateJianTouDelEvent(tJianTouObject1);
            }
        }
    }

    /// <summary>
    /// Returns the GUIMainTank component of the main window under UICamera, or null when that
    /// window is absent.
    /// </summary>
    private GUIMainTank NewGetGUIMain()
    {
        Transform gui_MainTransform = mRootTran.Find("GUIMainTank");
        if (gui_MainTransform != null)
        {
            return gui_MainTransform.GetComponent<GUIMainTank>();
        }
        return null;
    }


    /// <summary>
    /// Builds the slash-separated path from the object up to, but not including, UICamera. For
    /// example, ButtonEnter under UICamera/GUICopySelect/CustomRoot gives
    /// GUICopySelect/CustomRoot/ButtonEnter. Without a UICamera ancestor, the path starts at the
    /// scene root; called on UICamera itself, it returns null.
    /// </summary>
    private string GetFullPathFrmGO(GameObject go)
    {
        string key = null;
        Transform tran = go.transform;

        while (tran.name != "UICamera")
        {
            if (key != null)
            {
                key = tran.name + "/" + key;
            }
            else
            {
                key = tran.name;
            }

            tran = tran.parent;
            if (tran == null)
                break;
        }

        return key;
    }

    //---- 在这里控制指引状态流水线----流水线指优先级----
    public void ReceiveOK(string key, int newValue)
    {
        // Writes the step directly. Unlike NewWriteSaveData, it can overwrite a finished guide and
        // sends nothing to the server, and no refresh follows.
        mNewTeachDataDic[key] = newValue;
    }

    /// <summary>
    /// Stores a step unless the key already holds TeachFinishedValue, so finishing is permanent
    /// through this path. A stored change is reported to the server unless IsSaveToServer is false.
    /// Unlike NewGetTeachStep, it does not check mIsOpenTeach.
    /// </summary>
    private void NewWriteSaveData(string detkey, int newValue, bool IsSaveToServer = true)
    {
        if (!mNewTeachDataDic.ContainsKey(detkey) || mNewTeachDataDic[detkey] != TeachFinishedValue)
        {
            mNewTeachDataDic[detkey] = newValue;
            if (IsSaveToServer)
            {
                NetSender.Instance.RequestPlayerBeginnerFinish(detkey, newValue);
            }
        }
    }

    /// <summary>
    /// 移动镜头到city建筑物
    /// </summary>
    /// <param name="name"></param>
    private void MoveCameraToTargetBuilding(string name)
    {
        // Moves the camera to the first held building whose scene object has this name. A null
        // list or no match does nothing.
        Dictionary<int, Building> buildings = Singleton<GameStatusManager>.Instance.MPortStatus.GetHoldBuildingList();

        if (null == buildings)
        {
            return;
        }

        foreach (int tid in buildings.Keys)
        {
            if (buildings[tid].U3DGameObject.name == name)
            {
                Singleton<GameStatusManager>.Instance.MPortStatus.MainCameraMoveTo(buildings[tid].U3DGameObject, null);
                break;
            }
        }
    }

    /// <summary>
    /// 收到接口判断是否进入第一次进入游戏引导
    /// </summary>
    /// <returns></returns>
    public bool IsFirstEnterGameDone()
    {
        if (!m_readFirstEnterGameData)
        {
            try
            {
                // Marker file per game server: persistentDataPath, "/", the server id, then
                // EnterGameTeachingDone.txt. Opening it for reading succeeds only if it exists, so
                // success means done; any exception, including a missing file or no current
                // server, means not done.
                string file = Application.persistentDataPath + "/"
                    + Globals.Instance.MLSNetManager.CurrGameServer.id + FIRST_ENTER_GAME_TEACHING_DONE_FILE;
                System.IO.FileStream fileStream = new System.IO.FileStream(file,
                    System.IO.FileMode.Open, System.IO.FileAccess.Read);

                fileStream.Close();
                m_firstEnterGameTeachingDone = true;
            }
            catch (Exception ex)
            {
                m_firstEnterGameTeachingDone = false;
                Debug.Log("IsFirstEnterGameDone is false " + ex.Message);
            }
        }

        return m_firstEnterGameTeachingDone;
    }

    public void SetFirstEnterGameDone()
    {
        try
        {
            // Creates the marker file, or truncates it if it exists; the file stays empty.
            string file = Application.persistentDataPath + "/"
                + Globals.Instance.MLSNetManager.CurrGameServer.id + FIRST_ENTER_GAME_TEACHING_DONE_FILE;
            System.IO.FileStream fileStream = new System.IO.FileStream(file,
                System.IO.FileMode.Create, System.IO.FileAccess.Write);

            fileStream.Close();
        }
        catch (Exception ex)
        {
            Debug.LogError(FIRST_ENTER_GAME_TEACHING_DONE_FILE + " create failed! Error: " + ex.Message);
        }

        // Set whether or not the file was created.
        m_firstEnterGameTeachingDone = true;
    }
}
