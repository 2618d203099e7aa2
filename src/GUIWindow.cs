/*
 * Base for GUI windows: it attaches the window under the GUI camera, registers it with the GUI
 * manager and reports lifecycle, visibility, level and modality changes through a
 * GUIWindowPublisher. Awake creates the publisher, so the GUILevel and IsModal setters and every
 * notify call depend on Awake having run first. CompareTo orders windows for the manager with the
 * top window first.
 */
using UnityEngine;

public abstract class GUIWindow : MonoBehaviour, System.IComparable<GUIWindow>
{
	public enum LayoutAlignment
	{
		LEFT = 0,
		RIGHT = 1,
		CENTER = 2,
	};

	private int _mGUILevel;

	private bool _mIsModal;

	protected bool _mIsLoaded;

	private float _mWidth;

	private float _mHeight;

	private Vector3 _mLocalOriginalPos;

	protected GUIWindowPublisher _mPublisher;

	public abstract void InitializeGUI();

	protected GUIWindow()
	{
	}

	public int GUILevel
	{
		get {
			return _mGUILevel;
		}

		set {
			_mGUILevel = value;
			_mPublisher.NotifyChangeLevel(this, _mGUILevel);
		}
	}

	public virtual float GUIWidth
	{
		get {
			return _mWidth;
		}

		set {
			_mWidth = value;
		}
	}

	public virtual float GUIHeight
	{
		get {
			return _mHeight;
		}

		set {
			_mHeight = value;
		}
	}

	public Vector3 LocalOriginalPos
	{
		get {
			return _mLocalOriginalPos;
		}

		set {
			_mLocalOriginalPos = value;
		}
	}

	public bool IsModal
	{
		get {
			return _mIsModal;
		}

		set {
			_mIsModal = value;
			_mPublisher.NotifyChangeModal(this);
		}
	}

	public bool IsVisible
	{
		get {
			return gameObject.active;
		}
	}

	public bool IsLoaded
	{
		get {
			return _mIsLoaded;
		}
	}

	protected virtual void Awake()
	{
		// Only root objects are reparented, and only at play time; the existing z is kept while x
		// and y reset to the camera's origin.
		if (Application.isPlaying && null != Singleton<Globals>.Instance.MGUIManager && transform.parent == null)
		{
			float z = transform.localPosition.z;
			transform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
			transform.localPosition = new Vector3(0.0f, 0.0f, z);
		}

		_mPublisher = new GUIWindowPublisher();
	}

	protected virtual void OnDestroy()
	{
		if (null != Singleton<Globals>.Instance.MGUIManager)
		{
			Singleton<Globals>.Instance.MGUIManager.RemoveWindow(this);
			_mPublisher.NotifyDestroy(this);
		}
	}

	protected virtual void Start()
	{
		if (null != Singleton<Globals>.Instance.MGUIManager)
		{
			// GUILoading skips screen-ratio scaling, while other windows have their scale
			// multiplied once here. Windows other than the radar scan and loading screen hide the
			// radar scan when they start.
			if(this.GetType() != typeof(GUILoading))
			{
				SetScale();
			}
			Singleton<Globals>.Instance.MGUIManager.AddWindow(this);
			_mPublisher.NotifyCreate(this);

			if (!(this is GUIRadarScan) && !(this is GUILoading))   
			{
				GUIRadarScan.Hide();
			}

			SetNonFunctionalArea();
		}

	}

	public virtual void UpdateRoleWealth()
	{
	}

	/// <summary>
	/// Clicks on the root object's own UIButton, which acts as the background, go to
	/// OnClickNonFunctionalArea; without one, only an error is logged.
	/// </summary>
	protected virtual void SetNonFunctionalArea()
	{
		UIButton background = GetComponent<UIButton>();
		if (null != background)
		{
			background.SetValueChangedDelegate(OnClickNonFunctionalArea);
		}
		else
		{
			if (null == background)
				Debug.LogError(string.Format("this sence no FormRoot,but CustomRoot,witch name {0}", name));
		}
	}

	protected virtual void OnClickNonFunctionalArea(IUIObject obj)
	{
		Debug.Log("[GUIWindow]: OnClickNonFunctionalArea");
	}

	protected virtual void Update()
	{
	}

	public virtual void GUIAllInstantiated()
	{
		_mPublisher.NotifyAllInstantiated(this);
	}

	public virtual void SetVisible(bool visible)
	{
		// A shown window feeds statistics and the teaching manager's window-open event; a hidden
		// one feeds statistics only.
		gameObject.SetActiveRecursively(visible);
		_mPublisher.NotifyChangeVisible(this, visible);

		if (visible)
		{
			Statistics.INSTANCE.GUIWndOpenShow(gameObject.name);
			Singleton<Globals>.Instance.MTeachManager.NewOpenWindowEvent(gameObject.name);
		}
		else
		{
			Statistics.INSTANCE.GUIWndHide(gameObject.name);
		}
	}

	public virtual void SetSize(float w, float h)
	{
		_mWidth = w;
		_mHeight = h;
	}

	public virtual void SetScale()
	{
		// This multiplies the current scale, so each call compounds the manager's ratios.
		Vector3 scale = transform.localScale;
		transform.localScale = new Vector3(scale.x * Singleton<Globals>.Instance.MGUIManager.widthRatio,
			scale.y * Singleton<Globals>.Instance.MGUIManager.heightRatio, scale.z);
	}

	public virtual void SetZoomFactor(float wzoom, float hzoom)
	{
		// Each call multiplies the stored size again, so calls compound.
		_mWidth *= wzoom;
		_mHeight *= hzoom;
	}

	public virtual void ResetOriginalPosition()
	{
		transform.localPosition = _mLocalOriginalPos;
	}

	public virtual void Close()
	{
		Close(true);
	}

	public virtual void Close(bool destroy)
	{
		// Destroy takes effect at the end of the frame, so gameObject.name is still readable
		// below. In copy or battle state, every close resumes the current game status, whether the
		// window is destroyed or not.
		if (destroy)
		{
			Destroy	(gameObject);
		}

		Statistics.INSTANCE.GUIWndDestory(gameObject.name);

		if ((Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_COPY) || (Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_BATTLE))
		{
			Singleton<GameStatusManager>.Instance.MCurrentGameStatus.Resume();
		}
	}

	public int CompareTo(GUIWindow other)
	{
		GUIManager guiMgr = Singleton<Globals>.Instance.MGUIManager;

		// The top window sorts before all others; among the rest, lower GUILevel comes first, so
		// levels 3 and 5 give -2.
		if (guiMgr.IsTopWindow(this))
		{
			return System.Object.ReferenceEquals(this, other) ? 0 : -1;
		}
		else if (guiMgr.IsTopWindow(other))
		{
			return 1;
		}
		else
		{
			return _mGUILevel - other._mGUILevel;
		}
	}
}
