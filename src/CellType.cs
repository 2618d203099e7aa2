/// <summary>
/// Kind of a ship equipment cell: weapon, armour (Ctzj/Xczj) and support (Fzbz).
/// </summary>
public enum CellType
{
	Weapon,
	Ctzj,
	Xczj,
	Fzbz,
}
