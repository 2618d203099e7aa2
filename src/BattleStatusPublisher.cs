/// <summary>
/// Battle state events. EVENT_LEAVE_BATTLE carries the battle's result
/// (GameData.BattleGameData.BattleResult, null when there is none).
/// </summary>
public class BattleStatusPublisher : EventManager.Publisher
{
	public static string NAME = "BattleStatus";
	public static string EVENT_LEAVE_BATTLE = "LeaveBattle";

	public override string Name
	{
		get { return NAME; }
	}

	public void NotifyLeaveBattle(GameData.BattleGameData.BattleResult result)
	{
		Notify(EVENT_LEAVE_BATTLE, new object[] { result });
	}
}
