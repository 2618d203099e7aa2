/// <summary>
/// Countdown events of the sweep timer. TIMER_TICK carries the seconds left (int), TIMER_START and
/// TIMER_END the timer's count (int), TIMER_REFRESH nothing.
/// </summary>
public class TimerTickPublisher : EventManager.Publisher
{
	public static string NAME = "TimerTick";
	public static string TIMER_START = "TimerStart";
	public static string TIMER_TICK = "TimerTick";
	public static string TIMER_END = "TimerEnd";
	public static string TIMER_REFRESH = "TimerRefresh";

	public override string Name
	{
		get { return NAME; }
	}

	public void NotifyTimerStart(int timeCount)
	{
		Notify(TIMER_START, timeCount);
	}

	public void NotifyTimerTick(int timeLeft)
	{
		Notify(TIMER_TICK, timeLeft);
	}

	public void NotifyTimerEnd(int timeCount)
	{
		Notify(TIMER_END, timeCount);
	}

	public void NotifyTimerRefresh()
	{
		Notify(TIMER_REFRESH);
	}
}
