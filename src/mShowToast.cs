/// <summary>
/// Passes a toast's text and duration on to UIMainStatus.ShowText.
/// </summary>
public static class mShowToast
{
	public static void ShowLabel(string text, float duration)
	{
		UIMainStatus.ShowText(text, duration);
	}
}
