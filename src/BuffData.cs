/// <summary>
/// A buff by ID; FillDataFromConfig looks up its row of the buff table (Property, null when the
/// table lacks it).
/// </summary>
public class BuffData
{
	public int ID;

	private BuffConfig.BuffObject _property;

	public BuffConfig.BuffObject Property
	{
		get { return _property; }
	}

	public void FillDataFromConfig()
	{
		BuffConfig config = Singleton<Globals>.Instance.MDataTableManager.GetConfig<BuffConfig>();
		_property = null != config ? config.GetBuffObject(ID) : null;
	}
}
