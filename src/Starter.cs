using UnityEngine;

/// <summary>
/// The first scene's start component: it puts the game's managers on its own object, registers
/// them in Globals, reads the settings and sets the game going: the tables load, then the login
/// server is reached.
/// </summary>
public partial class Starter : MonoBehaviour
{
    public const string ROOT_NAME = "Starter";

    /// <summary>
    /// The text language: 0 Chinese, 1 and 2 the others the text tables hold.
    /// </summary>
    public static int Language = 0;

    public bool isAnimationOn = false;
    public bool StartLowPerformenceStat = false;
    public Packet m_bufferLoginProofPacket;

    private ISubscriber _mTablesLoaded;
    private ISubscriber _mTablesProgress;

    /// <summary>
    /// The first scene's root object with this component, as the player loads it.
    /// </summary>
    public static GameObject CreateRoot()
    {
        GameObject root = new GameObject(ROOT_NAME);
        root.AddComponent<Starter>();
        return root;
    }

    void Awake()
    {
        // The code pages Unity's runtime carries (the guild texts count their bytes in GB2312).
        System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
        GameDefines.ReadConfigFile();
        // The dialogs' "don't ask again" choices that GUIDialog saved in an earlier start.
        GUIDialog.ReadPopTipsConfig();
        Language = GameDefines.Setting_Language;
        Globals globals = Singleton<Globals>.Instance;
        globals.MStarter = this;

        // The managers the first scene's root object carries; the registration script puts them
        // into Globals.
        GameObject uiCamera = new GameObject("UICamera");
        uiCamera.transform.parent = transform;
        new GameObject("UIManager", typeof(UIManager)).transform.parent = uiCamera.transform;
        gameObject.AddComponent<DataTableManager>();
        gameObject.AddComponent<EZ3DItemManager>();
        gameObject.AddComponent<GUIManager>();
        gameObject.AddComponent<FingerEvent>();
        gameObject.AddComponent<EffectManager>();
        gameObject.AddComponent<PlayerManager>();
        gameObject.AddComponent<CameraTrackController>();
        gameObject.AddComponent<GameDataManager>();
        gameObject.AddComponent<SkillManager>();
        gameObject.AddComponent<GUILayoutManager>();
        gameObject.AddComponent<AffectorManager>();
        gameObject.AddComponent<SoundManager>();
        gameObject.AddComponent<ResourceMgr>();
        gameObject.AddComponent<TeachFirstEnterGame_GlobalScriptTest>();

        globals.MLSNetManager = gameObject.AddComponent<LSNetManager>();
        globals.MGSNetManager = gameObject.AddComponent<GSNetManager>();
        globals.MTeachManager = gameObject.AddComponent<TeachManager>();
        // The scene's guidance object carries its arrow prefab (a TeachBubble).
        globals.MTeachManager.mNewJianTouA = (GameObject)Resources.Load("GUI/TeachBubble");
        globals.MTaskManager = gameObject.AddComponent<TaskManager>();
        globals.MSceneManager = gameObject.AddComponent<SceneManager>();
        globals.MGUIDataManager = gameObject.AddComponent<GUIDataManager>();
        globals.MReinForceManager = gameObject.AddComponent<Games.ReinForceManager>();
        globals.MNpcManager = gameObject.AddComponent<NpcManager>();
        gameObject.AddComponent<MissileManager>();
        globals.MCopySweepManager = gameObject.AddComponent<CopySweepManager>();
        globals.MPortVieManager = gameObject.AddComponent<PortVieManager>();
        globals.MPortDefenseManager = new PortDefenseManager();
        globals.MJunHunManager = new JunHunManager();
        globals.MHQGeneralManager = new HQGeneralManager();
        globals.MRepeateEventManager = new RepeateEventManager();
        globals.MConnectManager = new ConnectManager();
    }

    void Start()
    {
        Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_INITIAL);
        // The loading window follows the tables' load; once they are read, it goes, the platform
        // is started and the login server reached.
        GUIManager guiManager = Singleton<Globals>.Instance.MGUIManager;
        guiManager.CreateWindow<GUILoading>(delegate(GUILoading gui) { gui.SetVisible(true); });
        _mTablesProgress = EventManager.Subscribe("loading:progress");
        _mTablesProgress.Handler = delegate(object[] args)
        {
            GUILoading gui = guiManager.GetGUIWindow<GUILoading>();
            if (gui != null)
                gui.Progress = (float)args[0];
        };
        _mTablesLoaded = EventManager.Subscribe("loading:init_ok");
        _mTablesLoaded.Handler = delegate(object[] args)
        {
            _mTablesLoaded.Unsubscribe();
            _mTablesProgress.Unsubscribe();
            GUILoading gui = guiManager.GetGUIWindow<GUILoading>();
            if (gui != null)
                gui.SetVisible(false);
            ThirdPartyPlatform.InitSDK();
        };
    }

    void Update()
    {
        Singleton<GameStatusManager>.Instance.Update();
    }
}
