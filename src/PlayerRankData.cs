/*
 * Holds a player's rank level, feat totals, growth bonuses and skill IDs. LoadRankData fills the
 * icons and display name from the rank config for the current RankLevel.
 */
using System.Collections.Generic;
using sg;

/// <summary>
/// 玩家军衔信息
/// </summary>
public class PlayerRankData
{
	public int RankLevel = 0; // 当前军衔level
	public string RankName; // 当前军衔名称
	public int CurrentRankFeat = 0; // 当前军衔战功
	public int MaxRankFeat = 0; // 最大军衔战功
	public int itemID = 0;//军衔的道具ID
	public int RankSkillLogicID = 0; // 军衔技能ID
	public string RankIcon1;
	public string RankIcon2;
	public string RankIcon3;

	// 军衔成长属性（统率，智略，武勇，生命）
	public int commandUp = 0;
	public int chivalrousUp = 0;
	public int intelligenceUp = 0;
	public int maxLifeUp = 0;

	public int HoldRankSkill_bak_1st = -1;
	public int HoldRankSkill_bak_2nd = -1;

	public List<int> SkillIDs = new List<int> { }; // 即将战功满后变军衔时 持有技能ID

	public List<int> NextSkillIDs = new List<int> { }; // 军衔升级后持有技能ID

	/// <summary>
	/// RankLevel must be set before this is called. An unknown level leaves the icons and name
	/// unchanged, and no other field is touched here.
	/// </summary>
	public void LoadRankData()
	{
		RankConfig tRankConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<RankConfig>();

		RankConfig.RankElement tRankElement = tRankConfig.GetRankElement(this.RankLevel);

		if (null != tRankElement)
		{
			this.RankIcon1 = tRankElement.RankIcon1;
			this.RankIcon2 = tRankElement.RankIcon2;
			this.RankIcon3 = tRankElement.RankIcon3;
			this.RankName = Singleton<Globals>.Instance.MDataTableManager.GetWordText(tRankElement.RankNameID);
		}
	}
}
