/// <summary>
/// Which warships a general may command.
/// </summary>
public enum EGeneralProfession
{
	ALL_ADAPTED,
	SURFACE_SHIP_GENERAL,
	SUBMARINE_GENERAL,
	CARRIER_GENERAL,
}
