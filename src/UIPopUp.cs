/*
 * Runs the scene's one pop-up window through static methods that use the instance set in Awake.
 * ShowPopUp shows text with two labelled buttons and stores the actions those buttons run.
 * ShowText shows the text with both buttons hidden, and its timed form hides the window after the
 * delay and reopens a named panel. The button objects call OnClickFirst and OnClickSecond, which
 * run the stored actions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPopUp : MonoBehaviour
{
	public GameObject window;
	public UILabel label;
	public GameObject firstButton;
	public GameObject secondButton;
	public UILabel firstLabel;
	public UILabel secondLabel;
	public List<GameObject> panels = new List<GameObject>();

	private Action firstAction;
	private Action secondAction;
	private static UIPopUp instance;

	void Awake()
	{
		instance = this;
	}

	public static void ShowPopUp(string text, string firstText, Action first, string secondText, Action second)
	{
		instance.Show(text, true);
		instance.firstLabel.text = firstText;
		instance.secondLabel.text = secondText;
		instance.firstAction = first;
		instance.secondAction = second;
	}

	public static void ShowText(string text)
	{
		instance.Show(text, false);
	}

	public static void ShowText(string text, float duration, string panel)
	{
		ShowText(text);

		// The hide runs after the duration even if another pop-up has opened in the meantime.
		vp_Timer.In(duration, delegate()
		{
			HidePopUp(panel);
		});
	}

	public static void HidePopUp()
	{
		instance.window.SetActive(false);
	}

	public static void HidePopUp(string panel)
	{
		HidePopUp();

		// A panel name not in the list only hides the window.
		GameObject target = instance.panels.Find(p => p.name == panel);

		if (target != null)
		{
			target.SetActive(true);
		}
	}

	public void OnClickFirst()
	{
		// The actions stay as the last ShowPopUp set them; ShowText does not clear them but hides
		// the buttons.
		firstAction();
	}

	public void OnClickSecond()
	{
		secondAction();
	}

	private void Show(string text, bool buttons)
	{
		label.text = text;
		firstButton.SetActive(buttons);
		secondButton.SetActive(buttons);
		window.SetActive(true);
	}
}
