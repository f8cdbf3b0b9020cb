/*
 * Forwards to Input: axes to GetAxis and key-down checks to GetButtonDown, so the names given are
 * button names.
 */
using UnityEngine;

public static class qInput
{
	public static float GetAxis(string name)
	{
		return Input.GetAxis(name);
	}

	public static bool GetKeyDown(string name)
	{
		return Input.GetButtonDown(name);
	}
}
