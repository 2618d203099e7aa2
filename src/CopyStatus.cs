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
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIMainTank>(delegate(GUIMainTank gui) { });
	}

	public override void Release()
	{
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
	}

	/// <summary>
	/// The player reached the copy's exit: the drops of the copy are shown.
	/// </summary>
	public void DisplayCopyDrops()
	{
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUICopyDrop>(delegate(GUICopyDrop gui) { });
	}
}
