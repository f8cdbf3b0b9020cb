/*
 * Two static lists of names: AddIgnorePlayer adds a name only if it is absent, and
 * DeleteWaitAnswerPlayer removes the first match, doing nothing when there is none.
 */
using System.Collections.Generic;

public static class UIPlayers
{
	public static List<string> ignorePlayers = new List<string>();
	public static List<string> waitAnswerPlayers = new List<string>();

	public static void AddIgnorePlayer(string name)
	{
		if (!ignorePlayers.Contains(name))
		{
			ignorePlayers.Add(name);
		}
	}

	public static void DeleteWaitAnswerPlayer(string name)
	{
		waitAnswerPlayers.Remove(name);
	}
}
