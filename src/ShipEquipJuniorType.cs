/// <summary>
/// Junior type of a ship equipment item.
/// </summary>
public enum ShipEquipJuniorType
{
	WEAPON_CANNON,
	WEAPON_AIRPLANE,
	WEAPON_FISH,
	BIG_WEAPON_CANNON,
	HULL,
	THICK_HULL,
	SHIP_BOARD,
	THICK_SHIP_BOARD,
	ASSISTANT,
}
