/*
 * Matches a fixed list of swear words as whole words, in any letter case; Replace masks each match
 * with as many asterisks as it has characters.
 */
using System.Text.RegularExpressions;

public static class BadWordSystem
{
	private static string[] words = { "fuck", "shit", "bitch", "bastard", "asshole", "dick" };
	private static Regex regex = new Regex(@"\b(" + string.Join("|", words) + @")\b", RegexOptions.IgnoreCase);

	public static bool Contains(string text)
	{
		return regex.IsMatch(text);
	}

	public static string Replace(string text)
	{
		return regex.Replace(text, m => new string('*', m.Length));
	}
}
