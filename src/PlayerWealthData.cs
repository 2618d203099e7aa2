using sg;

/// <summary>
/// 玩家财富信息
/// </summary>
public class PlayerWealthData
{
	public int Money = 0; // 当前金钱
	/// <summary>
	/// Holds the value from just before the last upgrade.
	/// </summary>
	public int PreMoney = 0; // 当前金钱【升级前赋值】
	public int GoldIngot = 0; // 金锭
	public int Oil = 0; // 当前油
	public int PreOil = 0; // 当前油【升级前赋值】
	public int MaxOil = 0; // 石油上限

	public int AlterationValue = 0; // 改造点

	public int HonourValue = 0; // 荣辉值
	public int PreTechnologyValue = 0; // 当前科技点数【升级前一刻】
	public int TechnologyValue = 0; // 当前科技点数
	public int TechnologyLevel = 0; // 当前科技等级
	public int PlayerSteel = 0; // 战舰改造钢材
}
