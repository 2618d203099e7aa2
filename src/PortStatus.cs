using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The port state (GAME_STATE_PORT): builds the port's buildings from the current port data,
/// opens the main screen GUIMainTank and tells the listeners the player entered the port. A tap on
/// the scene that hits a building is the player's interaction with it.
/// </summary>
public class PortStatus : GameStatus
{
	// Where the port's buildings stand and the main camera looks down on them.
	private static readonly Vector3 PortCentre = new Vector3(1000f, 0f, 1000f);

	/// <summary>
	/// Runs once when the port has been entered (and then is cleared).
	/// </summary>
	public Action EnterPortDoneEvent;

	private Dictionary<int, Building> _mHoldBuildingList = new Dictionary<int, Building>();
	private PortStatusPublisher _mPublisher = new PortStatusPublisher();
	private bool _mPaused;

	public override void Initialize()
	{
		_mPaused = false;
		SceneManager.PlaceSea(PortCentre, 400f);
		PortData portData = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData;
		foreach (BuildingData buildingData in portData.BuildingDataList.Values)
		{
			Building building = new Building(buildingData);
			int index = _mHoldBuildingList.Count;
			building.Initialize(PortCentre + new Vector3((index % 5 - 2) * 80f, 0f, (index / 5) * 80f - 80f));
			_mHoldBuildingList[buildingData.LogicID] = building;
		}
		// The guidance shows and unlocks only the buildings of the modules it has opened.
		Singleton<Globals>.Instance.MTeachManager.NewTeachEnterPort();
		Singleton<Globals>.Instance.MFingerEvent.Add3DEventListener(this);

		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIMainTank>(delegate(GUIMainTank gui)
		{
			gui.SetUISceneStatus(GUIMainTank.ESceneType.PORT);
			// The main screen's task tracker comes with it (TeachManager shows or hides it as
			// "GUITaskTrack" opens; the task replies redraw it).
			Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUITaskTrack>(delegate(GUITaskTrack track)
			{
				track.UpdateData();
			});
			_mPublisher.NotifyEnterPort();
			if (EnterPortDoneEvent != null)
			{
				Action done = EnterPortDoneEvent;
				EnterPortDoneEvent = null;
				done();
			}
		});
	}

	public override void Release()
	{
		Singleton<Globals>.Instance.MFingerEvent.Remove3DEventListener(this);
		foreach (Building building in _mHoldBuildingList.Values)
			building.Release();
		_mHoldBuildingList.Clear();
		_mPublisher.NotifyLeavePort();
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
	/// The port's buildings by their logic id.
	/// </summary>
	public Dictionary<int, Building> GetHoldBuildingList()
	{
		return _mHoldBuildingList;
	}

	/// <summary>
	/// Moves the main camera in front of the target and runs the callback when it is there.
	/// </summary>
	public void MainCameraMoveTo(GameObject target, iTween.EventDelegate moveDone)
	{
		Camera camera = Camera.main;
		if (camera == null || target == null || _mPaused)
		{
			if (moveDone != null)
				moveDone();
			return;
		}
		// The port's camera looks straight down (SceneManager.PlaceSea): it comes over the target.
		camera.transform.position = new Vector3(target.transform.position.x, camera.transform.position.y, target.transform.position.z);
		if (moveDone != null)
			moveDone();
	}

	#region IFingerEventListener methods
	/// <summary>
	/// A tap: the building whose object the ray from the main camera hits is interacted with.
	/// </summary>
	public override bool OnFingerUpEvent(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		Camera camera = Camera.main;
		RaycastHit hitInfo;
		if (null == camera || !Physics.Raycast(camera.ScreenPointToRay(fingerPos), out hitInfo))
			return false;
		foreach (Building building in _mHoldBuildingList.Values)
		{
			if (null != building.U3DGameObject && hitInfo.transform.IsChildOf(building.U3DGameObject.transform))
				return Singleton<Globals>.Instance.MNpcManager.InteractWith(building);
		}
		return false;
	}

	#endregion
}
