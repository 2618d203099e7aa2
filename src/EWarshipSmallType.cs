/// <summary>
/// Warship small type, as the server sends it; the numbers match the trait IDs of WarshipData.GetTraitIDByType (130190N000).
/// </summary>
public enum EWarshipSmallType
{
	TankHeavy = 1,
	SelfPropelledRocketLauncher = 2,
	TankMiddle = 3,
	TankAnti = 4,
	SelfPropelledGun = 5,
	TankLight1 = 6,
	TankLight2 = 7,
	TankUnused1 = 8,
	TankUnused2 = 9,
}
