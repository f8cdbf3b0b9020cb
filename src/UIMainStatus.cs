/*
 * Shows one text line in a shared label and hides it after a delay, 5 s unless given. Every call
 * goes through the static instance set in Start and the single hideTimer handle.
 */
using UnityEngine;

public class UIMainStatus : MonoBehaviour
{
	public UILabel label;
	private static UIMainStatus instance;
	private static vp_Timer.Handle hideTimer = new vp_Timer.Handle();

	void Start()
	{
		instance = this;
	}

	public static void ShowText(string text)
	{
		ShowText(text, 5);
	}

	public static void ShowText(string text, float duration)
	{
		instance.label.text = text;
		instance.label.gameObject.SetActive(true);
		// Every call passes the same handle, so all hides are scheduled through one timer handle.
		vp_Timer.In(duration, HideText, hideTimer);
	}

	private static void HideText()
	{
		instance.label.gameObject.SetActive(false);
	}
}
