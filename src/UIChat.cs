/*
 * Runs the chat input and a feed of stacked labels. OnSubmit filters the text, plays an animation
 * for "#anim_" commands 0 to 5 and sends anything else through RoundSystem. OnNewLine reuses
 * pooled labels, restacks them newest first and returns each to the pool after 8 s. The chat
 * setting, read on SaveSettings, can suppress all new lines.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIChat : MonoBehaviour
{
	public GameObject target;
	public Transform parent;
	public UIInput targetInput;
	/// <summary>
	/// Lines on screen, oldest first.
	/// </summary>
	public List<Transform> labels = new List<Transform>();
	/// <summary>
	/// Hidden labels kept for reuse, so new lines avoid instantiating while any are available.
	/// </summary>
	public List<Transform> pool = new List<Transform>();
	public static UIChat instance;
	private bool isChat = true;
	private int maxBan;

	void Start()
	{
		instance = this;
		EventSystem.AddEventListener("SaveSettings", OnSetSettings);
		OnSetSettings();
	}

	void Update()
	{
		if (qInput.GetKeyDown("Chat") && !UICamera.inputHasFocus)
		{
			UICamera.selectedObject = targetInput.gameObject;
		}
	}

	public void OnSubmit()
	{
		string text = targetInput.value;
		text = text.Replace("\n", string.Empty);

		// The bad word achievement unlocks once, as the flag stored in prefs stops later checks.
		if (!PlayerPrefsSystem.GetBool("GPGBadWord", false) && BadWordSystem.Contains(text))
		{
			CrossServiceSystem.OnUnlockAchievementsBadWord();
			PlayerPrefsSystem.SetBool("GPGBadWord", true);
		}

		text = BadWordSystem.Replace(text);

		if (!string.IsNullOrEmpty(text))
		{
			targetInput.value = string.Empty;
			targetInput.isSelected = false;

			if (text.Contains("#anim_0") || text.Contains("#anim_1") || text.Contains("#anim_2") || text.Contains("#anim_3") || text.Contains("#anim_4") || text.Contains("#anim_5"))
			{
				// Reads the single character after "#anim_". Example: "hi #anim_3" plays animation
				// 3.
				ControllerSystem.instance.playerController.PlayAnimation(int.Parse(text[text.IndexOf("#anim_") + 6].ToString()));
			}
			else
			{
				RoundSystem.instance.OnSendChat(text);
			}
		}
	}

	public void OnNewLine(string text)
	{
		if (isChat == false) return;

		Transform label = null;

		if (pool.Count == 0)
		{
			GameObject newLabel = (GameObject)Instantiate(target, Vector3.zero, Quaternion.identity);
			label = newLabel.transform;
			label.gameObject.SetActive(true);
			label.parent = parent;
			label.localScale = Vector3.one;
			label.localPosition = Vector3.left * 300;
		}
		else
		{
			label = pool[0];
			label.localPosition = Vector3.left * 300;
			pool.RemoveAt(0);
			label.gameObject.SetActive(true);
		}

		UILabel chatLabel = label.GetComponent<UILabel>();
		chatLabel.text = text;
		chatLabel.supportEncoding = true;
		label.name = "Chat_" + (int)Time.time;
		labels.Add(label);

		List<int> heights = new List<int>();

		// Heights are collected newest first.
		for (int i = 0; i < labels.Count; i++)
		{
			int chatHeight = labels[labels.Count - i - 1].GetComponent<UILabel>().height;
			heights.Add(chatHeight);
		}

		for (int i = 0; i < labels.Count; i++)
		{
			int position = 0;

			// Each label is moved down by the total height of every newer line. Example: heights A
			// 20, B 30 and newest C 40 put C at 0, B at 40 and A at 70 below.
			for (int j = 0; j < heights.Count - i - 1; j++)
			{
				position += heights[j];
			}

			Vector3 pos = Vector3.down * position;
			labels[i].localPosition = pos;
		}

		// After 8 s this label is hidden and pooled; the remaining lines are not moved until the
		// next OnNewLine.
		vp_Timer.In(8, delegate()
		{
			label.gameObject.SetActive(false);
			labels.Remove(label);
			pool.Add(label);
		});
	}

	private void OnSetSettings()
	{
		isChat = PlayerPrefsSystem.GetChat();
	}
}
