using System.Collections.Generic;
using System.Text;

/// <summary>
/// The game's usage statistics: custom events and window opens/hides/destroys are counted in
/// memory (and written to the log); nothing is sent anywhere.
/// </summary>
public class Statistics
{
	public enum CustomEventType
	{
		AddShipBlood,
		ArenaCleanup,
		ArenaIncreaseTime,
		BlueprintCompose,
		BlueprintGain,
		BuyJunHunGrub,
		BuyOil,
		BuyTreasureMap,
		ChangeFleetName,
		EliteCopy,
		EquReinforce,
		FirstEnter,
		GUIButtonEvent,
		GeneralTrain,
		IngotExchange,
		InterruptCopy,
		MakeItem,
		NewbieLogin,
		NewbieTeachScene,
		PKCleanup,
		PackageGrid,
		PortDefend,
		PortInvest,
		PortVieCommand,
		PortVieInspire,
		ShangChengItem,
		SweepSpeedUp,
		TaskAccept,
		TaskComplete,
		TaskDaily,
		TechSpeedUp,
		UpdateLevel,
	}

	public static readonly Statistics INSTANCE = new Statistics();

	private readonly Dictionary<CustomEventType, int> _mEventCounts = new Dictionary<CustomEventType, int>();
	private readonly Dictionary<string, int> _mWndShowCounts = new Dictionary<string, int>();
	private readonly Dictionary<string, int> _mWndHideCounts = new Dictionary<string, int>();
	private readonly Dictionary<string, int> _mWndDestroyCounts = new Dictionary<string, int>();

	private Statistics()
	{
	}

	/// <summary>
	/// Counts one event; the arguments are its name/value pairs, written to the log.
	/// </summary>
	public void CustomEventCall(CustomEventType type, params object[] args)
	{
		Add(_mEventCounts, type);

		StringBuilder builder = new StringBuilder("[Statistics] " + type);
		if (args != null)
		{
			for (int i = 0; i < args.Length; i++)
			{
				builder.Append(i % 2 == 0 ? " " : "=");
				builder.Append(args[i]);
			}
		}
		Debug.Log(builder.ToString());
	}

	public void GUIWndOpenShow(string wndName)
	{
		Add(_mWndShowCounts, wndName);
	}

	public void GUIWndHide(string wndName)
	{
		Add(_mWndHideCounts, wndName);
	}

	public void GUIWndDestory(string wndName)
	{
		Add(_mWndDestroyCounts, wndName);
	}

	private static void Add<T>(Dictionary<T, int> counts, T key)
	{
		int count;
		counts.TryGetValue(key, out count);
		counts[key] = count + 1;
	}
}
