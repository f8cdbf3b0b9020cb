// Stand-in for UFPS: vp_Timer (callbacks on the frame they fall due; a handle's new callback cancels its last) and vp_FPController.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class vp_Timer
{
	static readonly List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();

	static vp_Timer()
	{
		Engine.Frame += Tick;
		Engine.Loaded += timers.Clear;
	}

	public class Handle
	{
		internal KeyValuePair<float, Action> timer;
	}

	public static void In(float delay, Action callback, Handle timerHandle = null)
	{
		var timer = new KeyValuePair<float, Action>(Time.time + delay, callback);
		if (timerHandle != null)
		{
			timers.Remove(timerHandle.timer);
			timerHandle.timer = timer;
		}
		timers.Add(timer);
	}

	static void Tick()
	{
		foreach (var timer in timers.Where(t => t.Key <= Time.time).OrderBy(t => t.Key).ToList())
			if (timers.Remove(timer))
				Engine.Run(timer.Value.Target, timer.Value.Method, null);
	}
}

public class vp_FPController : MonoBehaviour
{
	public float MotorAcceleration, MotorJumpForce, PhysicsGravityModifier;

	public void SetPosition(Vector3 position)
	{
		transform.position = position;
	}
}
