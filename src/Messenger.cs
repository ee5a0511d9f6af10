using System;
using System.Collections.Generic;

/// <summary>
/// Named messages between objects that don't hold each other: listeners are added and removed
/// under a message name, and a broadcast calls each listener of that name. A broadcast that no one
/// listens to does nothing.
/// </summary>
public static class Messenger
{
	public static void AddListener (string eventType, Action handler)
	{
		MessengerTable<Action>.AddListener (eventType, handler);
	}

	public static void RemoveListener (string eventType, Action handler)
	{
		MessengerTable<Action>.RemoveListener (eventType, handler);
	}

	public static void Broadcast (string eventType)
	{
		MessengerTable<Action>.Listeners (eventType)?.Invoke ();
	}
}

public static class Messenger<T>
{
	public static void AddListener (string eventType, Action<T> handler)
	{
		MessengerTable<Action<T>>.AddListener (eventType, handler);
	}

	public static void RemoveListener (string eventType, Action<T> handler)
	{
		MessengerTable<Action<T>>.RemoveListener (eventType, handler);
	}

	public static void Broadcast (string eventType, T arg1)
	{
		MessengerTable<Action<T>>.Listeners (eventType)?.Invoke (arg1);
	}
}

public static class Messenger<T, U>
{
	public static void AddListener (string eventType, Action<T, U> handler)
	{
		MessengerTable<Action<T, U>>.AddListener (eventType, handler);
	}

	public static void RemoveListener (string eventType, Action<T, U> handler)
	{
		MessengerTable<Action<T, U>>.RemoveListener (eventType, handler);
	}

	public static void Broadcast (string eventType, T arg1, U arg2)
	{
		MessengerTable<Action<T, U>>.Listeners (eventType)?.Invoke (arg1, arg2);
	}
}

/// <summary>
/// The listeners of one handler type by message name. A broadcast calls those listening when it
/// starts, so a listener may add or remove others meanwhile.
/// </summary>
static class MessengerTable<D> where D : Delegate
{
	static readonly Dictionary<string, D> eventTable = new Dictionary<string, D> ();

	public static void AddListener (string eventType, D handler)
	{
		eventTable.TryGetValue (eventType, out D listeners);
		eventTable [eventType] = (D)Delegate.Combine (listeners, handler);
	}

	public static void RemoveListener (string eventType, D handler)
	{
		if (eventTable.TryGetValue (eventType, out D listeners)) {
			eventTable [eventType] = (D)Delegate.Remove (listeners, handler);
		}
	}

	public static D Listeners (string eventType)
	{
		eventTable.TryGetValue (eventType, out D listeners);
		return listeners;
	}
}
