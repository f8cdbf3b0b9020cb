/*
 * Keeps callbacks by event name in a static table, which the Awake of any EventSystem clears
 * completely; Dispatch runs a name's callbacks in the order they were added, working over a copy,
 * so callbacks added during a dispatch wait for the next one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventSystem : MonoBehaviour
{
	private static Dictionary<string, List<Action>> listeners = new Dictionary<string, List<Action>>();

	void Awake()
	{
		listeners.Clear();
	}

	public static void AddEventListener(string name, Action callback)
	{
		if (!listeners.ContainsKey(name))
		{
			listeners[name] = new List<Action>();
		}

		listeners[name].Add(callback);
	}

	public static void Dispatch(string name)
	{
		if (listeners.ContainsKey(name))
		{
			foreach (Action callback in listeners[name].ToArray())
			{
				callback();
			}
		}
	}

	public static void Dispatch(string name, string obj)
	{
		// The string is dropped, and listeners are called without it.
		Dispatch(name);
	}
}
