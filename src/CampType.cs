/// <summary>
/// Player camp.
/// </summary>
public enum CampType
{
	NEUTRAL,
	ALLIED_POWERS,
	AXIS_POWSERS,
	CAMP_RANDOM,
	CAMP_ONE,
}
