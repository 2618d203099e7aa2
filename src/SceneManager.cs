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

	private void PlaceSceneObjects(string sceneName)
	{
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
