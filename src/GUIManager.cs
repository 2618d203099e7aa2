using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates, keeps and finds the game's windows. A window T is made from the prefab
/// GUI_PREFAB_PATH + T's class name, parented under the GUI camera ("UICamera") and named after its
/// class, so windows are found by name as well (e.g. "GUIMainTank/TankRightTop"). One window of a
/// type exists at a time: creating a window that exists shows it again.
/// </summary>
public class GUIManager : MonoBehaviour
{
	public const string GUI_PREFAB_PATH = "GUI/";
	public const string GUI_CAMERA_NAME = "UICamera";

	/// <summary>
	/// The size the windows are authored for; the ratios scale them to the screen.
	/// </summary>
	public const float DESIGN_WIDTH = 960f;
	public const float DESIGN_HEIGHT = 640f;

	public const string LEVEL_UP_EFFECT = "GUI/Effect/LevelUpEffect";
	public const string RANK_UP_EFFECT = "GUI/Effect/RankUpEffect";

	public float widthRatio = 1f;
	public float heightRatio = 1f;
	/// <summary>
	/// Window forms keep their proportions, so both form ratios are the smaller screen ratio.
	/// </summary>
	public float windowFormWRatio = 1f;
	public float windowFormHRatio = 1f;

	[SerializeField]
	private Camera _mGUICamera;

	private List<GUIWindow> _mWindows = new List<GUIWindow>();
	private List<Type> _mLoadingWindows = new List<Type>();
	private List<Action> _mCallbacks = new List<Action>();
	private GUIWindow _mTopWindow;

	private MonoEventPublisher _mMonoEventPublisher = new MonoEventPublisher();
	private float _mFocusLostTime = -1f;

	public Camera MGUICamera
	{
		get {
			if (null == _mGUICamera)
			{
				Transform camTrans = transform.FindChild(GUI_CAMERA_NAME);
				GameObject camObj = null != camTrans ? camTrans.gameObject : GameObject.Find(GUI_CAMERA_NAME);
				if (null == camObj)
				{
					camObj = new GameObject(GUI_CAMERA_NAME);
					camObj.transform.parent = transform;
				}
				_mGUICamera = camObj.GetComponent<Camera>();
				if (null == _mGUICamera)
				{
					_mGUICamera = camObj.AddComponent<Camera>();
					_mGUICamera.orthographic = true;
					_mGUICamera.orthographicSize = Screen.height * 0.5f;
				}
			}
			return _mGUICamera;
		}
	}

	void Awake()
	{
		widthRatio = Screen.width / DESIGN_WIDTH;
		heightRatio = Screen.height / DESIGN_HEIGHT;
		windowFormWRatio = Mathf.Min(widthRatio, heightRatio);
		windowFormHRatio = windowFormWRatio;
	}

	#region windows

	/// <summary>
	/// Makes the window T (or takes the one that exists), sets it up (InitializeGUI) and then hands
	/// it to the callback at the end of the frame, after the caller's next lines, as the engine's
	/// prefab load does. A request for a window that is still being made is ignored.
	/// </summary>
	public void CreateWindow<T>(Action<T> callback = null) where T : GUIWindow
	{
		T window = GetGUIWindow<T>();
		if (null != window)
		{
			if (!window.IsVisible)
			{
				window.SetVisible(true);
			}
			window.InitializeGUI();
			if (null != callback)
			{
				_mCallbacks.Add(delegate { callback(window); });
			}
			return;
		}

		Type type = typeof(T);
		if (_mLoadingWindows.Contains(type))
		{
			return;
		}
		_mLoadingWindows.Add(type);

		try
		{
			UnityEngine.Object prefab = Resources.Load(GUI_PREFAB_PATH + type.Name);
			if (null == prefab)
			{
				return;
			}

			GameObject obj = Instantiate(prefab) as GameObject;
			if (null == obj)
			{
				Debug.LogError("[GUIManager]: " + GUI_PREFAB_PATH + type.Name + " is not a window prefab");
				return;
			}
			obj.name = type.Name;

			window = obj.GetComponent<T>();
			if (null == window)
			{
				Debug.LogError("[GUIManager]: " + obj.name + " carries no " + type.Name);
				Destroy(obj);
				return;
			}

			if (null == obj.transform.parent)
			{
				float z = obj.transform.localPosition.z;
				obj.transform.parent = MGUICamera.transform;
				obj.transform.localPosition = new Vector3(0.0f, 0.0f, z);
			}

			AddWindow(window);
			window.InitializeGUI();
			window.GUIAllInstantiated();
			// A new window opens as a shown one does (GUIWindow.SetVisible): the guidance hears of it.
			if (null != Singleton<Globals>.Instance.MTeachManager) Singleton<Globals>.Instance.MTeachManager.NewOpenWindowEvent(obj.name);
		}
		finally
		{
			_mLoadingWindows.Remove(type);
		}

		if (null != callback)
		{
			_mCallbacks.Add(delegate { callback(window); });
		}
	}

	/// <summary>
	/// The callbacks of CreateWindow run at the end of the frame, in the order asked.
	/// </summary>
	void LateUpdate()
	{
		while (_mCallbacks.Count > 0)
		{
			Action callback = _mCallbacks[0];
			_mCallbacks.RemoveAt(0);
			callback();
		}
	}

	public T GetGUIWindow<T>() where T : GUIWindow
	{
		foreach (GUIWindow window in _mWindows)
		{
			if (null != window && window is T)
			{
				return (T)window;
			}
		}
		return null;
	}

	public bool IsCreatedWindow<T>() where T : GUIWindow
	{
		return null != GetGUIWindow<T>() || _mLoadingWindows.Contains(typeof(T));
	}

	/// <summary>
	/// Forgets that a window of this type is being made, so that it can be requested again.
	/// </summary>
	public void RemoveGUIWindowLoadingState(Type type)
	{
		_mLoadingWindows.Remove(type);
	}

	public void AddWindow(GUIWindow window)
	{
		_mWindows.RemoveAll(w => w == null);
		if (!_mWindows.Contains(window))
		{
			_mWindows.Add(window);
		}
		if (window.IsVisible)
		{
			_mTopWindow = window;
		}
	}

	public void RemoveWindow(GUIWindow window)
	{
		_mWindows.Remove(window);
		if (_mTopWindow == window)
		{
			_mTopWindow = null;
			// The latest visible window left becomes the top one.
			for (int i = _mWindows.Count - 1; i >= 0; i--)
			{
				if (null != _mWindows[i] && _mWindows[i] != window && _mWindows[i].IsVisible)
				{
					_mTopWindow = _mWindows[i];
					break;
				}
			}
		}
	}

	/// <summary>
	/// The top window is the one created or registered last that is still open.
	/// </summary>
	public bool IsTopWindow(GUIWindow window)
	{
		return null != window && window == _mTopWindow;
	}

	public void UpdateAllGUIWindowRoleWealth()
	{
		foreach (GUIWindow window in _mWindows.ToArray())
		{
			if (null != window)
			{
				window.UpdateRoleWealth();
			}
		}
	}

	#endregion

	#region dialogs and tips

	/// <summary>
	/// Opens the shared dialog with the given buttons; ok, when given, runs after OK was handled.
	/// The callback then sets its text and type (GUIDialog.SetDialogType).
	/// </summary>
	public void CreateGUIDialog(Action<GUIDialog> callback, EDialogStyle style, GUIDialog.ConfirmDelegate ok = null)
	{
		CreateWindow<GUIDialog>(delegate(GUIDialog gui)
		{
			gui.InitializeGUI(style);
			gui.SetConfirmBtnDelegate(ok);
			if (null != callback)
			{
				callback(gui);
			}
		});
	}

	/// <summary>
	/// A tip in the screen centre showing the text table's word wordId, hiding after duration
	/// seconds.
	/// </summary>
	public void ShowSimpleCenterTips(int wordId, float duration)
	{
		ShowSimpleCenterTips(Singleton<Globals>.Instance.MDataTableManager.GetWordText(wordId), duration);
	}

	public void ShowSimpleCenterTips(string text, float duration)
	{
		CreateWindow<GUIToolTips>(delegate(GUIToolTips gui)
		{
			gui.IsAutoHide = true;
			gui.Duration = duration;
			gui.ShowTips(typeof(SimpleTipsContent), Vector3.zero, Vector2.zero, text);
		});
	}

	/// <summary>
	/// A centre tip with the error code's text in red, with the fail sound.
	/// </summary>
	public void ShowErrorTips(int errorCode)
	{
		CreateWindow<GUIToolTips>(delegate(GUIToolTips gui)
		{
			gui.IsAutoHide = true;
			string tips = Singleton<Globals>.Instance.MDataTableManager.GetErrorCodeText(errorCode);
			gui.ShowTips(typeof(SimpleTipsContent), Vector3.zero, Vector2.zero, GUIFontColor.PureRed + tips);
			Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/NormalFail");
		});
	}

	/// <summary>
	/// A centre tip describing a thing of the scene: its title, its name and the attribute text,
	/// one a line. It stays until tapped.
	/// </summary>
	public void ShowAttributeTips(string title, string name, string text)
	{
		CreateWindow<GUIToolTips>(delegate(GUIToolTips gui)
		{
			gui.IsAutoHide = false;
			gui.ShowTips(typeof(SimpleTipsContent), Vector3.zero, Vector2.zero, title, name, text);
		});
	}

	public void PlayLevelUpEffect(Action onEnd)
	{
		StartCoroutine(PlayGUIEffect(LEVEL_UP_EFFECT, onEnd));
	}

	public void PlayRankUpEffect(Action onEnd)
	{
		StartCoroutine(PlayGUIEffect(RANK_UP_EFFECT, onEnd));
	}

	/// <summary>
	/// Shows the effect in front of the windows for as long as its particles play, then removes it
	/// and calls onEnd.
	/// </summary>
	internal IEnumerator PlayGUIEffect(string prefabName, Action onEnd)
	{
		UnityEngine.Object prefab = Resources.Load(prefabName);
		GameObject effect = null != prefab ? Instantiate(prefab) as GameObject : null;
		if (null != effect)
		{
			effect.transform.parent = MGUICamera.transform;
			effect.transform.localPosition = new Vector3(0.0f, 0.0f, effect.transform.localPosition.z);

			ParticleSystem particle = effect.GetComponentInChildren<ParticleSystem>();
			if (null != particle)
			{
				yield return new WaitForSeconds(particle.duration);
			}
			Destroy(effect);
		}

		if (null != onEnd)
		{
			onEnd();
		}
	}

	#endregion

	#region cameras

	/// <summary>
	/// With force, the scene's main camera is turned on or off as asked. Without it, the main
	/// camera renders only while no window form covers the screen (a visible form that is not moved
	/// out of the camera).
	/// </summary>
	public void EnableDisableMainCamera(bool enable, bool force = false)
	{
		Camera mainCamera = Camera.main;
		if (null == mainCamera)
		{
			mainCamera = FindMainCamera();
			if (null == mainCamera)
			{
				return;
			}
		}

		if (force)
		{
			mainCamera.enabled = enable;
			return;
		}

		bool covered = false;
		foreach (GUIWindow window in _mWindows)
		{
			GUIWindowForm form = window as GUIWindowForm;
			if (null != form && form.IsVisible && !form.isOutOfCamera)
			{
				covered = true;
				break;
			}
		}
		mainCamera.enabled = enable || !covered;
	}

	private static Camera FindMainCamera()
	{
		GameObject obj = GameObject.FindWithTag("MainCamera");
		return null != obj ? obj.GetComponent<Camera>() : null;
	}

	/// <summary>
	/// The GUI position (pixels from the screen centre) over a world point seen by the main
	/// camera; z is the distance from the camera.
	/// </summary>
	public static Vector3 WorldToGUIPoint(Vector3 worldPos)
	{
		Camera mainCamera = Camera.main;
		if (null == mainCamera)
		{
			mainCamera = FindMainCamera();
		}
		if (null == mainCamera)
		{
			return Vector3.zero;
		}

		Vector3 screenPos = mainCamera.WorldToScreenPoint(worldPos);
		return new Vector3(screenPos.x - Screen.width * 0.5f, screenPos.y - Screen.height * 0.5f, screenPos.z);
	}

	#endregion

	#region application focus

	void OnApplicationFocus(bool focus)
	{
		NotifyFocus(focus);
	}

	void OnApplicationPause(bool pause)
	{
		NotifyFocus(!pause);
	}

	/// <summary>
	/// Tells MonoEventPublisher's subscribers how long the game was away (in milliseconds) when it
	/// comes back, so that their countdowns skip that time.
	/// </summary>
	private void NotifyFocus(bool focus)
	{
		long offline = 0;
		if (focus)
		{
			if (_mFocusLostTime < 0f)
			{
				return;
			}
			offline = (long)((Time.realtimeSinceStartup - _mFocusLostTime) * 1000f);
			_mFocusLostTime = -1f;
		}
		else
		{
			if (_mFocusLostTime >= 0f)
			{
				return;
			}
			_mFocusLostTime = Time.realtimeSinceStartup;
		}
		_mMonoEventPublisher.NotifyFocus(focus, offline);
	}

	#endregion
}
