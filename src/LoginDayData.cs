/// <summary>
/// The login package of one day: the kind of thing given (10 gold, 13 and 16 as DengLuManager
/// names them) and how much.
/// </summary>
public class LoginDayData
{
	public int itemTypeId = 0;
	public int itemCount = 0;
}
