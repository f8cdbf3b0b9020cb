/*
 * Reads and writes, as Photon custom properties with one key per value, a player's team, spawn
 * position and ping and a room's round counter and map name. When a key is unset, the getters fall
 * back: no Team reads as Dead and no SpawnPosition reads as 1.
 */
using System.Collections;

public static class PhotonCustomValue
{
	public static void SetTeam(PhotonPlayer player, RoundSystem.Team team)
	{
		player.SetCustomProperties(new Hashtable { { "Team", (int)team } });
	}

	public static RoundSystem.Team GetTeam(PhotonPlayer player)
	{
		object team = player.customProperties["Team"];
		// The team is stored as an int and cast back to the enum.
		return team == null ? RoundSystem.Team.Dead : (RoundSystem.Team)(int)team;
	}

	public static void SetSpawnPosition(PhotonPlayer player, int position)
	{
		player.SetCustomProperties(new Hashtable { { "SpawnPosition", position } });
	}

	public static int GetSpawnPosition(PhotonPlayer player)
	{
		object position = player.customProperties["SpawnPosition"];
		return position == null ? 1 : (int)position;
	}

	public static void SetRound1(Room room)
	{
		object round = room.customProperties["Round"];
		// Unset gives 1 and any stored value n gives n + 1, so the first call stores 1 and the
		// second stores 2.
		room.SetCustomProperties(new Hashtable { { "Round", round == null ? 1 : (int)round + 1 } });
	}

	public static void UpdatePing(PhotonPlayer player)
	{
		player.SetCustomProperties(new Hashtable { { "Ping", PhotonNetwork.GetPing() } });
	}

	public static void SetMapName(Room room, string map)
	{
		room.SetCustomProperties(new Hashtable { { "Map", map } });
	}
}
