using sg;

public class PlayerVipData
{
	/// <summary>
	/// All values are plain counters from the server and start at zero.
	/// </summary>
	public int Level = 0; // 当前VIP等级
	public int RechargeVal = 0; // 当前充值值
	public int NextLevelRechargeVal = 0; // 下一级充值值
}
