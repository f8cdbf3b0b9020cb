/*
 * Tweens a button object's colour to enterColor or exitColor over duration. The static methods,
 * and OnDisable too, act on whichever instance ran Start last.
 */
using UnityEngine;

public class UIButtonFireColor : MonoBehaviour
{
	public Color enterColor = Color.red;
	public Color exitColor = Color.white;
	public float duration = 0.2f;

	private GameObject mGameObject;
	/// <summary>
	/// Shared by the static methods; each Start overwrites it, so it points at the last started
	/// instance.
	/// </summary>
	private static UIButtonFireColor instance;

	void Start()
	{
		instance = this;
		mGameObject = gameObject;
	}

	void OnDisable()
	{
		// Works through the shared instance, not this object.
		TweenColor.Begin(instance.mGameObject, instance.duration, instance.exitColor);
	}

	public static void OnButtonEnter()
	{
		TweenColor.Begin(instance.mGameObject, instance.duration, instance.enterColor);
	}

	public static void OnButtonExit()
	{
		TweenColor.Begin(instance.mGameObject, instance.duration, instance.exitColor);
	}
}
