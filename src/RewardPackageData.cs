
/// <summary>
/// Models claimable reward packages. The abstract base keeps a name, a description and receive
/// flags, and each subclass overrides OnReceiveReward to send its own request through NetSender.
/// Each subclass constructor overwrites the passed name with text looked up in the data table by a
/// fixed word ID, so the iName argument is not kept.
/// </summary>
public abstract class RewardPackageData
{
    public bool isReceive;
    public string name;
    public string descript;

    /// <summary>
    /// Starts true, while isReceive starts false.
    /// </summary>
    public bool isCanReceive = true;

    public RewardPackageData(string iName, string iDesc)
    {
        name = iName;
        descript = iDesc;
    }

    public abstract void OnReceiveReward();
}

public class DailyOilReward : RewardPackageData
{
    /// <summary>
    /// The name lookup runs during construction, so Globals.Instance and its data table must
    /// already be set up.
    /// </summary>
    public DailyOilReward(string iName = "", string iDesc = "")
        : base(iName, iDesc)
    {
        name = Globals.Instance.MDataTableManager.GetWordText(22200019);
    }

    public override void OnReceiveReward()
    {
        NetSender.Instance.RequestReceiveOil();
    }
}

public class DailyMoneyReward : RewardPackageData
{
    public DailyMoneyReward( string iName = "", string iDesc ="")
        : base(iName, iDesc)
    {
        name = Globals.Instance.MDataTableManager.GetWordText(22200018);
    }

    public override void OnReceiveReward()
    {
        NetSender.Instance.RequestReceiveMoney();
    }
}

public class RankReward : RewardPackageData
{
    public RankReward(string iName = "", string iDesc = "")
        : base(iName, iDesc)
    {
        name = Globals.Instance.MDataTableManager.GetWordText(30000009);
    }

    public override void OnReceiveReward()
    {
        NetSender.Instance.RequestReceiveRankPackage();
    }
}

public class ArenaReward : RewardPackageData
{
    public ArenaReward(string iName = "", string iDesc = "")
        : base(iName, iDesc)
    {
        name = Globals.Instance.MDataTableManager.GetWordText(30000010);
    }

    public override void OnReceiveReward()
    {
        NetSender.Instance.RequestRankingReward();
    }
}
