// Stand-in for the messenger (an event hub by event name) whose delegates (Delegate.cs: Callback,
// Callback<T>, Callback<T, U>) and MessengerMode the game holds: AddListener/RemoveListener by
// event name, Broadcast calls every listener of the name. With REQUIRE_LISTENER (the default) a
// broadcast nobody listens to is logged as an error.
using System;
using System.Collections.Generic;

static internal class MessengerTable
{
	internal static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	internal static void Add(string eventType, Delegate listener)
	{
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		if (d != null && d.GetType() != listener.GetType())
			throw new ArgumentException(string.Format("Messenger: listener of type {0} added to event {1}, whose listeners are of type {2}", listener.GetType().Name, eventType, d.GetType().Name));
		eventTable[eventType] = Delegate.Combine(d, listener);
	}

	internal static void Remove(string eventType, Delegate listener)
	{
		Delegate d;
		if (!eventTable.TryGetValue(eventType, out d)) return;
		d = Delegate.Remove(d, listener);
		if (d == null) eventTable.Remove(eventType);
		else eventTable[eventType] = d;
	}

	internal static T Get<T>(string eventType, MessengerMode mode) where T : class
	{
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		if (d == null)
		{
			if (mode == MessengerMode.REQUIRE_LISTENER)
				UnityEngine.Debug.LogError("Messenger: no listener for event " + eventType);
			return null;
		}
		T callback = d as T;
		if (callback == null)
			throw new InvalidOperationException(string.Format("Messenger: event {0} has listeners of type {1}, not {2}", eventType, d.GetType().Name, typeof(T).Name));
		return callback;
	}
}

static public class Messenger
{
	static public void AddListener(string eventType, Callback handler) { MessengerTable.Add(eventType, handler); }

	static public void RemoveListener(string eventType, Callback handler) { MessengerTable.Remove(eventType, handler); }

	static public void Broadcast(string eventType) { Broadcast(eventType, MessengerMode.REQUIRE_LISTENER); }

	static public void Broadcast(string eventType, MessengerMode mode)
	{
		Callback callback = MessengerTable.Get<Callback>(eventType, mode);
		if (callback != null) callback();
	}
}

static public class Messenger<T>
{
	static public void AddListener(string eventType, Callback<T> handler) { MessengerTable.Add(eventType, handler); }

	static public void RemoveListener(string eventType, Callback<T> handler) { MessengerTable.Remove(eventType, handler); }

	static public void Broadcast(string eventType, T arg1) { Broadcast(eventType, arg1, MessengerMode.REQUIRE_LISTENER); }

	static public void Broadcast(string eventType, T arg1, MessengerMode mode)
	{
		Callback<T> callback = MessengerTable.Get<Callback<T>>(eventType, mode);
		if (callback != null) callback(arg1);
	}
}

static public class Messenger<T, U>
{
	static public void AddListener(string eventType, Callback<T, U> handler) { MessengerTable.Add(eventType, handler); }

	static public void RemoveListener(string eventType, Callback<T, U> handler) { MessengerTable.Remove(eventType, handler); }

	static public void Broadcast(string eventType, T arg1, U arg2) { Broadcast(eventType, arg1, arg2, MessengerMode.REQUIRE_LISTENER); }

	static public void Broadcast(string eventType, T arg1, U arg2, MessengerMode mode)
	{
		Callback<T, U> callback = MessengerTable.Get<Callback<T, U>>(eventType, mode);
		if (callback != null) callback(arg1, arg2);
	}
}
