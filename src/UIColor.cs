/*
 * Wraps player names in NGUI colour tags, blue for runners, red for killers and yellow for every
 * other team. The string overload strips encoding symbols from the nick first; the PhotonPlayer
 * overload uses the name as it is.
 */
using UnityEngine;

public static class UIColor
{
	public enum tColor
	{
		Red,
		Blue,
		Yellow
	}

	public static string TeamColor(PhotonPlayer player)
	{
		string text = player.name;

		if (PhotonCustomValue.GetTeam(player) == RoundSystem.Team.Runner)
		{
			// "[-]" closes the colour, so text after the name keeps its own colour.
			text = "[3399FF]" + text + "[-]";
		}
		else if (PhotonCustomValue.GetTeam(player) == RoundSystem.Team.Killer)
		{
			text = "[FF3300]" + text + "[-]";
		}
		else
		{
			text = "[FFCC00]" + text + "[-]";
		}

		return text;
	}

	public static string TeamColor(string nick, UIColor.tColor col)
	{
		nick = NGUIText.StripSymbols(nick);

		switch (col)
		{
		case UIColor.tColor.Blue:
			nick = "[3399FF]" + nick + "[-]";
			break;
		case UIColor.tColor.Red:
			nick = "[FF3300]" + nick + "[-]";
			break;
		case UIColor.tColor.Yellow:
			nick = "[FFCC00]" + nick + "[-]";
			break;
		}

		return nick;
	}
}
