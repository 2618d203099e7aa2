/// <summary>
/// Junior type of a general equipment item; the numbers are the slot order.
/// </summary>
public enum GLEquipJuniorType
{
	WEAPON = 1,
	SWORD = 2,
	CAP = 3,
	UNIFORM = 4,
	MEDAL = 5,
	BOOK = 6,
}
