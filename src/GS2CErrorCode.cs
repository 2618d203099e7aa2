/// <summary>
/// Game server answer codes of the item handlers; OK is 10000 like sg.ErrorCode.
/// </summary>
public enum GS2CErrorCode
{
	OK = 10000,
	Invalid_Item,
}
