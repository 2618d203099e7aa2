/// <summary>
/// Application events of the player (focus regained or lost). MONO_FOCUS carries a bool (has
/// focus) and a long: the milliseconds the game spent without focus.
/// </summary>
public class MonoEventPublisher : EventManager.Publisher
{
	public static string NAME = "MonoEvent";
	public static string MONO_FOCUS = "Focus";

	public override string Name
	{
		get { return NAME; }
	}

	public void NotifyFocus(bool focus, long offlineMilliseconds)
	{
		Notify(MONO_FOCUS, focus, offlineMilliseconds);
	}
}
