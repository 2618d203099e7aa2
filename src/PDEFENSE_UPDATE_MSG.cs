/// <summary>
/// Kind of a port defense team update.
/// </summary>
public enum PDEFENSE_UPDATE_MSG
{
	PDEFENSE_MEMBER_ADD_TEAM,
	PDEFENSE_MEMBER_MAKE_LEADER,
	PDEFENSE_MEMBER_LEAVE_TEAM,
}
