using sg;

/// <summary>
/// 商品: a good of the store, either an in-game item bought with ingots (GameInner /
/// GameVipInner) or a recharge paid through the platform (Recharge). BasicData is the item or
/// the recharge's ingot pack; currPrice is in the unit currency names; orderId is set when the
/// server has placed the payment order.
/// </summary>
public class CommodityData
{
	/// <summary>
	/// The good's ID on the server (the order's goodId; the item logic ID for an in-game item).
	/// </summary>
	public int ItemID = 0;
	/// <summary>
	/// Display position of a recharge good, from 1; 0 for in-game goods.
	/// </summary>
	public int listID = 0;
	public string orderId = string.Empty;
	public int currPrice = 0;
	public float originalPrice = 0.0f;
	public CurrencyType currency = CurrencyType.RmbYuan;
	/// <summary>
	/// Ingots the recharge gives.
	/// </summary>
	public int recvIgnotCnt = 0;
	public ItemBasicData BasicData = new ItemBasicData();

	/// <summary>
	/// Takes an in-game good of the item mall.
	/// </summary>
	public void UpdateFromServerData(GS2C_ItemMall_Get_Goods_Res.BuyGoodsInfo source)
	{
		if (null == source)
		{
			return;
		}
		ItemID = source.itemId;
		currPrice = source.price;
		originalPrice = source.originalPrice;
		BasicData.LogicID = ItemID;
		BasicData.FillDataFromConfig();
	}

	/// <summary>
	/// Takes a recharge good.
	/// </summary>
	public void UpdateFromServerData(GS2C_Pay_Get_Goods_Res.PayGoodInfo source)
	{
		if (null == source)
		{
			return;
		}
		ItemID = source.goodId;
		currPrice = source.price;
		originalPrice = source.originalPrice;
		recvIgnotCnt = source.ingot;
		BasicData.Name = recvIgnotCnt + Singleton<Globals>.Instance.MDataTableManager.GetWordText(21700016);
		BasicData.Count = 1;
	}
}
