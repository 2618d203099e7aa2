using UnityEngine;

/// <summary>
/// The boss battle state (GAME_STATE_BOSSBATTLE): the boss battle window (GUIBossBattle)
/// runs the fight from the boss battle data the server pushes.
/// The fight is fought in the port scene, where the window puts its boss battle prefab; the
/// objects the fight's code finds there are engine assets, so the state places them as it starts
/// (Scenes/BossBattle/C_BossBattle: the fleet slots, standing apart, the selection frame, the boss camera and the
/// port's camera start marker; and a main camera where the scene has none) and lets them go as
/// it ends.
/// </summary>
public class BossBattleStatus : GameStatus
{
	private const string SCENE_OBJECT = "Scenes/BossBattle/C_BossBattle";

	private GameObject _mSceneObject;
	private GameObject _mMainCamera;

	public override void Initialize()
	{
		if (null == Camera.main)
		{
			_mMainCamera = new GameObject("Main Camera");
			_mMainCamera.tag = "MainCamera";
			_mMainCamera.AddComponent<Camera>();
		}
		Object prefab = Resources.Load(SCENE_OBJECT);
		if (null != prefab)
		{
			_mSceneObject = Object.Instantiate(prefab) as GameObject;
			_mSceneObject.name = "C_BossBattle";
			// The prefab's slots stand apart, as the code tells the selected ship by its place.
			C_BossBattle battle = _mSceneObject.GetComponent<C_BossBattle>();
			for (int i = 0; i < battle.myShips.Length; i++)
				battle.myShips[i].transform.localPosition = new Vector3(100f * i, 0f, 0f);
		}
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIBossBattle>(delegate(GUIBossBattle gui) { });
	}

	public override void Release()
	{
		// Out of the scene at once (Destroy waits for the frame's end), so that a fight started
		// again in the same frame places its own.
		foreach (GameObject go in new GameObject[] { _mSceneObject, _mMainCamera })
		{
			if (null == go)
				continue;
			go.SetActiveRecursively(false);
			Object.Destroy(go);
		}
		_mSceneObject = null;
		_mMainCamera = null;
	}

	public override void Pause()
	{
	}

	public override void Resume()
	{
	}

	public override void Update()
	{
	}
}
