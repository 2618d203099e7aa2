/// <summary>
/// Warship class, derived from the small type.
/// </summary>
public enum EWarshipBigType
{
	UNKNOWN,
	Tank,
	RocketLauncher,
	AntiTank,
}
