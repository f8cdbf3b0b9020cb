// Stand-in for NGUI: widgets and labels, the input field, UICamera's selection, colour tweens and localisation.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
	public bool supportEncoding;
	public int fontSize = 20;

	/// <summary>
	/// Height here is the font size times the line count, e.g. 20 × 3 lines = 60; in NGUI, height
	/// is the widget's own pixel height.
	/// </summary>
	public int height { get { return fontSize * text.Split('\n').Length; } }
}

public class UIInput : MonoBehaviour
{
	public string value = "";
	public UnityEvent onSubmit = new UnityEvent();

	public bool isSelected
	{
		get { return UICamera.selectedObject == gameObject; }
		set { UICamera.selectedObject = value ? gameObject : isSelected ? null : UICamera.selectedObject; }
	}
}

public class UICamera : MonoBehaviour
{
	public static GameObject selectedObject;

	public static bool inputHasFocus { get { return selectedObject != null && selectedObject.GetComponent<UIInput>() != null; } }
}

public static class NGUIText
{
	public static string StripSymbols(string text)
	{
		return Regex.Replace(text, @"\[(?:[0-9a-fA-F]{6}(?:[0-9a-fA-F]{2})?|-|/?(?:b|i|u|s|c|sub|sup|url)|url=[^\]]*)\]", "");
	}
}

public class TweenColor : MonoBehaviour
{
	Color from, to;
	float duration, elapsed;

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = go.GetComponent<TweenColor>() ?? go.AddComponent<TweenColor>();
		tween.from = go.GetComponent<UIWidget>().color;
		tween.to = color;
		tween.duration = duration;
		tween.elapsed = 0;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		GetComponent<UIWidget>().color = Color.Lerp(from, to, duration > 0 ? elapsed / duration : 1);
		enabled = elapsed < duration;
	}
}

public static class Localization
{
	/// <summary>No text is loaded here and the keys are English, so a key is its own text.</summary>
	public static string Get(string key)
	{
		return key;
	}
}
