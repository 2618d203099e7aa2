/// <summary>
/// The store's goods lists.
/// </summary>
public enum CommodityType
{
	GameInner,		// 游戏内道具
	GameVipInner,	// VIP道具
	Recharge,		// 充值
}
