/// <summary>
/// Rarity of an item, lowest first. The item's rarity is a number from the item table that the
/// code both compares with these levels and with plain numbers, so they are int constants.
/// </summary>
public static class ItemRarityLevel
{
	public const int WHITE = 0;
	public const int GREEN = 1;
	public const int BLUE = 2;
	public const int PURPLE = 3;
	public const int ORANGE = 4;
	public const int RED = 5;
}
