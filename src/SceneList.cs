/*
 * Gives the name of the loaded scene from Application.loadedLevelName.
 */
using UnityEngine;

public static class SceneList
{
	public static string GetSceneName()
	{
		return Application.loadedLevelName;
	}
}
