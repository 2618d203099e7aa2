using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player dock state (GAME_STATE_PLAYER_DOCK): other players' ships are shown a page at a
/// time, placed and named as a battle places the other side's ships; the dock window
/// (GUIPlayerDock) acts on the selected player.
/// </summary>
public class PlayerDockStatus : GameStatus
{
	public class DockPlayer
	{
		public sg.Player_Dock_Res.Player_Dock_Info playerInfo;
	}

	private const int PLAYERS_PER_PAGE = 1;

	private List<DockPlayer> _mPlayerList = new List<DockPlayer>();
	private int _mPageIndex;
	private sg.Player_Dock_Res _mShownRes;
	private List<WarshipL> _mWarships = new List<WarshipL>();

	public override void Initialize()
	{
		_mPageIndex = 0;
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIMainTank>(delegate(GUIMainTank gui) { gui.SetUISceneStatus(GUIMainTank.ESceneType.DOCK); });
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIPlayerDock>(delegate(GUIPlayerDock gui) { });
		NetSender.Instance.RequestPlayerDock();
	}

	public override void Release()
	{
		_mPlayerList.Clear();
		_mShownRes = null;
		ReleaseWarships();
		GUIPlayerDock gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIPlayerDock>();
		if (gui != null)
		{
			gui.Close();
			// Forgotten at once: the dock entered again in this frame (a duel hint tapped in the
			// dock) opens a new window, not the one going at the frame's end.
			Singleton<Globals>.Instance.MGUIManager.RemoveWindow(gui);
		}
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

	/// <summary>
	/// Shows the ships of the players of the given page.
	/// </summary>
	public void ShowPlayerWarship(int pageIndex)
	{
		// The dock's players are those of the last dock answer (Player_Dock_Res), kept by the
		// network layer before its handler calls here.
		sg.Player_Dock_Res res = GameDataManager.GetServerData<sg.Player_Dock_Res>();
		if (res != null && !object.ReferenceEquals(res, _mShownRes))
		{
			_mShownRes = res;
			_mPlayerList.Clear();
			foreach (sg.Player_Dock_Res.Player_Dock_Info info in res.players)
				_mPlayerList.Add(new DockPlayer { playerInfo = info });
		}
		int pageCount = Mathf.Max(1, (_mPlayerList.Count + PLAYERS_PER_PAGE - 1) / PLAYERS_PER_PAGE);
		_mPageIndex = Mathf.Clamp(pageIndex, 0, pageCount - 1);

		ReleaseWarships();
		DockPlayer player = GetCurrSelectedPlayer();
		if (player != null)
		{
			foreach (sg.Ship ship in player.playerInfo.ships)
			{
				WarshipData data = new WarshipData(ship.ShipID, ship.WarShip_TypeId, ship.isNpc);
				if (!string.IsNullOrEmpty(ship.shipName))
					data.BasicData.Name = ship.shipName;
				WarshipL warship = new WarshipL(data);
				_mWarships.Add(warship);
				warship.ForceMoveTo(BattleStatus.PlacePosition(false, ship.Position));
				warship.Initialize(delegate(WarshipL ws)
				{
					ws.U3DGameObject.transform.rotation = Quaternion.LookRotation(Vector3.back);
					ws.Show3DName(true);
				});
			}
		}

		GUIPlayerDock gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIPlayerDock>();
		if (gui != null)
		{
			gui.RefreshPage(_mPageIndex, pageCount);
			// The actions act on the page's player: they show once there is one.
			gui.ButtonsParent.gameObject.SetActiveRecursively(GetCurrSelectedPlayer() != null);
		}
	}

	/// <summary>
	/// Page up (the button hidden on the first page) goes back a page, page down on.
	/// </summary>
	public void FlipPage(bool up)
	{
		ShowPlayerWarship(up ? _mPageIndex - 1 : _mPageIndex + 1);
	}

	/// <summary>
	/// The chest counts changed: the dock asks for them again.
	/// </summary>
	public void RefreshChest()
	{
		NetSender.Instance.RequestPlayerDockInfo();
	}

	private void ReleaseWarships()
	{
		foreach (WarshipL warship in _mWarships)
			warship.Release();
		_mWarships.Clear();
	}

	public DockPlayer GetCurrSelectedPlayer()
	{
		int index = _mPageIndex * PLAYERS_PER_PAGE;
		if (index < 0 || index >= _mPlayerList.Count)
			return null;
		return _mPlayerList[index];
	}
}
