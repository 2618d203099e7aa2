/// <summary>
/// Container a slot belongs to; the server's pack types are the numbered ones (12-18); NUM
/// stands for none.
/// </summary>
public enum ItemSlotType
{
	TEMP_BAG,
	SHIP_EQUIPMENT,
	GENERAL_EQUIPMENT,
	JUNHUN_EQUIPMENT,
	JUNHUN_TREASURE_MAP,
	SHOP,
	BLACK_MARKET,
	GENERAL_BAG = 12,
	SHIP_BAG = 13,
	OTHER_BAG = 14,
	SHIP_CARD_BAG = 15,
	EQU_CARD_BAG = 16,
	PILL_CARD_BAG = 17,
	JUNHUN_BAG = 18,
	NUM,
}
