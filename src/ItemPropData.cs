/// <summary>
/// A dropped prop (item) by logic ID and count; Property is its row of the item table.
/// </summary>
public class ItemPropData
{
	private int _id;
	private ItemConfig.ItemElement _property;

	public int MNum;

	/// <summary>
	/// Setting the logic ID looks its row up in ItemConfig (null when the table lacks it).
	/// </summary>
	public int ID
	{
		get { return _id; }
		set
		{
			_id = value;
			ItemConfig config = Singleton<Globals>.Instance.MDataTableManager.GetConfig<ItemConfig>();
			_property = null != config ? config.GetItemElementById(value) : null;
		}
	}

	public ItemConfig.ItemElement Property
	{
		get { return _property; }
	}
}
