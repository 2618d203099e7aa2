using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The copy state (GAME_STATE_COPY): the player sails a copy's scene, meets its monster fleets
/// and chests; the main screen stays open. A touch on the sea sends the player's ship there.
/// </summary>
public class CopyStatus : GameStatus
{
	// The copy's area: the player's ship starts at its origin, the chests lie to one side, the
	// enemy fleets ahead (their scouts' zones clear of the start and of the chests) and the exit
	// to the other side; the main camera looks down on it all.
	private static readonly Vector3 SeaCentre = new Vector3(0f, 0f, 300f);
	private static readonly Vector3 ExitPlace = new Vector3(-400f, 0f, 0f);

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
	/// for, a chest trigger for each chest the server placed, each enemy fleet of the copy table
	/// not yet beaten (its battle trigger, and a scout's detection trigger under it that sets the
	/// fleet chasing what it detects), and the exit trigger.
	/// </summary>
	private GameObject _mActor;
	private Dictionary<int, GameObject> _mChestObjects = new Dictionary<int, GameObject>();
	private Dictionary<int, GameObject> _mMonsterObjects = new Dictionary<int, GameObject>();
	private ISubscriber _mLeaveBattle;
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

	/// <summary>
	/// The object of an enemy fleet still in the copy, or null.
	/// </summary>
	public GameObject GetMonsterObject(int fleetID)
	{
		GameObject monster;
		return _mMonsterObjects.TryGetValue(fleetID, out monster) ? monster : null;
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
		_mHoldMonsterList.Clear();
		CopyData copyData = Singleton<Globals>.Instance.MGameDataManager.MCurrentCopyData;
		if (copyData != null)
		{
			_mHoldChestList.AddRange(copyData.MCopyChestData.ChestIDList);
			_mHoldMonsterList.AddRange(copyData.MCopyMonsterData.MonsterFleetIDList);
		}
		SceneManager.PlaceSea(SeaCentre, 1100f);
		PlaceSceneObjects();
		Singleton<Globals>.Instance.MFingerEvent.Add3DEventListener(this);
		// A battle of the copy ends back here: the enemy fleets it beat leave the copy.
		_mLeaveBattle = EventManager.Subscribe(BattleStatusPublisher.NAME + ":" + BattleStatusPublisher.EVENT_LEAVE_BATTLE);
		_mLeaveBattle.Handler = delegate(object[] args) { RemoveBeatenFleets(args[0] as GameData.BattleGameData.BattleResult); };
		new CopyStatusPublisher().NotifyNpcFleetCount(_mHoldMonsterList.Count);
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIMainTank>(delegate(GUIMainTank gui) { gui.SetUISceneStatus(GUIMainTank.ESceneType.COPY); });
	}

	private void PlaceSceneObjects()
	{
		RemoveSceneObjects();
		_mActor = new GameObject("CopyActor");
		_mActor.tag = "Dordano_Actor";
		BoxCollider actorCollider = _mActor.AddComponent<BoxCollider>();
		actorCollider.isTrigger = false;
		actorCollider.size = new Vector3(20f, 10f, 20f);
		// The ship moves by script: its rigidbody is kinematic, and it meets the triggers.
		_mActor.AddComponent<Rigidbody>().isKinematic = true;
		// The player's ship finds its own way (the repair button stops it).
		_mActor.AddComponent<XunluControl>();
		foreach (int chestID in _mHoldChestList)
		{
			GameObject chest = new GameObject("Chest" + chestID);
			chest.transform.position = new Vector3(250f, 0f, -150f * _mChestObjects.Count);
			ChestTrigger trigger = chest.AddComponent<ChestTrigger>();
			trigger.ChestID = chestID;
			_mChestObjects[chestID] = chest;
		}
		foreach (int fleetID in _mHoldMonsterList)
			PlaceMonster(fleetID);
		_mExit = new GameObject("LeaveCopy");
		_mExit.transform.position = ExitPlace;
		_mExit.AddComponent<LeaveCopyTrigger>();
	}

	private void PlaceMonster(int fleetID)
	{
		GameObject monster = new GameObject("Monster" + fleetID);
		monster.transform.position = new Vector3(0f, 0f, 450f + 300f * _mMonsterObjects.Count);
		monster.AddComponent<MonsterProperty>().FleetID = fleetID;
		monster.AddComponent<AIChase>();
		// The fleet's battle zone reaches past the distance its chase stops at.
		monster.AddComponent<BoxCollider>().size = new Vector3(80f, 20f, 80f);
		monster.AddComponent<BattleTrigger>().EnterEvent = delegate(Collider other) { RequestMonsterBattle(fleetID, other); };
		GameObject detection = new GameObject("Detection");
		detection.transform.parent = monster.transform;
		detection.AddComponent<DetectionTrigger>();
		_mMonsterObjects[fleetID] = monster;
	}

	/// <summary>
	/// The player's ship met an enemy fleet (its fight cut-scene has rendered): the copy battle is
	/// asked for, one at a time.
	/// </summary>
	private void RequestMonsterBattle(int fleetID, Collider other)
	{
		if (Singleton<GameStatusManager>.Instance.MCurrentGameStatus != this || isRequestEnterBattle
			|| !other.CompareTag("Dordano_Actor") || !_mHoldMonsterList.Contains(fleetID))
			return;
		isRequestEnterBattle = true;
		int actorID = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
		NetSender.Instance.RequestEnterBattle(actorID, fleetID, sg.C2GS_Battle_Req.BattleType.PVE, sg.C2GS_Battle_Req.SneakAttack.NONE);
	}

	/// <summary>
	/// The NPC fleets of a won battle leave the copy (and the copy's data, so they stay gone).
	/// </summary>
	private void RemoveBeatenFleets(GameData.BattleGameData.BattleResult result)
	{
		if (result == null || result.BattleWinResult != GameData.BattleGameData.BattleResult.EWinResult.OBSERVER_WIN)
			return;
		CopyData copyData = Singleton<Globals>.Instance.MGameDataManager.MCurrentCopyData;
		foreach (GameData.BattleGameData.Fleet fleet in result.Fleets)
		{
			if (!fleet.NPCFleet || !_mHoldMonsterList.Remove(fleet.FleetID))
				continue;
			if (copyData != null)
				copyData.MCopyMonsterData.MonsterFleetIDList.Remove(fleet.FleetID);
			Object.Destroy(_mMonsterObjects[fleet.FleetID]);
			_mMonsterObjects.Remove(fleet.FleetID);
		}
		new CopyStatusPublisher().NotifyNpcFleetCount(_mHoldMonsterList.Count);
	}

	private void RemoveSceneObjects()
	{
		if (_mActor != null)
			Object.Destroy(_mActor);
		foreach (GameObject chest in _mChestObjects.Values)
			Object.Destroy(chest);
		_mChestObjects.Clear();
		foreach (GameObject monster in _mMonsterObjects.Values)
			Object.Destroy(monster);
		_mMonsterObjects.Clear();
		if (_mExit != null)
			Object.Destroy(_mExit);
		_mActor = null;
		_mExit = null;
	}

	public override void Release()
	{
		Singleton<Globals>.Instance.MFingerEvent.Remove3DEventListener(this);
		RemoveSceneObjects();
		if (_mLeaveBattle != null)
			_mLeaveBattle.Unsubscribe();
		_mLeaveBattle = null;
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
		// Taken for good: a battle in between sets the copy up again from its data.
		CopyData copyData = Singleton<Globals>.Instance.MGameDataManager.MCurrentCopyData;
		if (copyData != null)
			copyData.MCopyChestData.ChestIDList.Remove(chestID);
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

	#region IFingerEventListener methods
	public override bool IsFingerEventActive()
	{
		return !_mPaused;
	}

	/// <summary>
	/// As the first-enter battle moves its ship: a ray onto the sea (layer 4) from the main
	/// camera, and the player's ship sails to the point it hits.
	/// </summary>
	public override bool OnFingerDownEvent(int fingerIndex, Vector2 fingerPos)
	{
		Camera camera = Camera.main;
		RaycastHit hitInfo;
		if (null == _mActor || null == camera || !Physics.Raycast(camera.ScreenPointToRay(fingerPos), out hitInfo, Mathf.Infinity, 1 << 4))
			return false;
		_mActor.GetComponent<XunluControl>().MoveTo(hitInfo.point);
		return true;
	}

	#endregion
}
