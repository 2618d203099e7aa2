/// <summary>
/// Kind of a dropped thing.
/// </summary>
public enum ItemType
{
	ITEM_PROP,
}
