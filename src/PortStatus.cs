using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The port state (GAME_STATE_PORT): builds the port's buildings from the current port data,
/// opens the main screen GUIMainTank and tells the listeners the player entered the port.
/// </summary>
public class PortStatus : GameStatus
{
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
		PortData portData = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData;
		foreach (BuildingData buildingData in portData.BuildingDataList.Values)
		{
			Building building = new Building(buildingData);
			building.Initialize();
			_mHoldBuildingList[buildingData.LogicID] = building;
		}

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
		Vector3 offset = camera.transform.position - BattleStatus.CamOrignalPos;
		camera.transform.position = target.transform.position + offset;
		if (moveDone != null)
			moveDone();
	}
}
