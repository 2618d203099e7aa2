/// <summary>
/// An arena news line: an admiral who took the top place, climbed the ranking or won in a row.
/// </summary>
public class ArenaPushData
{
	public int roleId;
	public string admiralName;
	public bool rankingTop;
	public int rankingChange;
	public int winningStreakNum;
	public int deviceModel;
}
