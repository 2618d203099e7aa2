/*
 * Holds client-side copies of server data in two ways: a static table that keeps the latest
 * message object per runtime type, and instance fields that plain setter and getter pairs write
 * and read. Setters store the value or reference they are given without copying, so a caller that
 * later edits a stored list changes what every reader sees. The members that compute anything are
 * the enemy-ship lookup built from a battle result, the merged list of technologies in study, and
 * the partial guild donation and casting updates, which need the matching daily info to be set
 * first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using sg;

/// <summary>
/// Keeps the game data the server sends: the player (actor), the current sea area, port and
/// copy, the sea-area list, technologies, friends, the guild and the boss battle. The handlers
/// set it, the windows read it.
/// </summary>
public class GameDataManager : MonoBehaviour
{
	/// <summary>
	/// The last message of each type received from the game server (see NetManager.OnPacket).
	/// </summary>
	private static Dictionary<Type, object> _mServerDataList = new Dictionary<Type, object>();

	/// <summary>
	/// No member reassigns this, so MActorData is never null and every caller edits this same
	/// object.
	/// </summary>
	private PlayerData _mActorData = new PlayerData();
	/// <summary>
	/// Also never reassigned; the port and copy properties below read and write through this
	/// object.
	/// </summary>
	private SeaAreaData _mCurrentSeaAreaData = new SeaAreaData();
	private Dictionary<int, SeaAreaData> _mSeaAreaDataList = new Dictionary<int, SeaAreaData>();

	/// <summary>
	/// The enemy ships of the last battle, by ship id, filled by FillEnemyPlayerData.
	/// </summary>
	private Dictionary<int, GameData.BattleGameData.Ship> _mEnemyShipList = new Dictionary<int, GameData.BattleGameData.Ship>();

	/// <summary>
	/// The three tech lists are public and filled from outside; GetStudyingList walks them in this
	/// order.
	/// </summary>
	public List<GameData.TechInfo> produceTeches = new List<GameData.TechInfo>();
	public List<GameData.TechInfo> warTeches = new List<GameData.TechInfo>();
	public List<GameData.TechInfo> formationTeches = new List<GameData.TechInfo>();
	public float techStudySpeed = 1.0f;

	// Friends
	private List<Friend_Res> _mFriendDataList;
	/// <summary>
	/// The friend and guild references start null and stay null until their setter runs, so their
	/// getters can return null.
	/// </summary>
	private List<Nearby_Friend_Res> _mNearbyPlayerDataList;

	// Guild (faction)
	private Faction _mGroupData;
	private List<Faction> _mGroupListData;
	private Faction_Member _mMemberData;
	private List<Faction_Member> _mMemberItemData;
	private List<Faction_Member> _mApplyItemData;
	private List<Faction_View_Contribution_Logs_Res.Faction_Contribution> _mLogItemData;
	private Faction_Donate_Daily_Info_Res _mDonateData;
	private Faction_Casting_Guns_Daily_Info_Res _mCastData;
	private Faction_Casting_Guns_Result_Res _mCastRewardData;
	/// <summary>
	/// Zero until set; these ids are stored as given, with no check.
	/// </summary>
	private int _mExpelId;
	private int _mTransferId;
	/// <summary>
	/// Starts empty rather than null, unlike the other guild fields.
	/// </summary>
	private string _mRoleName = string.Empty;

	// Boss battle
	private int _mBossNpcId;
	/// <summary>
	/// Boss values are 0, and the name empty, until their setters run; no member keeps current life
	/// and total life consistent with each other.
	/// </summary>
	private int _mBossCurrentLife;
	private int _mBossTotalLife;
	private string _mBossName = string.Empty;
	private int _mBossStatus;
	private int _mContinueSecond;
	private int _mNextStatusRemainderSecond;
	private int _mClearCDConsumeIngot;
	private GS2C_BossBattle_Contend_Res _mBossBattleContend;
	private GS2C_BossBattle_Description_Res _mBossBattleDescription;
	private GS2C_BossBattle_Notify_End_Res _mBossBattleEnd;
	private GS2C_BossBattle_Get_Reward_Res _mBossBattleReward;
	private List<GS2C_BossBattle_Get_Fighting_Res.PlayerInfo> _mBossBattleInitPlayerInfo;
	private List<GS2C_BossBattle_Notify_Fighting_Res.PlayerInfo> _mBossBattleUpdatePlayerInfo;
	private List<BI_BossBattle_Player_Top_Mes> _mPlayerTopMesList;

	#region Server data
	/// <summary>
	/// A null message is ignored, so the previous message stays. Otherwise the entry for the
	/// object's runtime type is replaced, which keeps one message per type.
	/// </summary>
	public static void SetServerData(object data)
	{
		if (data == null)
			return;
		_mServerDataList[data.GetType()] = data;
	}

	/// <summary>
	/// Looks up by typeof(T) exactly, so T must be the stored object's runtime type: asking with a
	/// base class or interface returns null even when a derived message was stored. The table is
	/// static, so every GameDataManager instance sees the same messages.
	/// </summary>
	public static T GetServerData<T>() where T : class
	{
		object data;
		if (_mServerDataList.TryGetValue(typeof(T), out data))
			return data as T;
		return null;
	}
	#endregion

	#region Actor, sea area, port, copy
	public PlayerData MActorData
	{
		get { return _mActorData; }
	}

	public SeaAreaData MCurrentSeaAreaData
	{
		get { return _mCurrentSeaAreaData; }
	}

	/// <summary>
	/// The port of the current sea area (a port shares its id with its sea area).
	/// </summary>
	public PortData MCurrentPortData
	{
		// Reads through the current sea area on each access, so it follows whatever port that
		// object holds at the time.
		get { return _mCurrentSeaAreaData.MPortData; }
	}

	/// <summary>
	/// The copy being visited in the current sea area.
	/// </summary>
	public CopyData MCurrentCopyData
	{
		get { return _mCurrentSeaAreaData.MCurrentCopyData; }
		// Writes into the current sea-area object rather than into a field of this class.
		set { _mCurrentSeaAreaData.MCurrentCopyData = value; }
	}

	public Dictionary<int, SeaAreaData> MSeaAreaDataList
	{
		// Returns the live dictionary, so any entry a caller adds is seen by every other reader.
		get { return _mSeaAreaDataList; }
	}
	#endregion

	#region Battle
	/// <summary>
	/// Keeps the ships of the fleets that are not the player's (the defenders when the player
	/// attacks, and the reverse), so the battle can name and show them.
	/// </summary>
	public void FillEnemyPlayerData(GameData.BattleGameData.BattleResult battleResult)
	{
		// Cleared before the null checks, so a null result still drops the previous battle's
		// ships.
		_mEnemyShipList.Clear();
		if (battleResult == null || battleResult.Fleets == null)
			return;

		// If no fleet carries the player's id, the player counts as attacker and only defender
		// fleets are kept. Example: if the player's fleet is found with IsAttacker false, the
		// fleets with IsAttacker true are kept.
		bool actorIsAttacker = true;
		foreach (GameData.BattleGameData.Fleet fleet in battleResult.Fleets)
		{
			// The first fleet with the player's id decides the side; the loop stops there and
			// checks no later fleet.
			if (fleet.FleetID == _mActorData.PlayerID)
			{
				actorIsAttacker = fleet.IsAttacker;
				break;
			}
		}

		foreach (GameData.BattleGameData.Fleet fleet in battleResult.Fleets)
		{
			// Skips every fleet on the player's side, including fleets of other owners on that
			// side, and any fleet without a ship list.
			if (fleet.IsAttacker == actorIsAttacker || fleet.Ships == null)
				continue;
			foreach (GameData.BattleGameData.Ship ship in fleet.Ships)
			{
				// The indexer overwrites, so a ShipID repeated across fleets keeps the last ship
				// read instead of throwing as Add would.
				_mEnemyShipList[ship.ShipID] = ship;
			}
		}
	}

	public GameData.BattleGameData.Ship GetEnemyShip(int shipID)
	{
		GameData.BattleGameData.Ship ship;
		// TryGetValue leaves ship null for an unknown id, so callers get null for any ship not in
		// the last filled battle.
		_mEnemyShipList.TryGetValue(shipID, out ship);
		return ship;
	}
	#endregion

	#region Technology
	/// <summary>
	/// The technologies that are being studied now.
	/// </summary>
	public List<GameData.TechInfo> GetStudyingList()
	{
		// Builds a new list on each call, ordered produce, war, then formation techs, each in its
		// source order. Changing this list leaves the sources alone, but its items are the same
		// TechInfo objects.
		List<GameData.TechInfo> studying = new List<GameData.TechInfo>();
		AddStudying(produceTeches, studying);
		AddStudying(warTeches, studying);
		AddStudying(formationTeches, studying);
		return studying;
	}

	private static void AddStudying(List<GameData.TechInfo> source, List<GameData.TechInfo> studying)
	{
		foreach (GameData.TechInfo info in source)
		{
			if (info.IsStudy)
				studying.Add(info);
		}
	}
	#endregion

	#region Friends
	public void SetFriendDataList(List<Friend_Res> data) { _mFriendDataList = data; }
	public List<Friend_Res> GetFriendDataList() { return _mFriendDataList; }
	public void SetNearbyPlayerDataList(List<Nearby_Friend_Res> data) { _mNearbyPlayerDataList = data; }
	public List<Nearby_Friend_Res> GetNearbyPlayerDataList() { return _mNearbyPlayerDataList; }
	#endregion

	#region Guild
	/// <summary>
	/// The setters and getters in the guild and friend regions store and return the given reference
	/// unchanged.
	/// </summary>
	public void SetGroupData(Faction data) { _mGroupData = data; }
	public Faction GetGroupData() { return _mGroupData; }
	public void SetGroupListData(List<Faction> data) { _mGroupListData = data; }
	public List<Faction> GetGroupListData() { return _mGroupListData; }
	public void SetMemberData(Faction_Member data) { _mMemberData = data; }
	public Faction_Member GetMemberData() { return _mMemberData; }
	public void SetMemberItemData(List<Faction_Member> data) { _mMemberItemData = data; }
	public List<Faction_Member> GetMemberItemData() { return _mMemberItemData; }
	public void SetApplyItemData(List<Faction_Member> data) { _mApplyItemData = data; }
	public List<Faction_Member> GetApplyItemData() { return _mApplyItemData; }
	public void SetLogItemData(List<Faction_View_Contribution_Logs_Res.Faction_Contribution> data) { _mLogItemData = data; }
	public List<Faction_View_Contribution_Logs_Res.Faction_Contribution> GetLogItemData() { return _mLogItemData; }
	public void SetDonateData(Faction_Donate_Daily_Info_Res data) { _mDonateData = data; }
	public Faction_Donate_Daily_Info_Res GetDonateData() { return _mDonateData; }

	/// <summary>
	/// A donation changes only the donation degree of the daily info.
	/// </summary>
	public void UpdateDonateData(Faction_Donate_Res data)
	{
		// If the daily info has not been set, the donation result is dropped; no new daily info is
		// built from it.
		if (_mDonateData != null)
			_mDonateData.donateDegree = data.donateDegree;
	}

	public void SetCastData(Faction_Casting_Guns_Daily_Info_Res data) { _mCastData = data; }
	public Faction_Casting_Guns_Daily_Info_Res GetCastData() { return _mCastData; }

	/// <summary>
	/// A cast changes the casting degree and the result degree of the daily info.
	/// </summary>
	public void UpdateCastData(Faction_Casting_Guns_Res data)
	{
		// Same rule as UpdateDonateData: if the daily info has not been set, the cast result is
		// dropped.
		if (_mCastData != null)
		{
			_mCastData.castingGunsDegree = data.castingGunsDegree;
			_mCastData.resultDegree = data.resultDegree;
		}
	}

	public void SetCastRewardData(Faction_Casting_Guns_Result_Res data) { _mCastRewardData = data; }
	public Faction_Casting_Guns_Result_Res GetCastRewardData() { return _mCastRewardData; }
	public void SetExpelId(int id) { _mExpelId = id; }
	public int GetExpelId() { return _mExpelId; }
	public void SetTransferId(int id) { _mTransferId = id; }
	public int GetTransferId() { return _mTransferId; }
	public void SetRoleName(string name) { _mRoleName = name; }
	public string GetRoleName() { return _mRoleName; }
	#endregion

	#region Boss battle
	/// <summary>
	/// Plain holders; nothing here ties the status, second counts or life values to each other.
	/// </summary>
	public void SetBossNpcId(int id) { _mBossNpcId = id; }
	public int GetBossNpcId() { return _mBossNpcId; }
	public void SetBossCurrentLife(int life) { _mBossCurrentLife = life; }
	public int GetBossCurrentLife() { return _mBossCurrentLife; }
	public void SetBossTotalLife(int life) { _mBossTotalLife = life; }
	public int GetBossTotalLife() { return _mBossTotalLife; }
	public void SetBossName(string name) { _mBossName = name; }
	public string GetBossName() { return _mBossName; }
	public void SetBossStatus(int status) { _mBossStatus = status; }
	public int GetBossStatus() { return _mBossStatus; }
	public void SetContinueSecond(int second) { _mContinueSecond = second; }
	public int GetContinueSecond() { return _mContinueSecond; }
	public void SetNextStatusRemainderSecond(int second) { _mNextStatusRemainderSecond = second; }
	public int GetNextStatusRemainderSecond() { return _mNextStatusRemainderSecond; }
	public void SetClearCDConsumeIngot(int ingot) { _mClearCDConsumeIngot = ingot; }
	public int GetClearCDConsumeIngot() { return _mClearCDConsumeIngot; }
	public void SetBossBattleContend(GS2C_BossBattle_Contend_Res data) { _mBossBattleContend = data; }
	public GS2C_BossBattle_Contend_Res GetBossBattleContend() { return _mBossBattleContend; }
	public void SetBossBattleDescription(GS2C_BossBattle_Description_Res data) { _mBossBattleDescription = data; }
	public GS2C_BossBattle_Description_Res GetBossBattleDescription() { return _mBossBattleDescription; }
	public void SetBossBattleEnd(GS2C_BossBattle_Notify_End_Res data) { _mBossBattleEnd = data; }
	public GS2C_BossBattle_Notify_End_Res GetBossBattleEnd() { return _mBossBattleEnd; }
	public void SetBossBattleReward(GS2C_BossBattle_Get_Reward_Res data) { _mBossBattleReward = data; }
	public GS2C_BossBattle_Get_Reward_Res GetBossBattleReward() { return _mBossBattleReward; }
	public void SetBossBattleInitPlayerInfo(List<GS2C_BossBattle_Get_Fighting_Res.PlayerInfo> data) { _mBossBattleInitPlayerInfo = data; }
	public List<GS2C_BossBattle_Get_Fighting_Res.PlayerInfo> GetBossBattleInitPlayerInfo() { return _mBossBattleInitPlayerInfo; }
	public void SetBossBattleUpdatePlayerInfo(List<GS2C_BossBattle_Notify_Fighting_Res.PlayerInfo> data) { _mBossBattleUpdatePlayerInfo = data; }
	public List<GS2C_BossBattle_Notify_Fighting_Res.PlayerInfo> GetBossBattleUpdatePlayerInfo() { return _mBossBattleUpdatePlayerInfo; }
	public void SetPlayerTopMesList(List<BI_BossBattle_Player_Top_Mes> data) { _mPlayerTopMesList = data; }
	public List<BI_BossBattle_Player_Top_Mes> GetPlayerTopMesList() { return _mPlayerTopMesList; }
	#endregion
}
