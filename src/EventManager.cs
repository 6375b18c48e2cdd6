using System;
using System.Collections.Generic;

/// <summary>
/// Dispatches named events to registered listeners, synchronously and in registration order.
/// </summary>
public class EventManager : Singleton<EventManager>
{
	/// <summary>
	/// One multicast delegate per event name. Registering the same handler twice makes it run twice;
	/// each UnRegister removes one registration.
	/// </summary>
	Dictionary<string, Action<object, Event>> listenerDic = new Dictionary<string, Action<object, Event>>();

	public void Register(string eventName, Action<object, Event> handler)
	{
		Action<object, Event> listeners;
		listenerDic.TryGetValue(eventName, out listeners);
		listenerDic[eventName] = listeners + handler;
	}

	/// <summary>
	/// Removing a handler that was never registered does nothing.
	/// </summary>
	public void UnRegister(string eventName, Action<object, Event> handler)
	{
		Action<object, Event> listeners;
		if (!listenerDic.TryGetValue(eventName, out listeners))
		{
			return;
		}
		listeners -= handler;
		if (listeners == null)
		{
			listenerDic.Remove(eventName);
		}
		else
		{
			listenerDic[eventName] = listeners;
		}
	}

	/// <summary>
	/// Listeners added or removed by a running handler take effect from the next push.
	/// </summary>
	public void PushEvent(string eventName, object sender, params object[] args)
	{
		Action<object, Event> listeners;
		if (!listenerDic.TryGetValue(eventName, out listeners))
		{
			return;
		}
		listeners(sender, new Event(args));
	}

	/// <summary>
	/// Same as the string form, under the member's name.
	/// </summary>
	public void PushEvent(GameEvent_Type eventType, object sender = null, params object[] args)
	{
		PushEvent(eventType.ToString(), sender, args);
	}
}
