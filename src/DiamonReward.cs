/// <summary>
/// 钻石礼包: the online diamond (ingot) package. The login package check and the claim reply say
/// whether it can be received, how many times, and in how many seconds the next one is ready.
/// </summary>
public class DiamonReward : RewardPackageData
{
	public int canReceiveCount = 0;
	/// <summary>
	/// Seconds until the package can be received.
	/// </summary>
	public long canReceiveRemainTime = 0L;

	public DiamonReward(string iName = "", string iDesc = "")
		: base(iName, iDesc)
	{
	}

	public override void OnReceiveReward()
	{
		NetSender.Instance.RequestIngotPackage(Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID);
	}
}
