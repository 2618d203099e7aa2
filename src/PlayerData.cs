/*
 * Holds the client-side state of one player and keeps it consistent as server updates arrive.
 * UpdateFromServerData copies each optional section of a role message into the basic, wealth,
 * level, rank and VIP sub-objects and raises the matching PlayerDataPublisher event after each
 * section. Ships and generals live in two private maps that are re-sorted after every add or
 * update. The HoldWarshipID links between a general and the ship it crews are kept in step when a
 * ship is added, updated or removed through RemoveWarshipData. Formations are stored by type id,
 * and the one flagged as used becomes the selection that GetActorFakeWarshipData reads; the
 * remaining classes are plain data holders for a port, with PortBasicData filling its names and
 * requirements from the sea area table.
 */
using System;
using GameData;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One instance carries a player's profile, resources, fleet, generals and formations, and pushes
/// change events through its own publisher. Callers read the ship and general maps through getters
/// that hand back the live dictionaries, so edits made by a caller act on this object's state
/// directly.
/// </summary>
public class PlayerData
{
    /// <summary>
    /// Set from roleId on every UpdateFromServerData call.
    /// </summary>
    public int PlayerID;
    /**
     * @brief ID
     */
    public string SessionKey = string.Empty;
    public string ServerVersion = string.Empty;

    /// <summary>
    /// Created eagerly, so UpdateFromServerData writes into it without a null check.
    /// </summary>
    public PlayerBasicData BasicData = new PlayerBasicData();
    /// <summary>
    /// Stays null until the first server message that carries a wealth section, which is why
    /// GetMoneyFormattedText checks it.
    /// </summary>
    public PlayerWealthData WealthData;
    /**
     * @brief VIP
     */
    public PlayerVipData VipData = new PlayerVipData();
    /// <summary>
    /// Stays null until the first server message with a rank section creates it.
    /// </summary>
    public PlayerRankData RankData;
	
	/// <summary>
	/// 端口
	/// </summary>
	public int PortID;
	/**
	* @brief设备
	*/
	public UserDeviceMode DeviceMode;
	
	public int PlayerMaxGeneralCount;
	
	/// <summary>
	/// Counted separately by GetHighestLevelGeneral, in addition to the generals held in
	/// HoldGeneralDataList.
	/// </summary>
	public GeneralData AdmiralGeneralData;
	
	/// <summary>
	/// 玩家是否加入了社会
	/// </summary>
	public bool isJoinCustomSociaty;
	
	/// <summary>
	/// 社会Id
	/// </summary>
	public int SociatyID;
	
	/// <summary>
	/// 是否是社会长
	/// </summary>
	public bool isSociatyLeader;
	
	/// <summary>
	/// 服务器名称
	/// </summary>
	public string PresentServerName = string.Empty;

	/// <summary>
	/// 竞技场前100玩家数据
	/// </summary>
	public Dictionary<int, ArenaGeneralData> MHoldArenaGeneralDataList = new Dictionary<int, ArenaGeneralData>();
    
	/// <summary>
	/// 竞技场排行榜
	/// </summary>
	public Dictionary<int, ArenaGeneralData> MHoldArenaRankingTopList = new Dictionary<int, ArenaGeneralData>();
	
	/// <summary>
	/// 竞技场战报
	/// </summary>
	public Dictionary<int, ArenaBattleLogData> MHoldArenaBattleLogList = new Dictionary<int, ArenaBattleLogData>();
	
	/// <summary>
	/// 竞技场推送数据
	/// </summary>
	public Dictionary<int, ArenaPushData> MHoldArenaPushDataList = new Dictionary<int, ArenaPushData>();

	/// <summary>
	///  已拥有阵型列表
	/// </summary>
	public Dictionary<int, FormationData> MHoldFormationDataList = new Dictionary<int, FormationData>();
	
	/// <summary>
	/// 当前选择使用的阵型
	/// </summary>
	public int currSelectFormationID;
	
	/// <summary>
	/// 使用的临时调整吨位
	/// </summary>
	public int formationTonModify;
	
	/// <summary>
	/// 排名赛攻击次数
	/// </summary>
	public int RankingBattleNum;
	
	/// <summary>
	/// 排名赛奖励领取时间
	/// </summary>
	public long RankingRewardReciveTime;
	
	/// <summary>
	/// 排名赛首领奖励功勋
	/// </summary>
	public int RewardArenaFeat;
	
	/// <summary>
	/// 排名赛首领奖励金钱
	/// </summary>
	public int RewardArenaMoney;
	
	/// <summary>
	/// 角色当前排名
	/// </summary>
	public int RoleRanking;
	
	/// <summary>
	/// 排名赛冷却时间
	/// </summary>
	public long RankingBattleCD;
	
	/// <summary>
	/// 竞技场每日购买次数
	/// </summary>
	public int TodayBuyBattleNum;
	
	/// <summary>
	/// 竞技场是否能够领取奖励
	/// </summary>
	public bool isCanReceiveArenaReward;
	
	/// <summary>
	/// 是否能够领取每日首次石油奖励
	/// </summary>
	public bool isCanReceiveDailyOilReward;
	
	/// <summary>
	/// 是否是能够领取每日首次金钱奖励
	/// </summary>
	public bool isCanReceiveDailyMoneyReward;
	
	/// <summary>
	/// Keyed by GeneralID. After every add or update OrderGeneralDatas rebuilds it, so enumeration
	/// follows the CompareOrder(GeneralData, GeneralData) ranking until an entry is removed.
	/// </summary>
	private Dictionary<int,GeneralData> HoldGeneralDataList = new Dictionary<int, GeneralData>();
	
	/// <summary>
	/// Keyed by WarShipID. AddWarshipData and UpdateWarshipData rebuild it in
	/// CompareOrder(WarshipData, WarshipData) order; the removal methods leave the remaining order
	/// as it is.
	/// </summary>
	private Dictionary<int,WarshipData> HoldWarshipDataList = new Dictionary<int, WarshipData>();
	
	/// <summary>
	/// Declared here but never read or written by any method in this class.
	/// </summary>
	private Dictionary<int,BuffData> HoldBuffDataList = new Dictionary<int, BuffData>();
	

    /// <summary>
    /// 获取当前自己选择的舰队中的旗舰
    /// </summary>
    /// <returns>舰船数据</returns>
    public WarshipData GetActorFakeWarshipData()
    {
        // Picks the ship to show for the player from the formation currently marked as used. The
        // first ship in slot order whose general has IsAdmiral set is returned at once. Otherwise
        // the heaviest ship by Tonnage is returned, and on a tie the ship found first is kept.
        // Empty slots hold -1 and are skipped, as are ids with no entry in the ship map. The
        // result is null when the formation id is unknown or every slot is empty.
        int selectedFormationID = currSelectFormationID;//选择的上场阵型ID
        WarshipData fakewarshipdata = null;
        if (MHoldFormationDataList.ContainsKey(selectedFormationID))
        {
            FormationData formationdata = MHoldFormationDataList[selectedFormationID];
            // Enumeration follows the slot dictionary's order, and that order decides which
            // admiral ship wins when more than one qualifies.
            foreach (int warshipId in formationdata._dictFormationLocationShip.Values)
            {
                if (warshipId == -1) { 
                    continue; 
                }
				WarshipData warshipdata = GetWarshipData(warshipId);
				if(warshipdata == null)
				{
					continue;
				}
				if(warshipdata.HasGeneral)
				{
					// The general is looked up through the global MActorData, not through this
					// instance's own GetGeneralData.
					GeneralData admiralGeneral = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetGeneralData(warshipdata.WarshipGeneralID);
					if(admiralGeneral.BasicData.IsAdmiral == true)
						return warshipdata;
				}
                // Example: slots hold ships of tonnage 30, 50 and 50 with no admiral aboard. The
                // first ship becomes the candidate, the 50 replaces it, and the second 50 is not
                // strictly greater, so the first 50 is returned.
                if (fakewarshipdata == null)
                {
                    fakewarshipdata = warshipdata;
                }
                else
                {
                    if (fakewarshipdata.BasicData.Tonnage < warshipdata.BasicData.Tonnage)
                    {
                        fakewarshipdata = warshipdata;
                    }
                }

            }

        }
        return fakewarshipdata;
    }

    /// <summary>
    /// Copies one sg.Player_Role message into this object. Each sub-message is optional and is
    /// applied only when present, and each applied section raises its own event once its fields are
    /// written. The Pre* fields record the value that was held before the overwrite, so listeners
    /// can work out the change. For example, Money going from 100 to 160 leaves PreMoney at 100.
    /// </summary>
    public void UpdateFromServerData(sg.Player_Role source)
    {
        PlayerData destination = this;

        destination.PlayerID = source.roleId;
        destination.PortID = source.portId;
        // Always set to Android, whatever the message contains.
        destination.DeviceMode = UserDeviceMode.Android;
		this.formationTonModify = source.modifyTon;
		//! 基本信息
        if (source.playerRoleBase != null)
        {
			destination.BasicData.Name = source.playerRoleBase.admiralName;
			destination.BasicData.AvatarName = source.playerRoleBase.admiralAvatar;
			destination.BasicData.FleetName = source.playerRoleBase.roleFleetName;
			destination.BasicData.Gender = (PlayerGender)source.playerRoleBase.admiralGender;
			destination.BasicData.CampID = (CampType)source.playerRoleBase.campId;
			destination.BasicData.CountryID = source.playerRoleBase.countryId;
			// Raised inside the branch, so info listeners run only when basic data actually
			// arrived.
			NotifyInfoUpdate();
        }

        //! 财富信息
        if (source.playerRoleWealth != null)
        {
            if (destination.WealthData == null)
            {
				destination.WealthData = new PlayerWealthData();
            }

			// The previous values must be saved before the new ones are assigned, or PreMoney,
			// PreOil and PreTechnologyValue would equal the fresh values and every change would
			// show as zero.
			destination.WealthData.PreMoney = destination.WealthData.Money;
			destination.WealthData.Money = source.playerRoleWealth.roleMoney;
			destination.WealthData.GoldIngot = source.playerRoleWealth.roleIngot;
			destination.WealthData.PreOil = destination.WealthData.Oil;
			destination.WealthData.Oil = source.playerRoleWealth.roleOil;
			destination.WealthData.MaxOil = source.playerRoleWealth.roleMostOil;
			destination.WealthData.AlterationValue = source.playerRoleWealth.changeValue;
			destination.WealthData.HonourValue = source.playerRoleWealth.honour;
			destination.WealthData.PreTechnologyValue = destination.WealthData.TechnologyValue;
			destination.WealthData.TechnologyValue = source.playerRoleWealth.roleTechnology;
			// Both TechnologyValue and TechnologyLevel are taken from the same roleTechnology
			// field.
			destination.WealthData.TechnologyLevel = source.playerRoleWealth.roleTechnology;
			NotifyWorthUpdate();
			// Besides the event, every open GUI window is asked to refresh its wealth display
			// directly.
			Singleton<Globals>.Instance.MGUIManager.UpdateAllGUIWindowRoleWealth();
        }

        //! 等级信息
        if (source.playerRoleDegree != null)
        {
			destination.BasicData.Level = source.playerRoleDegree.generalDegree;
			// PreCurrentExp keeps the old experience so an experience gain can be computed by
			// listeners.
			destination.BasicData.PreCurrentExp = destination.BasicData.CurrentExp;
			destination.BasicData.CurrentExp = source.playerRoleDegree.generalExp;
			destination.BasicData.NextLevelExp = source.playerRoleDegree.nextLevelExp;
			NotifyLevelUpdate();
        }

        //! 军衔信息
        if (source.playerRoleRank != null)
        {
            if (destination.RankData == null)
            {
                destination.RankData = new PlayerRankData();
            }
			// RankLevel is set before LoadRankData runs. The feat and skill values assigned after
			// that call are the ones left on RankData when this section finishes.
			destination.RankData.RankLevel = source.playerRoleRank.roleRank;
			destination.RankData.LoadRankData();
			destination.RankData.CurrentRankFeat = source.playerRoleRank.roleFeat;
			destination.RankData.MaxRankFeat = source.playerRoleRank.nextLevelFeat;
			destination.RankData.SkillIDs = source.playerRoleRank.skills;
			destination.RankData.NextSkillIDs = source.playerRoleRank.nextSkills;
			// Rank changes go out through the same level event as degree changes; there is no
			// separate rank event.
			NotifyLevelUpdate();
        }

        //! VIP信息
        if (source.playerRoleVip != null)
        {
            // VipData is created eagerly in its initializer, so this branch matters only if
            // something has set the field to null.
            if (destination.VipData == null)
            {
				destination.VipData = new PlayerVipData();
            }
			destination.VipData.Level = source.playerRoleVip.vipDegree;
			destination.VipData.RechargeVal = source.playerRoleVip.rechargeIngot;
			destination.VipData.NextLevelRechargeVal = source.playerRoleVip.nextLevelRequireIngot;
			NotifyVipUpdate();
        }
		
		// Raised whatever sections were present, so worth listeners are notified on every call.
		// When a wealth section is present they are notified inside that branch as well.
		NotifyWorthUpdate();
    }

    /// <summary>
    /// Returns the highest Level among held generals and AdmiralGeneralData, or 0 when there are
    /// none. For example, generals at levels 12 and 20 with an admiral at 25 give 25.
    /// </summary>
    public int GetHighestLevelGeneral()
    {
        int maxlevel = 0;
        foreach (var general in HoldGeneralDataList.Values)
        {
            if (general.BasicData.Level > maxlevel)
            {
                maxlevel = general.BasicData.Level;
            }
        }
        if (AdmiralGeneralData != null)
        {
            if (AdmiralGeneralData.BasicData.Level > maxlevel)
            {
                maxlevel = AdmiralGeneralData.BasicData.Level;
            }
        }

        return maxlevel;
    }
	
    /// <summary>
    /// Returns null when no push entry exists for the index, instead of throwing.
    /// </summary>
    public ArenaPushData GetArenaPushData(int index)
    {
        ArenaPushData data = null;
		
		MHoldArenaPushDataList.TryGetValue(index , out data);
		
		return data;
    }
	
	/// <summary>
	/// Returns null when the general id is not present in the arena general map.
	/// </summary>
	public ArenaGeneralData GetArenaGeneralData(int generalID)
    {
        ArenaGeneralData data = null;
		
		MHoldArenaGeneralDataList.TryGetValue(generalID , out data);
		
		return data;
    }

    /// <summary>
    /// Scratch buffer reused by OrderWarshipDatas. It is filled, sorted and emptied again within
    /// each call.
    /// </summary>
    List<WarshipData> shipCompTmpList = new List<WarshipData>();

    /// <summary>
    /// Sort order for ships. Ships of different types are ranked TankLight2, TankLight1, TankAnti,
    /// TankMiddle, TankHeavy, SelfPropelledGun, SelfPropelledRocketLauncher. Within one type,
    /// higher WarshipLevel comes first, then higher RarityLevel, then higher WarShipID. The reverse
    /// flag is fixed at false, so every branch takes its non-reversed value.
    /// </summary>
    int CompareOrder(WarshipData a, WarshipData b)
    {
        bool reverse = false;
        if (a.BasicData.TypeID != b.BasicData.TypeID)
        {
            // Each type is tested against a and then against b before moving to the next type, so
            // the earlier type in the list always wins. Example: a TankAnti and b TankHeavy pass
            // the four light-tank checks and return -1 at the TankAnti test, which puts a first.
            if (a.BasicData.TypeID == EWarshipSmallType.TankLight2)
                return reverse ? 1 : -1;
            if (b.BasicData.TypeID == EWarshipSmallType.TankLight2)
                return reverse ? -1 : 1;
            if (a.BasicData.TypeID == EWarshipSmallType.TankLight1)
                return reverse ? 1 : -1;
            if (b.BasicData.TypeID == EWarshipSmallType.TankLight1)
                return reverse ? -1 : 1;
            if (a.BasicData.TypeID == EWarshipSmallType.TankAnti)
                return reverse ? 1 : -1;
            if (b.BasicData.TypeID == EWarshipSmallType.TankAnti)
                return reverse ? -1 : 1;
            if (a.BasicData.TypeID == EWarshipSmallType.TankMiddle)
                return reverse ? 1 : -1;
            if (b.BasicData.TypeID == EWarshipSmallType.TankMiddle)
                return reverse ? -1 : 1;
            if (a.BasicData.TypeID == EWarshipSmallType.TankHeavy)
                return reverse ? 1 : -1;
            if (b.BasicData.TypeID == EWarshipSmallType.TankHeavy)
                return reverse ? -1 : 1;
            if (a.BasicData.TypeID == EWarshipSmallType.SelfPropelledGun)
                return reverse ? 1 : -1;
            if (b.BasicData.TypeID == EWarshipSmallType.SelfPropelledGun)
                return reverse ? -1 : 1;
            if (a.BasicData.TypeID == EWarshipSmallType.SelfPropelledRocketLauncher)
                return reverse ? 1 : -1;
            if (b.BasicData.TypeID == EWarshipSmallType.SelfPropelledRocketLauncher)
                return reverse ? -1 : 1;

            // Reached only when the types differ and neither type is in the list above.
            return reverse ? 1 : -1;
        }
        else if (a.BasicData.TypeID == b.BasicData.TypeID)
        {
            int diff = 0;
            if (a.BasicData.WarshipLevel != b.BasicData.WarshipLevel)
            {
                // Example: levels 5 and 3 give diff 2, and -2 is returned, so the level 5 ship
                // sorts ahead.
                diff = a.BasicData.WarshipLevel - b.BasicData.WarshipLevel;

                return reverse ? diff : -diff;
            }
            else if (a.BasicData.WarshipLevel == b.BasicData.WarshipLevel)
            {
                diff = a.BasicData.RarityLevel - b.BasicData.RarityLevel;
                if (a.BasicData.RarityLevel == b.BasicData.RarityLevel)
                {
                    // Last tie-break on WarShipID, larger id first, so two distinct ships never
                    // compare as equal.
                    diff = a.WarShipID - b.WarShipID;
                    return reverse ? diff : -diff;
                }
                return reverse ? diff : -diff;
            }
            return reverse ? 1 : -1;
        }

        return reverse ? 1 : -1;
    }

    /// <summary>
    /// Copies the ships out, sorts them, then re-inserts them into the cleared map in sorted order.
    /// Each entry is re-keyed by its WarShipID.
    /// </summary>
    private void OrderWarshipDatas()
    {
        foreach (var item in HoldWarshipDataList)
        {
            shipCompTmpList.Add(item.Value);
        }
        // The method group resolves to the WarshipData overload of CompareOrder, because the list
        // holds WarshipData.
        shipCompTmpList.Sort(CompareOrder);
        HoldWarshipDataList.Clear();
        for (int i = 0; i < shipCompTmpList.Count; i++)
        {
            HoldWarshipDataList.Add(shipCompTmpList[i].WarShipID, shipCompTmpList[i]);
        }
        shipCompTmpList.Clear();
    }
 
    public Dictionary<int, WarshipData> GetWarshipDataList()
    {
        return HoldWarshipDataList;
    }

    /// <summary>
    /// Clears the whole ship map.
    /// </summary>
    public void ClearWarshipDatas()
    {
        foreach (var warship in HoldWarshipDataList.Values)
        {
            // 这里将武将之前携带的战船信息清除，如果这里不清楚，可能会导致战船中loadman与general id错位
            if (warship.WarshipGeneralID != -1)
            {
                var general = GetGeneralData(warship.WarshipGeneralID);
                if (general != null)
                {
                    general.HoldWarshipID = -1;
                    general.HoldWarshipLogicID = -1;
                }
            }
        }

        HoldWarshipDataList.Clear();
    }

    /// <summary>
    /// Dictionary.Add throws if warshipID is already present; use UpdateWarshipData to replace a
    /// ship. The crew link is synced before the re-sort. The re-sort re-keys the entry by
    /// WarShipID, so a warshipID that differs from the ship's own id does not survive.
    /// </summary>
    public void AddWarshipData(int warshipID, WarshipData warshipData)
    {
        HoldWarshipDataList.Add(warshipID, warshipData);

        SyncGeneralHoldShipId(warshipData);

        OrderWarshipDatas();
    }

    /// <summary>
    /// Does nothing when the id is unknown; otherwise it goes through the object overload so the
    /// crew link is released too.
    /// </summary>
    public void RemoveWarshipData(int warshipId)
    {
        WarshipData ship = null;
        if(HoldWarshipDataList.TryGetValue(warshipId, out ship))
        {
            RemoveWarshipData(ship);
        }
    }

    /// <summary>
    /// Removes by the ship's own WarShipID, then resets both held ids on the general that crewed
    /// it. A ship whose WarshipGeneralID is -1 has no general to reset.
    /// </summary>
    public void RemoveWarshipData(WarshipData warshipData)
    {
        HoldWarshipDataList.Remove(warshipData.WarShipID);
        if (warshipData.WarshipGeneralID != -1)
        {
            var general = GetGeneralData(warshipData.WarshipGeneralID);
            if (general != null)
            {
                general.HoldWarshipID = -1;
                general.HoldWarshipLogicID = -1;
            }
        }
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public WarshipData GetWarshipData(int warshipID)
    {
        WarshipData data = null;

        HoldWarshipDataList.TryGetValue(warshipID, out data);

        return data;
    }

    /// <summary>
    /// Inserts or replaces by WarShipID. A null argument is logged and ignored.
    /// </summary>
    public void UpdateWarshipData(WarshipData warshipData)
    {
        if (warshipData == null)
        {
            Debug.Log("[PlayerData]: the input WarshipData is null, please check...");
            return;
        }

        // The indexer is used instead of Add so that an existing entry is replaced rather than
        // causing an exception.
        HoldWarshipDataList[warshipData.WarShipID] = warshipData;

        // 更新武将的战船 ID
        SyncGeneralHoldShipId(warshipData);
        // The re-sort comes after the sync, so the crew link is updated even though the map is
        // rebuilt afterwards.
        OrderWarshipDatas();
    }

    /// <summary>
    /// 同步武将的战船ID
    /// </summary>
    /// <param name="warshipData"></param>
    private void SyncGeneralHoldShipId(WarshipData warshipData)
    {
        // 这里需要将武将之前携带的战船ID清除
        foreach (var item in HoldGeneralDataList)
        {
            // Order matters here: the old bindings are cleared first so that no two generals point
            // at the same ship. Example: ship 7 moves from general 3 to general 5. General 3 still
            // holds 7 and is reset to -1 in this loop, then the block below binds general 5 to
            // ship 7 and the ship's LogicID.
            if (item.Value.HoldWarshipID == warshipData.WarShipID)
            {
                item.Value.HoldWarshipID = -1;
                item.Value.HoldWarshipLogicID = -1;
            }
        }

        // A ship with WarshipGeneralID -1 ends up crewed by nobody after the loop above.
        if (warshipData.WarshipGeneralID != -1)
        {
            var general = GetGeneralData(warshipData.WarshipGeneralID);
            if (general != null)
            {
                general.HoldWarshipID = warshipData.WarShipID;
                // HoldWarshipLogicID records the ship's LogicID, while HoldWarshipID records its
                // instance id.
                general.HoldWarshipLogicID = warshipData.BasicData.LogicID;
            }
        }
    }

    /// <summary>
    /// A null slot is logged and ignored, and an unknown ship id is skipped silently. The equipment
    /// merge itself is left to WarshipData.UpdateWarshipEquipList.
    /// </summary>
    public void UpdateWarshipDataEquip(int warshipID, ItemSlotData slotData)
    {
        if (slotData == null)
        {
            Debug.Log("[PlayerData]: the input ItemSlotData is null, please check...");
            return;
        }
        WarshipData warshipData = GetWarshipData(warshipID);
        if (warshipData != null)
        {
            warshipData.UpdateWarshipEquipList(slotData);
        }

    }

    /// <summary>
    /// Sets the ship's Life to the given value outright, with no clamping. Nothing happens when the
    /// id is unknown.
    /// </summary>
    public void UpdateWarshipDataLife(int warshipID, int life)
    {
        WarshipData warshipData = GetWarshipData(warshipID);
        if (warshipData != null)
        {
            warshipData.PropertyData.Life = life;
        }
    }

    /// <summary>
    /// 清除驰援进来的战船
    /// </summary>
    public void RemoveReinforcementData()
    {
        // Keys are gathered first and removed in a second pass, because removing from a Dictionary
        // while enumerating it throws InvalidOperationException.
        List<int> removeKeys = new List<int>();
        foreach (WarshipData data in HoldWarshipDataList.Values)
        {
            // Ships flagged IsNpc are the ones dropped. Any generals that point at them keep their
            // HoldWarshipID.
            if (data.BasicData.IsNpc == true)
            {
                removeKeys.Add(data.WarShipID);
            }
        }

        for (int i = 0; i < removeKeys.Count; ++i)
        {
            HoldWarshipDataList.Remove(removeKeys[i]);
        }
    }

    /// <summary>
    /// Sort order for generals. An admiral comes first. Other generals are ranked by profession in
    /// the order surface ship, submarine, carrier. Within one profession, higher QualityStar comes
    /// first, then higher GeneralID. As in the ship comparer, reverse is always false.
    /// </summary>
    int CompareOrder(GeneralData a, GeneralData b)
    {
        bool reverse = false;
        // 旗舰
        if (a.BasicData.IsAdmiral)
        {
            // a is checked before b, so when both are admirals a is placed first.
            return reverse ? 1 : -1;
        }
        if (b.BasicData.IsAdmiral)
        {
            return reverse ? -1 : 1;
        }

        if (a.BasicData.Profession != b.BasicData.Profession)
        {
            if (a.BasicData.Profession == EGeneralProfession.SURFACE_SHIP_GENERAL)
                return reverse ? 1 : -1;
            if (b.BasicData.Profession == EGeneralProfession.SURFACE_SHIP_GENERAL)
                return reverse ? -1 : 1;

            if (a.BasicData.Profession == EGeneralProfession.SUBMARINE_GENERAL)
                return reverse ? 1 : -1;
            if (b.BasicData.Profession == EGeneralProfession.SUBMARINE_GENERAL)
                return reverse ? -1 : 1;

            if (a.BasicData.Profession == EGeneralProfession.CARRIER_GENERAL)
                return reverse ? 1 : -1;
            if (b.BasicData.Profession == EGeneralProfession.CARRIER_GENERAL)
                return reverse ? -1 : 1;
        }
        else if (a.BasicData.Profession == b.BasicData.Profession)
        {
            // Example: QualityStar 4 against 2 gives diff 2, and -2 is returned, so the four-star
            // general sorts ahead.
            int diff = a.BasicData.QualityStar - b.BasicData.QualityStar;
            if (a.BasicData.QualityStar == b.BasicData.QualityStar)
            {
                diff = a.GeneralID - b.GeneralID;
                return reverse ? diff : -diff;
            }

            return reverse ? diff : -diff;
        }

        // Reached when the professions differ but neither is one of the three listed, and the
        // result puts a first.
        return reverse ? 1 : -1;
    }

    /// <summary>
    /// Totals the items with the given logic id carried by generals and by ships. Each flag can
    /// exclude one side; with both false the result is 0. The _loadList argument is passed
    /// unchanged to every per-object count.
    /// </summary>
    public int GetItemNumById(int _logicID, List<ItemSlotData> _loadList = null, bool includeGeneralInfo = true, bool includeWarshipInfo = true)
    {
        int count = 0;

        if (includeGeneralInfo)
        {
            foreach (var item in HoldGeneralDataList.Values)
            {
                count += item.GetItemNumByLogicID(_logicID, _loadList);
            }
        }

        if (includeWarshipInfo)
        {
            foreach (var warshipItem in HoldWarshipDataList.Values)
            {
                count += warshipItem.GetItemNumByLogicID(_logicID, _loadList);
            }
        }

        return count;
    }

    /// <summary>
    /// Scratch buffer reused by OrderGeneralDatas, emptied at the end of each call.
    /// </summary>
    List<GeneralData> glCompTmpList = new List<GeneralData>();

    /// <summary>
    /// Same rebuild as OrderWarshipDatas, with entries re-keyed by GeneralID and sorted with the
    /// GeneralData comparer.
    /// </summary>
    private void OrderGeneralDatas()
    {
        foreach (var item in HoldGeneralDataList)
        {
            glCompTmpList.Add(item.Value);
        }
        glCompTmpList.Sort(CompareOrder);
        HoldGeneralDataList.Clear();
        for (int i = 0; i < glCompTmpList.Count; i++)
        {
            HoldGeneralDataList.Add(glCompTmpList[i].GeneralID, glCompTmpList[i]);
        }
        glCompTmpList.Clear();
    }

    /// <summary>
    /// Unlike ClearWarshipDatas, this clears the map without touching any ship's WarshipGeneralID.
    /// </summary>
    public void ClearGeneralDatas()
    {
        HoldGeneralDataList.Clear();
    }

    public Dictionary<int, GeneralData> GetGeneralDataList()
    {
        return HoldGeneralDataList;
    }

    /// <summary>
    /// Throws if generalID is already present, because it uses Dictionary.Add.
    /// </summary>
    public void AddGeneralData(int generalID, GeneralData data)
    {
        HoldGeneralDataList.Add(generalID, data);
        OrderGeneralDatas();
    }

    /// <summary>
    /// Removing an id that is absent is a no-op. The order of the remaining generals is not
    /// rebuilt.
    /// </summary>
    public void RemoveGeneralData(int generalID)
    {
        HoldGeneralDataList.Remove(generalID);
    }

    public GeneralData GetGeneralData(int generalID)
    {
        GeneralData data = null;
        HoldGeneralDataList.TryGetValue(generalID, out data);

        return data;
    }
	
    /// <summary>
    /// Linear scan that returns the first general, in the current sorted order, whose LogicID
    /// matches, or null.
    /// </summary>
    public GeneralData GetGeneralDataByLogicId(int logicId)
    {
        GeneralData data = null;
        foreach (int key in HoldGeneralDataList.Keys)
        {
            if (HoldGeneralDataList[key].BasicData.LogicID == logicId)
            {
                data = HoldGeneralDataList[key];
                break;
            }
        }

        return data;
    }

    /// <summary>
    /// Inserts or replaces by GeneralID and re-sorts. It then informs the global MTeachManager
    /// through NewUpdateGeneralEvent.
    /// </summary>
    public void UpdateGeneralData(GeneralData data)
    {
        HoldGeneralDataList[data.GeneralID] = data;
        OrderGeneralDatas();
        Singleton<Globals>.Instance.MTeachManager.NewUpdateGeneralEvent();
    }

    /// <summary>
    /// Adds exp to CurrentExp of a known general. Unknown ids are ignored. Level and NextLevelExp
    /// are left unchanged.
    /// </summary>
    public void UpdateGeneralExp(int generalID, int exp)
    {
        GeneralData generalData = GetGeneralData(generalID);
        if (generalData == null)
        {
            return;
        }

        generalData.BasicData.CurrentExp += exp;
    }

    /// <summary>
    /// 单个新增和更新
    /// </summary>
    /// <param name="singleFormation"></param>
    public void UpdateFormationData(sg.Role_Formation singleFormation)
    {
        // Adds or updates one formation keyed by its type id. The slot map is rebuilt from the
        // message, so slots missing from it are dropped. FillDataFromConfig runs only after every
        // field is written.
        if (singleFormation == null)
            return;

        if (MHoldFormationDataList.ContainsKey(singleFormation.formationTypeId))
        {
            FormationData tempformationdata = MHoldFormationDataList[singleFormation.formationTypeId];
            tempformationdata.formationTpyeID = singleFormation.formationTypeId;
            tempformationdata.currFormationDegree = singleFormation.formationDegree;
            tempformationdata.aiTacticsId = singleFormation.aiTacticsId;
            tempformationdata.roleFormationId = singleFormation.roleFormationId;
            tempformationdata.isUsed = singleFormation.roleUsedFormaition;
            // A formation flagged as used becomes the current selection. A false flag leaves
            // currSelectFormationID alone, so another formation's earlier selection stays in
            // place.
            if (tempformationdata.isUsed)
            {
                currSelectFormationID = tempformationdata.formationTpyeID;
            }
            // Clearing first means a slot absent from this message does not keep its old ship id.
            tempformationdata._dictFormationLocationShip.Clear();
            foreach (sg.Role_Formation_Location item in singleFormation.formationLocationList)
            {
                tempformationdata._dictFormationLocationShip[item.roleFormationLocationId] = item.roleWarShipId;
            }

            tempformationdata.FillDataFromConfig();
        }
        else
        {
            FormationData tempformationdata = new FormationData();
            tempformationdata.formationTpyeID = singleFormation.formationTypeId;
            tempformationdata.currFormationDegree = singleFormation.formationDegree;
            tempformationdata.aiTacticsId = singleFormation.aiTacticsId;
            tempformationdata.roleFormationId = singleFormation.roleFormationId;
            tempformationdata.isUsed = singleFormation.roleUsedFormaition;
            if (tempformationdata.isUsed)
            {
                currSelectFormationID = tempformationdata.formationTpyeID;
            }
            tempformationdata._dictFormationLocationShip.Clear();
            foreach (sg.Role_Formation_Location item in singleFormation.formationLocationList)
            {
                tempformationdata._dictFormationLocationShip[item.roleFormationLocationId] = item.roleWarShipId;
            }
            tempformationdata.FillDataFromConfig();
            // Stored only after FillDataFromConfig has run, so the map never holds a half-filled
            // new formation.
            MHoldFormationDataList[tempformationdata.formationTpyeID] = tempformationdata;
        }
    }
	
	#region Event
	
    /// <summary>
    /// Each PlayerData has its own publisher. Each Notify method below forwards this object through
    /// it under one of the event names defined in PlayerDataPublisher.
    /// </summary>
    PlayerDataPublisher _mPublisher = new PlayerDataPublisher();
	
    public void NotifyInfoUpdate()
    {
        _mPublisher.NotifyInfoUpdate(this);
    }

    public void NotifyLevelUpdate()
    {
        _mPublisher.NotifyLevelUpdate(this);
    }

    public void NotifyWorthUpdate()
    {
		_mPublisher.NotifyWorthUpdate(this);
    }

    public void NotifyPropertyUpdate()
    {
		_mPublisher.NotifyPropertyUpdate(this);
    }

    public void NotifyVipUpdate()
    {
		_mPublisher.NotifyVipUpdate(this);
    }

    public void NotifyGeneralUpdate()
    {
		_mPublisher.NotifyGeneralUpdate(this);
    }

    public void NotifyFormationUpdate()
    {
		_mPublisher.NotifyFormationUpdate(this);
    }

    public void NotifyWarshipUpdate()
    {
		_mPublisher.NotifyWarshipUpdate(this);
    }

    /// <summary>
    /// Returns an empty string until a wealth section has created WealthData. After that the Money
    /// value is formatted by HelpUtil.
    /// </summary>
    public string GetMoneyFormattedText()
    {
        if (WealthData == null)
        {
            return string.Empty;
        }
        return HelpUtil.GetMoneyFormattedText(WealthData.Money);
    }

    #endregion
	
}

/// <summary>
/// Event source registered under the name "PlayerData". Each Notify method sends the PlayerData
/// under one event-name constant, so subscribers must match these strings exactly.
/// </summary>
public class PlayerDataPublisher : EventManager.Publisher
{
	/// <summary>
	/// The name comes from the static NAME field, so reassigning that field changes what this
	/// publisher reports.
	/// </summary>
	public override string Name
	{
		get { return NAME; }
	}
	public static string NAME = "PlayerData"; 
	public static string EVENT_INFO_UPDATE = "InfoUpdate";
	public static string EVENT_LEVEL_UPDATE = "LevelUpdate";
	public static string EVENT_WORTH_UPDATE = "WorthUpdate";
	public static string EVENT_PROPERTY_UPDATE = "PropertyUpdate";
	public static string EVENT_VIP_UPDATE = "VipUpdate";
	public static string EVENT_GENERAL_UPDATE = "GeneralUpdate";
	public static string EVENT_FORMATION_UPDATE = "FormationUpdate";
	public static string EVENT_WARSHIP_UPDATE = "WarshipUpdate";
	public void NotifyInfoUpdate(PlayerData data)
	{
		this.Notify(EVENT_INFO_UPDATE, data);
	}
	
	public void NotifyLevelUpdate(PlayerData data)
	{
		this.Notify(EVENT_LEVEL_UPDATE, data);
	}
	
	public void NotifyWorthUpdate(PlayerData data)
	{
		this.Notify(EVENT_WORTH_UPDATE, data);
	}
	
	public void NotifyPropertyUpdate(PlayerData data)
	{
		this.Notify(EVENT_PROPERTY_UPDATE, data);
	}
	
	public void NotifyVipUpdate(PlayerData data)
	{
		this.Notify(EVENT_VIP_UPDATE, data);
	}
	
	public void NotifyGeneralUpdate(PlayerData data)
	{
		this.Notify(EVENT_GENERAL_UPDATE, data);
	}
	
	public void NotifyFormationUpdate(PlayerData data)
	{
		this.Notify(EVENT_FORMATION_UPDATE, data);
	}
	
	public void NotifyWarshipUpdate(PlayerData data)
	{
		this.Notify(EVENT_WARSHIP_UPDATE, data);
	}
}

/// <summary>
/// 进入据点首先获取的数据
/// </summary>
public class PortBasicData
{
    public bool isElitPort = false;   //是否是精英据点
    public int LogicID = 1600000001;   //据点编号
    public int PortNameID;             //据点名称ID
    public string PortName;            //据点名称
    public string SceneName;           //据点所在场景，用于点击切换据点
    public int CountryID;              //国籍ID
    public string CountryName;         //国籍名称
    public string CountryFlagIcon;     //国旗图标
    public int CampID;                 //阵营ID
    public string CampName;            //阵营名称
    public bool IsCanContest;          //是否能进入争夺
    public int Reputation_Rate;        //3港7城概率
    public bool IsCanEnter;            //能否进入
    public int AlliesReputation;       //协约国声望
    public int AxisReputation;         //同盟国声望
    public int NeutralReputation;      //中立声望
    public int CapturePlayerID;        //占领玩家ID
    public long CaptureTime;           //占领时间
    public int LevelRequire;           //等级要求
    public int FeatRequire;            //功勋要求
    public int TaskRequire;            //任务要求
    public int CampRequire;    //阵营要求
    public string HighestInvestorName; //建造投资最大玩家名
    public string OccupierName;        //占领者
    /// <summary>
    /// Looks up the sea area entry for LogicID and copies its names, scene, country, flag and
    /// requirements. When there is no entry the method returns early and leaves every field as it
    /// was.
    /// </summary>
    public void FillDataFromConfig()
    {
        SeaAreaConfig tmpData = Singleton<Globals>.Instance.MDataTableManager.GetConfig<SeaAreaConfig>();
        SeaAreaConfig.SeaAreaObject data = null;
        bool re = tmpData.GetSeaAreaElement(LogicID, out data);
        if (!re)
        {
            return;
        }
        PortNameID = data.PortNameID;
        PortName = Singleton<Globals>.Instance.MDataTableManager.GetWordText(PortNameID);
        // CampName is resolved from the CampID already on this object, which this method does not
        // set, so CampID must be filled before the call.
        CampName = Singleton<Globals>.Instance.MDataTableManager.GetWordText(CampID);
        SceneName = data.SceneName;
        // CountryID is overwritten from the table first, so the CountryName lookup on the next
        // line uses the table's country.
        CountryID = data.CountryID;
        CountryName = Singleton<Globals>.Instance.MDataTableManager.GetWordText(CountryID);
        CountryFlagIcon = data.CountryFlagIcon;
        LevelRequire = data.LevelRequire;
        FeatRequire = data.FeatRequire;
        TaskRequire = data.TaskRequire;
        CampRequire = data.CampRequire;
    }
}

/// <summary>
/// 繁荣度
/// </summary>
public class PortFlourishData
{
    public int FlourishLevel;       //繁荣度等级
    public long FlourishValue;    //繁荣度值
    public long FlourishValueNext; //下一级所需繁荣度值
    public long DefenseValue;      //防御度值
    public int DefenseLevel;        //防御度等级
    public long NeutralReputation;   //中立声望
    public long AlliesReputation;    //协约国声望
    public long AxisReputation;    //同盟国声望
    public long InvestCount;       //投资次数
}

/// <summary>
/// 据点建筑物状态变化数据
/// </summary>
public class PortBuildingChangeData
{
    public bool IsBuildingChange = false;
    /// <summary>
    /// DestroyBuildingLogicID starts at the same -1 marker as CreateBuildingLogicID.
    /// </summary>
    public int  CreateBuildingLogicID = -1;         //设置一个初始值以防建筑变回0级时误创建LogicID为0的建筑
    public int DestroyBuildingLogicID = -1;
	//! 建造或毁坏的服务器时间
    public long BuildingChangeTime = -1;
}
/// <summary>
/// 投资面板数据
/// </summary>
public class PortInvestArrayData
{
    public int PortCampID;
    public long AllianceReputation;
    public long AxisReputation;
    public long AllRolePortMoney;
    public RolePortInvest rolePortInvest;

    /// <summary>
    /// Both lists start empty instead of null, so callers can enumerate them before any data
    /// arrives.
    /// </summary>
    public List<AllPortInvest> listAllPortInvest = new List<AllPortInvest>();
    public List<PortInfoInvest> listPortInfoInvest = new List<PortInfoInvest>();

    // 个人数据
    public class RolePortInvest
    {
        public long RoleInvest;
        public int RoleInfluence;
        public int RoleMostMoney;

        public long RoleReputation;
    }

    // 最大投资数据
    public class AllPortInvest
    {
        public int CampID;

        public string RoleName;
        public int money;
        public int Flourish;
        public int Influence;
    }

    /// <summary>
    ///  个人投资数据
    /// </summary>
    public class PortInfoInvest
    {
        public int roleID;
        public string roleName;
        public long moneyInvest;
        public long influence;
    }
}


/// <summary>
/// 出征士兵数据
/// </summary>
public class PortFightArrayData
{
    public List<PortInfoFight> listPortInfoFight = new List<PortInfoFight>();
    /// <summary>
    /// 出征个人数据
    /// </summary>
    public class PortInfoFight
    {
        public string roleName;
        public float portFightOut;//出征士兵数
        public long portFightTime;//出征时间
    }


}

public class PortUserInvestData
{
    /// <summary>
    /// All four totals start at -1 instead of 0, so a value the server has not yet supplied can be
    /// told apart from a real zero.
    /// </summary>
    public long Influence = -1;//总影响力
    public long Contribution = -1;//总贡献值
    public long InvestMoney = -1;//总投资金额
    public int OilOutput = -1;//石油产量
}
