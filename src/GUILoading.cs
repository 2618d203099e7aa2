/*
 * Full-screen loading window that shows a random background, a progress bar and a tip while scenes
 * change. Scene events from ScenePublisher are subscribed in Start and dropped in OnDestroy, and
 * they drive MLoadingState and Progress. The state setter maps each stage to a fixed progress
 * value and hides the window at END. SetProgress clamps the value to 0..1 and writes both the bar
 * and the text, whose prefix comes from LoadingType. SetVisible shows or hides the background and
 * the blocking button together with the window.
 */
using UnityEngine;
using Games;

public class GUILoading : GUIWindow
{
    //--------------------------------------------------------------------------------
    #region enum
    public enum ELoadingType
    {
        CONNECT_SERVER = 0,
        ENTER_PORT,
        ENTER_COPY,
    };
    #endregion

    //--------------------------------------------------------------------------------
    #region member
    [SerializeField]
    public PackedSprite[] _mBackground;

    /// <summary>
    /// The background clone currently shown; it is replaced each time the window becomes visible.
    /// </summary>
    private PackedSprite mBackground;

    public UIProgressBar _mProgressBar = null;
	public UIButton btnInvisible; // 界面的按钮设置成disable了，防止点击loading穿透
    public SpriteText _mProgressValText = null;
    public SpriteText textTips = null;

    /// <summary>
    /// Last value given to SetVisible, so repeated calls with the same value do nothing.
    /// </summary>
    private bool isVisible;
    private Transform _mRootTransform = null;
    private float _mProgress = 0.0f;
    private string _mProgressText;
    private float _mLoadingShotOffset = 0.0f;
    private string _mProgressSText = null;
    private LoadingState _mLoadingState = LoadingState.INVALID;
    private bool _mIsPaused = false;
    private float _mTime = 0.0f;
    private float _maxTime = 2f;
    string textLoading = string.Empty;
    ELoadingType _loadingType;

    ISubscriber _mScenePrepareLoad;
    ISubscriber _mSceneLoading;
    ISubscriber _mSceneLoaded;

    #endregion
    //--------------------------------------------------------------------------------
    #region properties
    public ELoadingType LoadingType
    {
        set
        {
            // Sets the loading prefix and a random tip word id. The integer Random.Range excludes
            // its upper bound, so port tips come from 22800003 to 22800019 and copy tips from
            // 22800018 to 22800022. CONNECT_SERVER matches no case and keeps the previous prefix
            // and tip.
            _loadingType = value;
            int id = 0;
            switch (_loadingType)
            {
                case ELoadingType.ENTER_PORT:
                    textLoading = Singleton<Globals>.Instance.MDataTableManager.GetWordText(22800001);
                    id = Random.Range(22800003, 22800020);
                    textTips.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(id);
                    Debug.Log("enter port");
                    break;
                case ELoadingType.ENTER_COPY:
                    textLoading = Singleton<Globals>.Instance.MDataTableManager.GetWordText(22800002);
                    id = Random.Range(22800018, 22800023);
                    textTips.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(id);
                    Debug.Log("enter copy");
                    break;
            }
        }
    }

    public LoadingState MLoadingState
    {
        get
        {
            return _mLoadingState;
        }
        set
        {
            // The setter may store a different state than the one assigned. REQUEST_CHANGE_SCENE
            // sets progress 0 and stores RECEIVE_CHANGE_SCENE. RECEIVE_CHANGE_SCENE sets 0.1 and
            // stores LOAD_SCENE. END sets 1, hides the window and stores INVALID. LOADING_SCENE
            // leaves progress to the caller.
            _mLoadingState = value;
			// The loading sound plays only when REQUEST_CHANGE_SCENE is assigned.
			if (_mLoadingState == LoadingState.REQUEST_CHANGE_SCENE)
				Singleton<Globals>.Instance.MSoundManager.PlaySceneSound("Loading");
            switch (_mLoadingState)
            {
                case LoadingState.REQUEST_CHANGE_SCENE:
                    SetProgress(0.0f);
                    _mLoadingState = LoadingState.RECEIVE_CHANGE_SCENE;
                    break;
                case LoadingState.RECEIVE_CHANGE_SCENE:
                    SetProgress(0.1f);
                    _mLoadingState = LoadingState.LOAD_SCENE;
                    break;
                case LoadingState.LOAD_SCENE:
                    SetProgress(0.2f);
                    break;
                case LoadingState.LOADING_SCENE:
                    break;
                case LoadingState.LOADED_SCENE:
                    SetProgress(0.9f);
                    break;
                case LoadingState.END:
                    SetProgress(1.0f);
                    SetVisible(false);
                    _mLoadingState = LoadingState.INVALID;
                    break;
            }
        }
    }

    public float Progress
    {
        get { return _mProgress; }
        set { SetProgress(value); }
    }
    #endregion
    //--------------------------------------------------------------------------------
    #region MonoBehaviour
    protected override void Awake()
    {
        base.Awake();
        isVisible = false;
        // The bar, the text and the blocking button all start hidden.
        _mProgressBar.gameObject.active = false;
        _mProgressValText.gameObject.active = false;
		btnInvisible.gameObject.active = false;
        _mIsPaused = false;
        _mTime = 0.0f;
        _mLoadingState = LoadingState.INVALID;
    }
    private void RandomShowBG()
    {
        // Picks a random background prefab and destroys the previous clone immediately, so only
        // one clone exists under this window.
        int num = UnityEngine.Random.Range(0, _mBackground.Length);

        if (mBackground != null)
        {
            DestroyImmediate(mBackground.gameObject);
        }
        mBackground = Instantiate(_mBackground[num]) as PackedSprite;
        mBackground.transform.parent = this.transform;
        mBackground.transform.localPosition = Vector3.zero;
        mBackground.transform.localScale = Vector3.one;
    }

    protected override void OnDestroy()
    {
        UnRegisterSubscriber();
        _mIsLoaded = false;
        base.OnDestroy();
    }

    protected override void Start()
    {
        base.Start();

        RegisterSubscriber();
    }
    #endregion
    //--------------------------------------------------------------------------------
    #region interface
	public override void SetVisible(bool visible)
	{
		// Repeated calls with the same value return here, so the background is not picked again
		// while the window is already shown.
		if (isVisible == visible)
        {
            return;
        }

        isVisible = visible;

		base.SetVisible(visible);

        if (visible)
        {
            // On showing, the single-drop window's drops are cleared.
            GUISingleDrop drop = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISingleDrop>();
            if (drop != null)
            {
                drop.ClearAll();
            }
        }

        if (visible)
        {
            RandomShowBG();
        }
        if (mBackground != null)
            mBackground.gameObject.active = visible;
		btnInvisible.gameObject.active = visible;
	}

    public override void InitializeGUI()
    {
        if (_mIsLoaded)
        {
            return;
        }
        _mIsLoaded = true;


        _mRootTransform = this.gameObject.transform;
        _mRootTransform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
        _mRootTransform.localPosition = new Vector3(0, 0, 10);

        // Scales the root so a 1024x768 layout fills the screen; 1280x720, for example, gives a
        // scale of 1.25 by 0.9375.
        float v0 = Screen.width / 1024f;
        float v1 = Screen.height / 768f;

        _mRootTransform.transform.localScale = new Vector3(v0, v1, 1);

        GUILevel = 5;
    }

    void SetProgress(float progress)
    {
        // The value is clamped to 0..1, stored, then shown as a whole percentage by truncation:
        // 0.756 shows as (75/100).
        progress = Mathf.Clamp(progress, 0.0f, 1.0f);
        _mProgress = progress;
        progress *= 100f;
        int val = progress > 100 ? 99 : (int)progress;
        _mProgressText = "(" + val + "/100)";
        _mProgressBar.Value = _mProgress;
        SetProgressText(_mProgressText);
    }

    public void NotifyLoadingAdd()
    {
        // Adds one percent per call; SetProgress caps the result at 1.
        _mProgress += 0.01f;
        SetProgress(_mProgress);
    }

    public void SetProgressText(string text)
    {
        // The text is the LoadingType prefix followed by a count such as (42/100).
        _mProgressValText.Text = textLoading + text;
    }

    #endregion
    //--------------------------------------------------------------------------------
    #region inner method

    private void RegisterSubscriber()
    {
        // Each subscription is made only once; the null checks stop a repeated call from
        // subscribing twice.
        if (_mScenePrepareLoad == null)
        {
            _mScenePrepareLoad = EventManager.Subscribe(ScenePublisher.NAME + ":" + ScenePublisher.EVENT_PREPARE_LOAD);
            _mScenePrepareLoad.Handler = (args) =>
            {
                string sceneName = (string)args[0];
                MLoadingState = LoadingState.LOAD_SCENE;
            };
        }
        if (_mSceneLoading == null)
        {
            _mSceneLoading = EventManager.Subscribe(ScenePublisher.NAME + ":" + ScenePublisher.EVENT_LOADING);
            _mSceneLoading.Handler = (args) =>
            {
                string sceneName = (string)args[0];
                float progress = (float)args[1];
                MLoadingState = LoadingState.LOADING_SCENE;
                // Maps scene-load progress 0..1 onto 0.6..0.9 of the bar, so 0.5 gives 0.75. The
                // state is assigned first; for LOADING_SCENE the setter leaves progress unchanged.
                Progress = 0.6f + progress * (0.3f);
            };
        }
        if (_mSceneLoaded == null)
        {
            _mSceneLoaded = EventManager.Subscribe(ScenePublisher.NAME + ":" + ScenePublisher.EVENT_LOADED);
            _mSceneLoaded.Handler = (args) =>
            {
                string sceneName = (string)args[0];
                float progress = (float)args[1];
                // The event's progress is applied, then the setter passes through LOADED_SCENE at
                // 0.9 to END, which sets 1.0 and hides the window.
                Progress = progress;
                MLoadingState = LoadingState.LOADED_SCENE;
                MLoadingState = LoadingState.END;
            };
        }
    }

    private void UnRegisterSubscriber()
    {
        // Called from OnDestroy so the scene handlers do not outlive the window.
        if (_mScenePrepareLoad != null)
        {
            _mScenePrepareLoad.Unsubscribe();
        }
        if (_mSceneLoading != null)
        {
            _mSceneLoading.Unsubscribe();
        }
        if (_mSceneLoaded != null)
        {
            _mSceneLoaded.Unsubscribe();
        }
    }
    #endregion
    //--------------------------------------------------------------------------------
}
