/// <summary>
/// The bag grid's layout and the price of opening bag slots.
/// </summary>
public class BagDefines
{
	/// <summary>
	/// Grids in one row of a bag page.
	/// </summary>
	public const int COLUME_COUNT_PER_PAGE = 5;

	/// <summary>
	/// Grids on one bag page.
	/// </summary>
	public const int MAX_GRID_COUNT_PER_PAGE = 20;

	/// <summary>
	/// Ingots for each further slot: slot n costs n times this.
	/// </summary>
	public const int UNLOCK_INGOT_STEP = 1;

	/// <summary>
	/// Ingots that opening every slot up to and including locationID costs in total; the price of
	/// opening slots a+1..b is CalculateUnLockIngot(b) - CalculateUnLockIngot(a).
	/// </summary>
	public static int CalculateUnLockIngot(int locationID)
	{
		if (locationID <= 0)
		{
			return 0;
		}
		return UNLOCK_INGOT_STEP * locationID * (locationID + 1) / 2;
	}
}
