/*
 * Keeps the window list in step with the window events. Creation adds a window once and re-sorts,
 * level and visibility changes re-sort, and destruction only removes. Awake makes the
 * subscriptions and OnDestroy drops them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the created windows in stacking order (GUIWindow.CompareTo: the top window first, then by
/// ascending GUILevel), following the window events.
/// </summary>
public class GUILayoutManager : MonoBehaviour
{
	private List<GUIWindow> _mWindows = new List<GUIWindow>();
	private List<ISubscriber> _mSubscribers = new List<ISubscriber>();

	void Awake()
	{
		_mSubscribers.Add(Listen(GUIWindowPublisher.EVENT_CREATE, (GUIWindow wnd) =>
		{
			// A repeated create event for the same window still re-sorts, but does not list the
			// window twice.
			if (!_mWindows.Contains(wnd))
			{
				_mWindows.Add(wnd);
			}
			Arrange();
		}));
		_mSubscribers.Add(Listen(GUIWindowPublisher.EVENT_CHANGE_LEVEL, (GUIWindow wnd) => Arrange()));
		_mSubscribers.Add(Listen(GUIWindowPublisher.EVENT_CHANGE_VISIBLE, (GUIWindow wnd) => Arrange()));
		// Removing a window does not disturb the order of the others, so no re-sort is needed.
		_mSubscribers.Add(Listen(GUIWindowPublisher.EVENT_DESTROY, (GUIWindow wnd) => _mWindows.Remove(wnd)));
	}

	void OnDestroy()
	{
		foreach (ISubscriber sub in _mSubscribers)
		{
			sub.Unsubscribe();
		}
		_mSubscribers.Clear();
	}

	private static ISubscriber Listen(string eventName, System.Action<GUIWindow> action)
	{
		// The handler expects the window as the event's first argument.
		ISubscriber sub = EventManager.Subscribe(GUIWindowPublisher.NAME + ":" + eventName);
		sub.Handler = (args) =>
		{
			action((GUIWindow)args[0]);
		};
		return sub;
	}

	private void Arrange()
	{
		// Destroyed windows compare equal to null in Unity, so they are dropped before sorting.
		_mWindows.RemoveAll(w => w == null);
		if (null != Singleton<Globals>.Instance.MGUIManager)
		{
			_mWindows.Sort();
		}
	}
}
