/// <summary>
/// Device the player plays on.
/// </summary>
public enum UserDeviceMode
{
	Android,
}
