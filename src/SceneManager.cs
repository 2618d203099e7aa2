using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Games;

/// <summary>
/// The game's scene changes. ChangeScene raises the scene events (Scene:PrepareLoad, Loading,
/// Loaded) that drive the loading screen, lets the objects of the previous scene go (all but
/// the starter object's tree and the GUI camera's), and then enters the state that
/// GameStatusManager.MGameNextState named when the change was asked for. A change asked for
/// while another is loading replaces it, as a new level load does in the engine: only the
/// latest change enters its state, so a state is never set up twice by two changes.
/// </summary>
public class SceneManager : MonoBehaviour
{
	private ScenePublisher _mScenePublisher = new ScenePublisher();
	private string _mCurrentSceneName = string.Empty;
	private Vector3 _mEnterPosition = Vector3.zero;
	// Counts the changes asked for; a loading change that is no longer the latest stops.
	private int _mChangeCount;

	public void ChangeScene(string sceneName)
	{
		ChangeScene(sceneName, Vector3.zero);
	}

	public void ChangeScene(string sceneName, Vector3 enterPosition)
	{
		StartCoroutine(DoChangeScene(sceneName, enterPosition));
	}

	private IEnumerator DoChangeScene(string sceneName, Vector3 enterPosition)
	{
		int change = ++_mChangeCount;
		GameState nextState = Singleton<GameStatusManager>.Instance.MGameNextState;
		_mScenePublisher.NotifyScenePrepareLoad(sceneName);
		yield return null;
		if (change != _mChangeCount) yield break;

		UnloadCurrentScene();
		_mCurrentSceneName = sceneName;
		_mEnterPosition = enterPosition;
		_mScenePublisher.NotifySceneLoading(sceneName, 0.0f);
		yield return null;
		if (change != _mChangeCount) yield break;

		_mScenePublisher.NotifySceneLoading(sceneName, 1.0f);
		yield return null;
		if (change != _mChangeCount) yield break;

		PlaceSceneObjects(sceneName);
		_mScenePublisher.NotifySceneLoaded(sceneName, 1.0f);
		Singleton<GameStatusManager>.Instance.SetGameState(nextState);
	}

	// The scenes whose objects are placed by this code rather than written as scene files: each
	// names the prefabs (under Resources) of its objects, each object carrying the scene's
	// component that its last path segment names (a view file beside it places its children).
	private static readonly Dictionary<string, string[]> SCENE_OBJECTS = new Dictionary<string, string[]>
	{
		{ "T_FirstEnter", new string[] { "Scenes/T_FirstEnter/TeachFirstEnterGame" } },
	};

	// The sea scenes whose water and main camera are placed by this code, by the point the camera
	// looks down on (the first-enter battle: between its ship and its move destination).
	private static readonly Dictionary<string, Vector3> SCENE_SEA = new Dictionary<string, Vector3>
	{
		{ "T_FirstEnter", new Vector3(940f, 0f, 716f) },
	};

	/// <summary>
	/// A sea scene's water, on layer 4 (which the taps that steer a ship hit), and its main camera
	/// looking down on the point from the height given; each only where the scene has none.
	/// </summary>
	public static void PlaceSea(Vector3 centre, float height)
	{
		if (null != GameObject.Find("Sea"))
			return;
		GameObject sea = new GameObject("Sea");
		sea.layer = 4;
		sea.transform.position = centre;
		sea.AddComponent<BoxCollider>().size = new Vector3(10000f, 1f, 10000f);
		if (null != Camera.main)
			return;
		GameObject cameraObject = new GameObject("Main Camera");
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		cameraObject.transform.position = centre + new Vector3(0f, height, 0f);
		cameraObject.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
	}

	private void PlaceSceneObjects(string sceneName)
	{
		Vector3 seaCentre;
		if (SCENE_SEA.TryGetValue(sceneName, out seaCentre))
			PlaceSea(seaCentre, 1400f);
		string[] prefabs;
		if (!SCENE_OBJECTS.TryGetValue(sceneName, out prefabs)) return;
		foreach (string path in prefabs)
		{
			Object prefab = Resources.Load(path);
			if (prefab == null) continue;
			GameObject go = Instantiate(prefab) as GameObject;
			go.name = path.Substring(path.LastIndexOf('/') + 1);
		}
	}

	/// <summary>
	/// The objects of the previous scene go; the starter object's tree (the managers) and the
	/// GUI camera's tree (the windows) stay, as DontDestroyOnLoad objects do.
	/// </summary>
	private void UnloadCurrentScene()
	{
		List<GameObject> keep = new List<GameObject>();
		keep.Add(transform.root.gameObject);
		GUIManager guiManager = Singleton<Globals>.Instance.MGUIManager;
		if (guiManager != null && guiManager.MGUICamera != null)
			keep.Add(guiManager.MGUICamera.transform.root.gameObject);

		List<GameObject> roots = new List<GameObject>(EngineLoop.RootObjects());
		foreach (GameObject root in roots)
		{
			if (!keep.Contains(root))
				Destroy(root);
		}
	}
}
