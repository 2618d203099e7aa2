/// <summary>
/// Actions passed to the 360 SDK's DoOnClick.
/// </summary>
public enum DoActionID
{
	INIT,
	LOGOUT,
	SHOWMENU,
}
