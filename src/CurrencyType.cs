/// <summary>
/// The unit a recharge price is given in.
/// </summary>
public enum CurrencyType
{
	RmbYuan,
	RmbJiao,
	RmbFen,
}
