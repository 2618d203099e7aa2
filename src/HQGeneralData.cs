/// <summary>
/// A general offered in the headquarters (harbour): the general, whether it is recruited, and
/// what recruiting it costs (money, gold ingots) and needs (rank).
/// </summary>
public class HQGeneralData
{
	public GeneralData GeneralData = new GeneralData();
	public GeneralState State = GeneralState.NOT_RECRUIT;
	public int RecuitMoney = 0;
	public int RecuitGoldIngot = 0;
	public int RecuitRankRequire = 0;
}
