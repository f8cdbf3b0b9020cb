/*
 * Saves the text under the PlayerPrefs key "MessageGame", overwriting any earlier value.
 */
using UnityEngine;
using UnityEngine.Analytics;
using DG.Tweening;

public class MessageGameSystem : MonoBehaviour 
{  
	public static void OnSendMessage (string text)
	{
		 PlayerPrefs.SetString("MessageGame", text);
	}
}
