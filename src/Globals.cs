using UnityEngine;

/// <summary>
/// The game's shared registry of its managers, filled by the Starter and by the components on
/// the first scene's root object.
/// </summary>
public partial class Globals : Singleton<Globals>
{
    public Starter MStarter;
    public DataTableManager MDataTableManager;
    public EZ3DItemManager M3DItemManager;
    public GUIManager MGUIManager;
    public FingerEvent MFingerEvent;
    public EffectManager MEffectManager;
    public PlayerManager MPlayerManager;
    public CameraTrackController MCamTrackController;
    public GameDataManager MGameDataManager;
    public SkillManager MSkillManager;
    public GUILayoutManager MGUILayoutManager;
    public AffectorManager MAffectorManager;
    public SoundManager MSoundManager;
    public ResourceMgr MResourceManager;
    public LSNetManager MLSNetManager;
    public GSNetManager MGSNetManager;
    public TeachManager MTeachManager;
    public TaskManager MTaskManager;
    public SceneManager MSceneManager;
    public GUIDataManager MGUIDataManager;
    public Games.ReinForceManager MReinForceManager;
    public MonoBehaviour MCameraController;
    public NpcManager MNpcManager;
    public CopySweepManager MCopySweepManager;
    public PortVieManager MPortVieManager;
    public PortDefenseManager MPortDefenseManager;
    public JunHunManager MJunHunManager;
    public HQGeneralManager MHQGeneralManager;
    public RepeateEventManager MRepeateEventManager;
    public ConnectManager MConnectManager;

    /// <summary>
    /// Starts the game anew: every object of the scene goes, the registry empties and a new root
    /// object with the Starter begins again.
    /// </summary>
    public void Restart()
    {
        foreach (GameObject root in EngineLoop.RootObjects())
            Object.Destroy(root);
        Singleton<GameStatusManager>.ReleaseInstance();
        ReleaseInstance();
        Starter.CreateRoot();
    }

    /// <summary>
    /// From inside the game back to the server list: the game starts again from the login.
    /// </summary>
    public void GameInsideToServerList()
    {
        Restart();
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
