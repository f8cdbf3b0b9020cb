/*
 * Shows a status feed in one label: OnNewLine appends a line, drops the oldest past maxLines,
 * removes each line after lineTime seconds, and redraws the label as the lines joined by newlines.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIStatus : MonoBehaviour
{
	public UILabel label;
	public int maxLines = 5;
	public float lineTime = 5f;
	public static UIStatus instance;

	private List<string> lines = new List<string>();

	void Awake()
	{
		instance = this;
	}

	public void OnNewLine(string text)
	{
		lines.Add(text);

		if (lines.Count > maxLines)
		{
			lines.RemoveAt(0);
		}

		UpdateLabel();

		vp_Timer.In(lineTime, delegate()
		{
			// Removes the first equal text, so when lines repeat the oldest copy goes first.
			lines.Remove(text);
			UpdateLabel();
		});
	}

	private void UpdateLabel()
	{
		label.text = string.Join("\n", lines.ToArray());
	}
}
