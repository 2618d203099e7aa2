/// <summary>
/// Named GUILevel values for windows that change their stacking at run time.
/// </summary>
public class GUIPriority
{
	public static int Level09 = 9;
	public static int Level10 = 10;
	public static int Level24 = 24;
}

/// <summary>
/// Stacking levels by kind of window.
/// </summary>
public enum EGUILevel
{
	WINDOW,
}
