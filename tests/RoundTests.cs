/*
 * Walks the round flow through waiting, start, play and end, along with team assignment, win
 * checks, joins and leaves, kicks, game settings, votes and map changes. The constructor sets up
 * the default scene with the local player as master. Some tests call Program.Setup("Game", true)
 * midway to go on as a player beside one named Host, where master-only calls are refused. Results
 * come from room and player custom properties, status labels, saved round counters and the Photon
 * calls recorded in PhotonNetwork.sent, which Sent filters by method name.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
	public RoundTests()
	{
		Program.Setup();
	}

	[Fact]
	public void RoundCycle()
	{
		// Alone in the room, the round stays in WaitPlayer.
		Run("wait 1");
		Assert.Equal("Waiting for other players", Text("Status"));
		Assert.Equal(RoundSystem.RoundState.WaitPlayer, RoundSystem.instance.roundState);
		// Eight seconds after Bob joins, round 1 starts with the local player as Killer and Bob as
		// Runner.
		Run("join Bob", "wait 8");
		Assert.Equal(RoundSystem.RoundState.StartRound, RoundSystem.instance.roundState);
		Assert.Equal(1, PhotonNetwork.room.customProperties["Round"]);
		Assert.Equal(new[] { RoundSystem.Team.Killer, RoundSystem.Team.Runner }, new[] { Team("Player"), Team("Bob") });
		// The countdown reads 2 after 2.5 seconds and Go 2 seconds later, when play begins and the
		// player has been placed at 2,0,50.
		Run("wait 2.5");
		Assert.Equal("2", Text("MainStatus"));
		Run("wait 2");
		Assert.Equal("Go", Text("MainStatus"));
		Assert.Equal(RoundSystem.RoundState.PlayRound, RoundSystem.instance.roundState);
		Assert.Equal(new Vector3(2, 0, 50), ControllerSystem.instance.playerController.transform.position);
		// Bob marked Dead and his PhotonCheckPlayers end the round as a Killer win, counted once
		// in rounds and wins and once as an achievement step.
		Run("call PhotonCustomValue.SetTeam Bob Dead", "rpc Bob PhotonCheckPlayers");
		Assert.Equal("Killers won", Text("MainStatus"));
		Assert.Equal(RoundSystem.RoundState.EndRound, RoundSystem.instance.roundState);
		Assert.Equal(new[] { 1, 1, 0 }, new[] { PlayerPrefsSystem.GetRounds(), PlayerPrefsSystem.GetWinRounds(), PlayerPrefsSystem.GetLostRounds() });
		Assert.Equal(1, PlayGameServices.steps["YOUR_ACHIEVEMENT_ROUNDS_4_ID"]);
		// Seven seconds after the end, round 2 begins.
		Run("wait 7");
		Assert.Equal(2, PhotonNetwork.room.customProperties["Round"]);
	}

	[Fact]
	public void WinCheck()
	{
		// With both teams alive, a check leaves the round playing.
		Run("join Bob", "wait 13", "call RoundSystem.OnCheckPlayers");
		Assert.Equal(RoundSystem.RoundState.PlayRound, RoundSystem.instance.roundState);
		// Bob's 100 damage kills the local Killer, so Runners win and a lost round is saved.
		Run("rpc Bob Damage 100", "wait 0.1");
		Assert.Equal(RoundSystem.Team.Dead, Team("Player"));
		Assert.Equal("Runners won", Text("MainStatus"));
		Assert.Equal(1, PlayerPrefsSystem.GetLostRounds());
		// A second check after the end must not change the result or count another round.
		Run("call PhotonCustomValue.SetTeam Bob Dead", "call RoundSystem.OnCheckPlayers");
		Assert.Equal("Runners won", Text("MainStatus"));
		Assert.Equal(1, PlayerPrefsSystem.GetRounds());
	}

	[Fact]
	public void WinnerDances()
	{
		// With the seed fixed at 2, exactly one PhotonPlayAnimation call must be sent.
		UnityEngine.Random.InitState(2);
		Run("join Bob", "wait 13", "call PhotonCustomValue.SetTeam Bob Dead", "call RoundSystem.OnCheckPlayers");
		Assert.Equal("Runners won", Text("MainStatus"));
		Assert.Single(Sent("PhotonPlayAnimation"));
	}

	[Fact]
	public void KillersPerPlayers()
	{
		// In arena mode, four players must give two Killers.
		RoundSystem.instance.pvpArena = true;
		Run("join A", "join B", "join C", "wait 9");
		Assert.Equal(2, PhotonNetwork.playerList.Count(p => PhotonCustomValue.GetTeam(p) == RoundSystem.Team.Killer));
		// Outside arena mode, nine players after a stop and a 6.6-second wait must also give two
		// Killers.
		RoundSystem.instance.pvpArena = false;
		Run("join D", "join E", "join F", "join G", "join H", "call RoundSystem.PhotonStopRound", "wait 6.6");
		Assert.Equal(2, PhotonNetwork.playerList.Count(p => PhotonCustomValue.GetTeam(p) == RoundSystem.Team.Killer));
	}

	[Fact]
	public void JoinLeaveAndMasterHandover()
	{
		// Bob's join is appended to the status, and the round state is sent to him.
		Run("join Bob");
		Assert.Equal("Waiting for other players\n[FFCC00]Bob[-] Connect", Text("Status"));
		Assert.Equal("Bob: WaitPlayer", Sent("PhotonUpdateRoundStatus").Single());
		Run("leave Bob");
		Assert.EndsWith("[FFCC00]Bob[-] Disconnect", Text("Status"));
		// As a player beside Host, the local player takes over when Host leaves, and the status
		// then holds only Host's disconnect.
		Program.Setup("Game", true);
		Run("join Bob", "call PhotonCustomValue.SetTeam Player Runner", "call PhotonCustomValue.SetTeam Bob Killer", "leave Host");
		Assert.Equal("Player Became a server administrator", Text("MainStatus"));
		Assert.Equal("[FFCC00]Host[-] Disconnect", Text("Status"));
	}

	[Fact]
	public void Kick()
	{
		// The kick is sent at once, but Bob is removed only between 0.4 and 0.6 seconds later.
		Run("join Bob", "call RoundSystem.OnKickPlayer Bob", "wait 0.4");
		Assert.Single(Sent("PhotonOnKickPlayer"));
		Assert.Equal(2, PhotonNetwork.playerList.Length);
		Run("wait 0.2");
		Assert.Single(PhotonNetwork.playerList);
		// A kick received from Host raises the kick counter, reports it locally and to Host, and
		// saves the message to MessageGame.
		Program.Setup("Game", true);
		Run("rpc Host PhotonOnKickPlayer");
		Assert.Equal(1, PlayerPrefsSystem.GetKicks());
		Assert.Equal("[FFCC00]Player[-] kicked from the server", Text("Status"));
		Assert.Equal("Host: [FFCC00]Player[-] @, kicked from the server", Sent("PhotonOnSendUIStatus").Single());
		Assert.Equal("You kicked from the server", PlayerPrefs.GetString("MessageGame"));
	}

	[Fact]
	public void GameSettings()
	{
		// The settings apply locally to acceleration, jump force, gravity, fish-eye and voice
		// chat, and are forwarded to Bob with the same five values.
		Run("join Bob", "call RoundSystem.OnSetGameSettings 2 3 4 5 true");
		PlayerController player = ControllerSystem.instance.playerController;
		Assert.Equal(new[] { 2f, 3f, 4f, 5f }, new[] { player.FPController.MotorAcceleration, player.FPController.MotorJumpForce, player.FPController.PhysicsGravityModifier, player.fishEye });
		Assert.True(player.voiceChat);
		Assert.Equal("Bob: 2, 3, 4, 5, True", Sent("PhotonOnSetGameSettings").Single());
	}

	[Fact]
	public void MasterOnlyCallsRefusedOnAJoiner()
	{
		// On this side, every master-only call must send nothing, show no status and stay on Game,
		// even after 4 seconds.
		Program.Setup("Game", true);
		Run("join Bob", "call RoundSystem.OnKickPlayer Bob", "call RoundSystem.OnSetGameSettings 2 3 4 5 true", "call RoundSystem.OnRestartServer",
			"call RoundSystem.OnSetNextMap Forest", "call RoundSystem.OnLoadMap Forest", "call RoundSystem.OnAddVote NextMap Forest", "wait 4");
		Assert.Empty(PhotonNetwork.sent);
		Assert.Null(Text("MainStatus"));
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void RestartNextMapAndLoadMap()
	{
		RoundSystem round = RoundSystem.instance;
		// The restart counts down in the status once a second, and about 3 seconds after the call
		// a new RoundSystem instance exists.
		Run("call RoundSystem.OnRestartServer", "wait 2.1");
		Assert.EndsWith("Reboot the server through: 2\nReboot the server through: 1", Text("Status"));
		Run("wait 1");
		Assert.NotSame(round, RoundSystem.instance);
		// The next map loads only when the next round starts, which Bob's join and 9 seconds bring
		// about.
		Run("call RoundSystem.OnSetNextMap Forest");
		Assert.Equal("Change map in the next round", Text("MainStatus"));
		Run("join Bob", "wait 9");
		Assert.Equal("Forest", Application.loadedLevelName);
		// LoadMap acts at once: the room property, the call sent to Bob and the loaded level all
		// name Desert.
		Run("call RoundSystem.OnLoadMap Desert", "wait 0.1");
		Assert.Equal("Desert", PhotonNetwork.room.customProperties["Map"]);
		Assert.Equal("Bob: Desert", Sent("PhotonOnLoadMap").Last());
		Assert.Equal("Desert", Application.loadedLevelName);
	}

	[Fact]
	public void Vote()
	{
		// The starter's yes plus Bob's no and then yes give Yes: 2 No: 1, so Bob's second vote is
		// counted as well.
		Run("join Bob", "call RoundSystem.OnAddVote KickPlayer Bob");
		Assert.Equal("Voting started", Text("MainStatus"));
		Run("call RoundSystem.OnUpdateVote true", "rpc Bob PhotonOnUpdateVote false", "rpc Bob PhotonOnUpdateVote true");
		Assert.Equal("KickPlayer Bob? Yes: 2 No: 1", Text("Vote"));
		// Once the 15-second vote ends, the panel closes and the passed kick is sent.
		Run("wait 15.1");
		Assert.Null(Text("Vote"));
		Assert.Single(Sent("PhotonOnKickPlayer"));
	}

	[Fact]
	public void VoteRefusedWhileOneRunsAndVoteLost()
	{
		// A second vote is refused while the first runs, which still shows with no votes counted.
		Run("join Bob", "call RoundSystem.OnAddVote NextMap Forest", "call RoundSystem.OnAddVote KickPlayer Bob");
		Assert.Equal("Previous votes have not ended", Text("MainStatus"));
		Assert.Equal("NextMap Forest? Yes: 0 No: 0", Text("Vote"));
		// With only one no, the map vote ends without sending PhotonSetNextMap.
		Run("rpc Bob PhotonOnUpdateVote false", "wait 15.1");
		Assert.False(UIVoteSystem.instance.isActive);
		Assert.Empty(Sent("PhotonSetNextMap"));
	}

	[Fact]
	public void LeaveAfterTenSecondsInTheBackground()
	{
		// The test sleeps 10.5 seconds of real time without updates; the room is left only when
		// the next update runs, and the game returns to Menu.
		Run("pause on");
		Thread.Sleep(10500);
		Assert.NotNull(PhotonNetwork.room);
		Run("wait 0.1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Null(PhotonNetwork.room);
	}

	[Fact]
	public void Ping()
	{
		// About 3 seconds later, the ping must appear in the player's Ping property.
		PhotonNetwork.ping = 42;
		Run("wait 3.1");
		Assert.Equal(42, PhotonNetwork.player.customProperties["Ping"]);
	}
}
