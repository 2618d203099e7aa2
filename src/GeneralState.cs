/// <summary>
/// Recruit state of a general in the headquarters, as the server sends it (status).
/// </summary>
public enum GeneralState
{
	NOT_RECRUIT,
	CANNOT_RECRUIT,
	RECRUITED,
	DISMISSED,
}
