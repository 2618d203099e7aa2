using System.Collections.Generic;

/// <summary>
/// 重复事件管理: the repeatable events the windows register while they are open, each named by its
/// module (the window) and its event (the control); a window drops all of its own when it goes.
/// </summary>
public class RepeateEventManager
{
	public class EventArgs
	{
		public string ModuleName;
		public string EventName;

		public EventArgs(string moduleName, string eventName)
		{
			ModuleName = moduleName;
			EventName = eventName;
		}
	}

	private List<EventArgs> _mEventArgsList = new List<EventArgs>();

	/// <summary>
	/// Registers an event; the same module and event are kept once.
	/// </summary>
	public void AddEventArgs(EventArgs args)
	{
		foreach (EventArgs current in _mEventArgsList)
		{
			if (current.ModuleName == args.ModuleName && current.EventName == args.EventName)
			{
				return;
			}
		}
		_mEventArgsList.Add(args);
	}

	/// <summary>
	/// Drops every event registered under the module.
	/// </summary>
	public void ClearModule(string moduleName)
	{
		_mEventArgsList.RemoveAll(delegate(EventArgs args) { return args.ModuleName == moduleName; });
	}
}
