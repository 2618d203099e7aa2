/// <summary>
/// Major kind of an item (item table).
/// </summary>
public enum ItemMajorType
{
	SHIP_EQUIP,
	GENERAL_EQUIP,
	EXPENDABLE,
	MATERIAL,
	GIFT_PACKAGE,
	TREASURE_CHEST,
	SHIP_CARD,
	EQUIPMENT_CARD,
	FEMULAR_CARD,
	JUNHUN,
}
