/*
 * Forwards NGUI's OnClick message to the click UnityEvent set in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class UIClickEvent : MonoBehaviour
{
	public UnityEvent click;

	void OnClick()
	{
		click.Invoke();
	}
}
