using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A subscription to one event key ("PublisherName:EventName"). The handler receives the arguments
/// the publisher passed with the event.
/// </summary>
public interface ISubscriber
{
	Action<object[]> Handler { get; set; }

	void Unsubscribe();
}

/// <summary>
/// Named events between the game's parts. Publishers notify "Name:Event" keys; every live
/// subscriber of a key is called at once, in the order it subscribed.
/// </summary>
public class EventManager
{
	private static Dictionary<string, List<Subscriber>> _mSubscribers = new Dictionary<string, List<Subscriber>>();

	/// <summary>
	/// Subscribes to an event key built as the publisher's name, a colon and the event name, for
	/// example "GUIWindow:Create". The handler is set on the returned subscriber.
	/// </summary>
	public static ISubscriber Subscribe(string name)
	{
		Subscriber sub = new Subscriber(name);
		List<Subscriber> list;
		if (!_mSubscribers.TryGetValue(name, out list))
		{
			list = new List<Subscriber>();
			_mSubscribers.Add(name, list);
		}
		list.Add(sub);
		return sub;
	}

	private static void Remove(Subscriber sub)
	{
		List<Subscriber> list;
		if (_mSubscribers.TryGetValue(sub.Name, out list))
		{
			list.Remove(sub);
			if (list.Count == 0)
			{
				_mSubscribers.Remove(sub.Name);
			}
		}
	}

	private static void Dispatch(string name, object[] args)
	{
		List<Subscriber> list;
		if (!_mSubscribers.TryGetValue(name, out list))
		{
			return;
		}

		// A handler may subscribe or unsubscribe while the event is delivered, so a copy is walked.
		foreach (Subscriber sub in list.ToArray())
		{
			if (!sub.IsAlive || sub.Handler == null)
			{
				continue;
			}

			try
			{
				sub.Handler(args);
			}
			catch (Exception e)
			{
				Debug.LogError("[EventManager] " + name + ": " + e);
			}
		}
	}

	private class Subscriber : ISubscriber
	{
		private string _mName;
		private bool _mIsAlive = true;

		public Subscriber(string name)
		{
			_mName = name;
		}

		public string Name
		{
			get { return _mName; }
		}

		public bool IsAlive
		{
			get { return _mIsAlive; }
		}

		public Action<object[]> Handler { get; set; }

		public void Unsubscribe()
		{
			if (!_mIsAlive)
			{
				return;
			}
			_mIsAlive = false;
			Handler = null;
			EventManager.Remove(this);
		}
	}

	/// <summary>
	/// Base of every publisher: Name is the first part of the event keys it notifies.
	/// </summary>
	public abstract class Publisher
	{
		public abstract string Name { get; }

		/// <summary>
		/// Sends the event "Name:eventName" with the arguments, in order; with none, handlers get an
		/// empty array.
		/// </summary>
		public void Notify(string eventName, params object[] args)
		{
			EventManager.Dispatch(Name + ":" + eventName, args ?? new object[] { });
		}
	}
}
