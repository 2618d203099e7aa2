/// <summary>
/// One arena battle of the player's log: the opponent, who attacked (attackerRoleId 0 when the
/// player did), the result and how the player's ranking changed.
/// </summary>
public class ArenaBattleLogData
{
	public string admiralName;
	public int attackerRoleId;
	public int attackedRoleId;
	public bool isSelfWinner;
	/// <summary>
	/// Seconds since the battle.
	/// </summary>
	public int battleTime;
	public int rankChange;
	public string battleFile;
	public int selfLastRanking;
	public int selfNowRanking;
	public int attackerDeviceMode;
}
