// Stand-in for the Android native plug-in's EventDispatcher (the plug-in isn't available here):
// named events sent to the listeners added for that name, with or without data.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDispatcher : MonoBehaviour
{
	private Dictionary<string, List<Action<object>>> listeners = new Dictionary<string, List<Action<object>>>();

	public void addEventListener(string eventName, Action handler)
	{
		addEventListener(eventName, data => handler());
	}

	public void addEventListener(string eventName, Action<object> handler)
	{
		if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<Action<object>>();
		listeners[eventName].Add(handler);
	}

	public void dispatch(string eventName)
	{
		dispatch(eventName, null);
	}

	public void dispatch(string eventName, object data)
	{
		if (!listeners.ContainsKey(eventName)) return;
		foreach (Action<object> handler in listeners[eventName].ToArray()) handler(data);
	}
}
