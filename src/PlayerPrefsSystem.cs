/*
 * Typed getters and setters over PlayerPrefs for the player's name, statistics counters and
 * settings, each under its own fixed key. Unset ints read 0 and an unset name reads Player. Bools
 * are stored as 1 or 0 with a default for each setting. Friends is one |-joined string, and
 * SetFriendsAdd adds each name to it once.
 */
using UnityEngine;

public static class PlayerPrefsSystem
{
	public static string GetPlayerName()
	{
		return PlayerPrefs.GetString("PlayerName", "Player");
	}

	public static void SetPlayerName(string value)
	{
		PlayerPrefs.SetString("PlayerName", value);
	}

	public static int GetKills()
	{
		return PlayerPrefs.GetInt("Kills");
	}

	public static void SetKills(int value)
	{
		PlayerPrefs.SetInt("Kills", value);
	}

	public static int GetDeath()
	{
		return PlayerPrefs.GetInt("Death");
	}

	public static void SetDeath(int value)
	{
		PlayerPrefs.SetInt("Death", value);
	}

	public static int GetMoney()
	{
		return PlayerPrefs.GetInt("Money");
	}

	public static void SetMoney(int value)
	{
		PlayerPrefs.SetInt("Money", value);
	}

	public static int GetRounds()
	{
		return PlayerPrefs.GetInt("Rounds");
	}

	public static void SetRounds(int value)
	{
		PlayerPrefs.SetInt("Rounds", value);
	}

	public static int GetWinRounds()
	{
		return PlayerPrefs.GetInt("WinRounds");
	}

	public static void SetWinRounds(int value)
	{
		PlayerPrefs.SetInt("WinRounds", value);
	}

	public static int GetLostRounds()
	{
		return PlayerPrefs.GetInt("LostRounds");
	}

	public static void SetLostRounds(int value)
	{
		PlayerPrefs.SetInt("LostRounds", value);
	}

	public static int GetKicks()
	{
		return PlayerPrefs.GetInt("Kicks");
	}

	public static void SetKicks(int value)
	{
		PlayerPrefs.SetInt("Kicks", value);
	}

	public static void SetKicks1()
	{
		// Reads the count, adds one and writes it back.
		SetKicks(GetKicks() + 1);
	}

	public static bool GetBool(string key, bool defaultValue)
	{
		// Only a stored 1 reads as true, so a stored 2 is false; an unset key gives the default.
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static bool GetTPSCamera()
	{
		return GetBool("TPSCamera", false);
	}

	public static bool GetSkybox()
	{
		return GetBool("Skybox", true);
	}

	public static bool GetChat()
	{
		return GetBool("Chat", true);
	}

	public static bool GetWinDance()
	{
		return GetBool("WinDance", true);
	}

	public static Vector2 GetSensitivity()
	{
		// Each axis is 0.5 while unset.
		return new Vector2(PlayerPrefs.GetFloat("SensitivityX", 0.5f), PlayerPrefs.GetFloat("SensitivityY", 0.5f));
	}

	public static void SetFriendsAdd(string name)
	{
		string friends = PlayerPrefs.GetString("Friends");

		// e.g. adding b to "a" gives "a|b" and adding a again changes nothing; an empty list
		// splits into one empty entry, so an empty name is never added.
		if (System.Array.IndexOf(friends.Split('|'), name) < 0)
		{
			PlayerPrefs.SetString("Friends", friends == "" ? name : friends + "|" + name);
		}
	}
}
