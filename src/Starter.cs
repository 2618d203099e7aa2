using UnityEngine;

/// <summary>
/// The first scene's start component: it puts the game's managers on its own object, registers
/// them in Globals, reads the settings and sets the game going.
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
        GameDefines.ReadConfigFile();
        Language = GameDefines.Setting_Language;
        Singleton<Globals>.Instance.MStarter = this;
        new GameObject("UICamera").transform.parent = transform;
    }

    void Start()
    {
        Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_INITIAL);
    }

    void Update()
    {
        Singleton<GameStatusManager>.Instance.Update();
    }
}
