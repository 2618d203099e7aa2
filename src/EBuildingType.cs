/// <summary>
/// Kind of a port building (building table).
/// </summary>
public enum EBuildingType
{
	PLAYER_PORT,
	DIRECTORATE,
	SHIPYARD,
	TECHNOLOGY,
	MARINE_BOARD,
	MATERIALS_CENTRE,
	OIL_REFINERY,
	DEFENCE_FACILITY,
	STATUE,
	TTRN,
}
