using System.Collections.Generic;

/// <summary>
/// The new player's gift packages as the login package check reports them: the diamond
/// package, the rank packages that can be received and the daily login package.
/// </summary>
public class NewPalyerPakeageData
{
	public DiamonReward diamonReward;
	public List<RewardPackageData> canReceiveRewardPackages = new List<RewardPackageData>();
	public List<LoginDayData> loginDayList = new List<LoginDayData>();
	public bool loginPackageIsReceive;
	public int loginPackageReceiveDay;
	public bool rankPackageCanReceive;
	public bool rankPackageIsReceive;
}
