using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The copy state (GAME_STATE_COPY): the player sails a copy's scene, meets its monster fleets
/// and chests; the main screen stays open.
/// </summary>
public class CopyStatus : GameStatus
{
	/// <summary>
	/// Set while a battle request of this copy waits for its answer.
	/// </summary>
	public bool isRequestEnterBattle;

	private List<int> _mHoldMonsterList = new List<int>();
	private List<int> _mHoldChestList = new List<int>();
	private bool _mPaused;

	/// <summary>
	/// The objects of the copy's scene that its code needs (the scene itself is an engine asset
	/// and not part of the program): the player's ship, tagged as the actor the triggers look
	/// for, a chest trigger for each chest the server placed, and the exit trigger.
	/// </summary>
	private GameObject _mActor;
	private Dictionary<int, GameObject> _mChestObjects = new Dictionary<int, GameObject>();
	private GameObject _mExit;

	public GameObject Actor
	{
		get { return _mActor; }
	}

	public GameObject Exit
	{
		get { return _mExit; }
	}

	/// <summary>
	/// The chest trigger object of a chest still in the copy, or null.
	/// </summary>
	public GameObject GetChestObject(int chestID)
	{
		GameObject chest;
		return _mChestObjects.TryGetValue(chestID, out chest) ? chest : null;
	}

	public int MonsterFleetCount
	{
		get { return _mHoldMonsterList.Count; }
	}

	public override void Initialize()
	{
		_mPaused = false;
		isRequestEnterBattle = false;
		_mHoldChestList.Clear();
		CopyData copyData = Singleton<Globals>.Instance.MGameDataManager.MCurrentCopyData;
		if (copyData != null)
			_mHoldChestList.AddRange(copyData.MCopyChestData.ChestIDList);
		PlaceSceneObjects();
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIMainTank>(delegate(GUIMainTank gui) { });
	}

	private void PlaceSceneObjects()
	{
		RemoveSceneObjects();
		_mActor = new GameObject("CopyActor");
		_mActor.tag = "Dordano_Actor";
		BoxCollider actorCollider = _mActor.AddComponent<BoxCollider>();
		actorCollider.isTrigger = false;
		foreach (int chestID in _mHoldChestList)
		{
			GameObject chest = new GameObject("Chest" + chestID);
			ChestTrigger trigger = chest.AddComponent<ChestTrigger>();
			trigger.ChestID = chestID;
			_mChestObjects[chestID] = chest;
		}
		_mExit = new GameObject("LeaveCopy");
		_mExit.AddComponent<LeaveCopyTrigger>();
	}

	private void RemoveSceneObjects()
	{
		if (_mActor != null)
			Object.Destroy(_mActor);
		foreach (GameObject chest in _mChestObjects.Values)
			Object.Destroy(chest);
		_mChestObjects.Clear();
		if (_mExit != null)
			Object.Destroy(_mExit);
		_mActor = null;
		_mExit = null;
	}

	public override void Release()
	{
		RemoveSceneObjects();
		_mHoldMonsterList.Clear();
		_mHoldChestList.Clear();
		isRequestEnterBattle = false;
	}

	public override void Pause()
	{
		_mPaused = true;
	}

	public override void Resume()
	{
		_mPaused = false;
	}

	public override void Update()
	{
	}

	/// <summary>
	/// The monster fleets still in the copy.
	/// </summary>
	public List<int> GetHoldMonsterList()
	{
		return _mHoldMonsterList;
	}

	/// <summary>
	/// A random chest was picked up: it leaves the copy.
	/// </summary>
	public void DestroyRandomChest(int chestID)
	{
		_mHoldChestList.Remove(chestID);
		GameObject chest;
		if (_mChestObjects.TryGetValue(chestID, out chest))
		{
			_mChestObjects.Remove(chestID);
			Object.Destroy(chest);
		}
	}

	/// <summary>
	/// The chests still in the copy.
	/// </summary>
	public List<int> GetHoldChestList()
	{
		return _mHoldChestList;
	}

	/// <summary>
	/// The player reached the copy's exit: the drops of the copy are shown.
	/// </summary>
	public void DisplayCopyDrops()
	{
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUICopyDrop>(delegate(GUICopyDrop gui) { gui.UpdateData(); });
	}
}
