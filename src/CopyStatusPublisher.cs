/// <summary>
/// Copy (instance) state events. EVENT_NPC_FLEET_COUNT carries the number of enemy fleets left
/// (int).
/// </summary>
public class CopyStatusPublisher : EventManager.Publisher
{
	public static string NAME = "CopyStatus";
	public static string EVENT_NPC_FLEET_COUNT = "NpcFleetCount";

	public override string Name
	{
		get { return NAME; }
	}

	public void NotifyNpcFleetCount(int count)
	{
		Notify(EVENT_NPC_FLEET_COUNT, count);
	}
}
