/// <summary>
/// Log entry used by the network layer; it goes through the game's Debug log.
/// </summary>
public static class MWDebug
{
	public static void LogError(object message)
	{
		Debug.LogError(message);
	}
}
