/*
 * Runs the multiplayer round cycle for a Photon room: the master client makes every decision and
 * broadcasts it by RPC, while each client mirrors roundState and spawns or hides its own
 * controller. Start sends the master into ActivationWaitPlayer, which polls every 4 s until a
 * second player is present. OnStartRound then assigns teams and spawn indices through player
 * properties and sends OnCreatePlayer to all, which starts a 3-2-1 countdown ending in the
 * PlayRound event. PhotonCheckPlayers ends the round once no runner or no killer is left; the
 * resulting FinishRound event schedules the next OnStartRound 6 s later. The same photonView also
 * carries chat, status text, friend requests, kicks, votes, map loads and movement settings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Timers;

public class RoundSystem : Photon.MonoBehaviour
{
	public enum RoundState
	{
		WaitPlayer,
		StartRound,
		PlayRound,
		EndRound
	}

	public enum Team
	{
		Dead,
		Runner,
		Killer
	}

	/// <summary>
	/// Local mirror of the master's state, written only by PhotonUpdateRoundStatus.
	/// </summary>
	public RoundState roundState;
	public Team playerTeam;
	public GameObject player;
	public Transform spawnRunners;
	public Transform spawnDeaths;
	public bool miniGame;
	public bool pvpArena;
	/// <summary>
	/// The Players Settings fields below are not read anywhere in this class.
	/// </summary>
	public string developerText;

	[Header("Players Settings")]
	public bool playersSettings;
	public PlayerController.PlayerClass runnerClass;
	public PlayerController.PlayerClass killerClass;
	public ObscuredInt playerHeight = 0;
	public ObscuredBool isPlayerHeight;

	/// <summary>
	/// Countdown value for OnShowTimer, reset to 3 by PhotonOnStartTimer and OnFinishTimer.
	/// </summary>
	private int timeTimer = 3;
	private bool isTimerStart;
	/// <summary>
	/// isPause and isPauseExit are written on the System.Timers thread and read in Update, linking
	/// OnApplicationPause to the main thread.
	/// </summary>
	private bool isPause;
	private bool isPauseExit;
	private Timer pauseTimer;
	/// <summary>
	/// Holds the player whose friend request popup is open, from PhotonOnSendAddFriends until
	/// OnSendAnswerAddFriends; a second request arriving before the answer replaces it.
	/// </summary>
	private PhotonPlayer playerSendFriend;
	/// <summary>
	/// Set when a round's result has been announced, so PhotonCheckPlayers does not declare a
	/// second winner; cleared in OnCreatePlayer.
	/// </summary>
	private bool isFinishRound;
	/// <summary>
	/// Map queued by PhotonSetNextMap; OnStartRound loads it on the master before teams are
	/// assigned.
	/// </summary>
	private string nextMap;
	public static RoundSystem instance;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// Without a Photon connection the scene cannot work, so the client returns to the menu
		// before instantiating anything.
		if (!PhotonNetwork.connected)
		{
			Application.LoadLevel("Menu");
			return;
		}

		player = PhotonNetwork.Instantiate("Controller", Vector3.zero, Quaternion.identity, 0);

		if (PhotonNetwork.isMasterClient)
		{
			ActivationWaitPlayer();
		}
		else
		{
			// A joining non-master client starts as a Dead spectator camera at the runner spawn
			// until the next OnCreatePlayer gives it a team.
			OnCreateCamera(spawnRunners.position, spawnRunners.eulerAngles);
		}

		EventSystem.AddEventListener("FinishRound", OnFinishRound);
		EventSystem.AddEventListener("PlayRound", OnPlayRound);
		InvokeRepeating("UpdatePing", 3, 3);
		// Message processing is switched on only after the listeners above are registered.
		PhotonNetwork.isMessageQueueRunning = true;
	}

	private void ActivationWaitPlayer()
	{
		EventSystem.Dispatch("WaitPlayer");
		// The lone master gets spawn index 1, which OnCreateRunner looks up as child "1" of
		// spawnRunners.
		PhotonCustomValue.SetSpawnPosition(PhotonNetwork.player, 1);
		UpdateRoundStatus(RoundSystem.RoundState.WaitPlayer);
		OnWaitPlayer();
		OnCreateRunner();
	}

	private void OnWaitPlayer()
	{
		OnSendUIStatus(Localization.Get("Waiting for other players"), true);

		// Re-arms itself every 4 s while the state is WaitPlayer and the room holds one player.
		// Once there are more, it sets the state and calls OnStartRound after another 4 s.
		vp_Timer.In(4, delegate()
		{
			if (roundState == RoundState.WaitPlayer)
			{
				if (PhotonNetwork.playerList.Length <= 1)
				{
					OnWaitPlayer();
				}
				else
				{
					UpdateRoundStatus(RoundSystem.RoundState.PlayRound);
					vp_Timer.In(4, delegate()
					{
						OnStartRound();
					});
				}
			}
		});
	}

	/// <summary>
	/// With local true the line is shown only here and localize is ignored; otherwise every client
	/// shows it and substitutes the localized string for "@".
	/// </summary>
	public void OnSendUIStatus(string text, bool local, string localize = "")
	{
		if (local)
		{
			UIStatus.instance.OnNewLine(text);
		}
		else
		{
			photonView.RPC("PhotonOnSendUIStatus", PhotonTargets.All, text, localize);
		}
	}

	[RPC]
	private void PhotonOnSendUIStatus(string text, string localize)
	{
		if (string.IsNullOrEmpty(localize))
		{
			UIStatus.instance.OnNewLine(text);
		}
		else
		{
			string localizeText = Localization.Get(localize);
			// Example: text "[3399FF]Name[-] @" with localize "Connect" becomes the coloured name
			// followed by the localized word for "Connect".
			text = text.Replace("@", localizeText);
			UIStatus.instance.OnNewLine(text);
		}
	}

	public void OnSendUIMainStatus(string text, string localize = "")
	{
		photonView.RPC("PhotonOnSendUIMainStatus", PhotonTargets.All, text, localize);
	}

	[RPC]
	private void PhotonOnSendUIMainStatus(string text, string localize)
	{
		if (string.IsNullOrEmpty(localize))
		{
			UIMainStatus.ShowText(text);
		}
		else
		{
			string localizeText = Localization.Get(localize);
			text = text.Replace("@", localizeText);
			UIMainStatus.ShowText(text);
		}
	}

	public void OnSendChat(string text)
	{
		text = NGUIText.StripSymbols(text);
		// Symbols are stripped before the coloured name prefix is added, so only the prefix keeps
		// its colour tags.
		text = UIColor.TeamColor(PhotonNetwork.player) + ": " + text;
		photonView.RPC("PhotonOnSendChat", PhotonTargets.All, text);
	}

	[RPC]
	private void PhotonOnSendChat(string text)
	{
		UIChat.instance.OnNewLine(text);
	}

	/// <summary>
	/// The spawn point is the child of spawnRunners named after the stored spawn index, so a runner
	/// needs a child "1", "2" and so on for each index OnStartRound hands out.
	/// </summary>
	private void OnCreateRunner()
	{
		PhotonCustomValue.SetTeam(PhotonNetwork.player, Team.Runner);
		ControllerSystem.instance.DeactiveAll();
		int idPoint = PhotonCustomValue.GetSpawnPosition(PhotonNetwork.player);
		Vector3 pos = spawnRunners.FindChild(idPoint.ToString()).position;
		ControllerSystem.instance.SetActivePlayer(true, Team.Runner, pos, spawnRunners.eulerAngles);
	}

	private void OnCreateKiller()
	{
		PhotonCustomValue.SetTeam(PhotonNetwork.player, Team.Killer);
		ControllerSystem.instance.DeactiveAll();
		int idPoint = PhotonCustomValue.GetSpawnPosition(PhotonNetwork.player);
		Vector3 pos = spawnDeaths.FindChild(idPoint.ToString()).position;
		ControllerSystem.instance.SetActivePlayer(true, Team.Killer, pos, spawnDeaths.eulerAngles);
	}

	private void OnCreateCamera(Vector3 pos, Vector3 rot)
	{
		PhotonCustomValue.SetTeam(PhotonNetwork.player, Team.Dead);
		ControllerSystem.instance.DeactiveAll();
		ControllerSystem.instance.SetActiveCamera(true, pos, rot);
	}

	private void OnPhotonPlayerConnected(PhotonPlayer playerConnect)
	{
		if (PhotonNetwork.isMasterClient)
		{
			OnSendUIStatus(UIColor.TeamColor(playerConnect) + " @", false, "Connect");
			// Sends the current state only to the newcomer, because the others already hold it.
			UpdateRoundStatus(roundState, playerConnect);

			if (roundState != RoundState.WaitPlayer)
			{
				OnCheckPlayers();
			}
		}
	}

	private void OnPhotonPlayerDisconnected(PhotonPlayer playerDisconnect)
	{
		if (PhotonNetwork.isMasterClient)
		{
			OnSendUIStatus(UIColor.TeamColor(playerDisconnect) + " @", false, "Disconnect");
			OnCheckPlayers();
		}
	}

	private void OnMasterClientSwitched(PhotonPlayer newMaster)
	{
		if (newMaster.ID == PhotonNetwork.player.ID)
		{
			string text = newMaster.name + " " + Localization.Get("Became a server administrator");
			mShowToast.ShowLabel(text, 4.0f);
		}
	}

	/// <summary>
	/// Example: pvpArena with 7 players gives 3 killers; otherwise 9 or more players give 2
	/// killers, and 8 or fewer give 1.
	/// </summary>
	private int OnSelectMaxDeaths(int maxPlayers)
	{
		if (pvpArena)
		{
			return maxPlayers / 2;
		}

		if (maxPlayers > 8)
		{
			return 2;
		}

		return 1;
	}

	private void OnStartRound()
	{
		// Loading nextMap here makes a queued map change take effect at the round boundary.
		if (PhotonNetwork.isMasterClient && !string.IsNullOrEmpty(nextMap))
		{
			OnLoadMap(nextMap);
		}

		// With one player left, the room falls back to waiting instead of assigning teams.
		if (PhotonNetwork.playerList.Length <= 1)
		{
			ActivationWaitPlayer();
		}
		else if (PhotonNetwork.isMasterClient)
		{
			List<PhotonPlayer> players = PhotonNetwork.playerList.ToList();
			int maxDeaths = OnSelectMaxDeaths(players.Count);

			// Each pass moves a random player from the list to the killers with spawn index i+1,
			// so killers and runners are numbered separately. Example: 5 players and one killer
			// gives the killer index 1 and the 4 others runner indices 1 to 4.
			for (int i = 0; i < maxDeaths; i++)
			{
				int rnd = UnityEngine.Random.Range(0, players.Count);
				PhotonCustomValue.SetTeam(players[rnd], Team.Killer);
				PhotonCustomValue.SetSpawnPosition(players[rnd], i + 1);
				players.RemoveAt(rnd);
			}

			for (int i = 0; i < players.Count; i++)
			{
				PhotonCustomValue.SetTeam(players[i], Team.Runner);
				PhotonCustomValue.SetSpawnPosition(players[i], i + 1);
			}

			// The state update is sent at 0.2 s and OnCreatePlayer at 0.5 s, after the team
			// properties set above.
			vp_Timer.In(0.2f, delegate()
			{
				UpdateRoundStatus(RoundState.StartRound);
				PhotonCustomValue.SetRound1(PhotonNetwork.room);
			});

			vp_Timer.In(0.5f, delegate()
			{
				photonView.RPC("OnCreatePlayer", PhotonTargets.All);
			});
		}
	}

	[RPC]
	private void OnCreatePlayer()
	{
		EventSystem.Dispatch("StartRound");
		OnStartTimer();
		isFinishRound = false;

		// Any team other than Runner, including Dead, spawns as a killer here.
		if (PhotonCustomValue.GetTeam(PhotonNetwork.player) == Team.Runner)
		{
			OnCreateRunner();
			playerTeam = Team.Runner;
		}
		else
		{
			OnCreateKiller();
			playerTeam = Team.Killer;
		}

		// Checks the teams 3 s after spawning, in case a side is already empty.
		vp_Timer.In(3.0f, delegate()
		{
			if (PhotonNetwork.isMasterClient)
			{
				OnCheckPlayers();
			}
		});
	}

	private void OnPlayRound()
	{
		UpdateRoundStatus(RoundState.PlayRound);
	}

	/// <summary>
	/// Only the master broadcasts the stop and the EndRound state, so one round end produces one
	/// FinishRound on each client.
	/// </summary>
	private void OnStartFinishRound()
	{
		if (PhotonNetwork.isMasterClient)
		{
			photonView.RPC("PhotonStopRound", PhotonTargets.All);
			UpdateRoundStatus(RoundState.EndRound);
		}
	}

	[RPC]
	public void PhotonStopRound()
	{
		EventSystem.Dispatch("FinishRound");
		OnFinishTimer();
	}

	/// <summary>
	/// Runs on every client through the FinishRound listener, but only the master's OnStartRound
	/// assigns teams and sends OnCreatePlayer.
	/// </summary>
	private void OnFinishRound()
	{
		vp_Timer.In(6.0f, delegate()
		{
			OnStartRound();
		});
	}

	[RPC]
	private void OnFinishRoundSettings(string team)
	{
		PlayerStatistics.SetRounds1();
		isFinishRound = true;

		// Compares the team name string from the RPC with this client's playerTeam to count a win
		// or a loss.
		if (playerTeam.ToString() == team)
		{
			PlayerStatistics.SetWinRounds1();

			if (PlayerPrefsSystem.GetWinDance() && ControllerSystem.instance.SelectController != ControllerSystem.Controller.Orc)
			{
				// Plays one of animations 0 to 2, as Random.Range excludes its upper int bound.
				ControllerSystem.instance.playerController.PlayAnimation(UnityEngine.Random.Range(0, 3));
			}
		}
		else
		{
			PlayerStatistics.SetLostRounds1();
		}
	}

	private void OnStartTimer()
	{
		if (PhotonNetwork.isMasterClient)
			photonView.RPC("PhotonOnStartTimer", PhotonTargets.All);
	}

	[RPC]
	private void PhotonOnStartTimer()
	{
		timeTimer = 3;
		// Every client counts down on its own, but only the master sends the numbers. The first
		// tick shows "3" after 1 s and "Go" after 4 s.
		InvokeRepeating("OnShowTimer", 1.0f, 1.0f);
		isTimerStart = true;
	}

	private void OnShowTimer()
	{
		if (isTimerStart)
		{
			if (timeTimer == 0)
			{
				if (PhotonNetwork.isMasterClient)
					OnSendUIMainStatus("Go");

				CancelInvoke("OnShowTimer");
				// The master's PlayRound broadcast reaches OnPlayRound on every client, but only
				// the master's UpdateRoundStatus sends anything.
				if (PhotonNetwork.isMasterClient)
					OnEventDispatch("PlayRound");
			}
			else
			{
				if (PhotonNetwork.isMasterClient)
					OnSendUIMainStatus(timeTimer.ToString());

				timeTimer--;
			}
		}
	}

	/// <summary>
	/// Stops a running countdown so a countdown from a finished round cannot reach "Go".
	/// </summary>
	private void OnFinishTimer()
	{
		isTimerStart = false;
		CancelInvoke("OnShowTimer");
		timeTimer = 3;
	}

	public void OnCheckPlayers()
	{
		if (PhotonNetwork.isMasterClient)
		{
			PhotonCheckPlayers();
		}
		else
		{
			// Non-master clients forward the check to the master, which is the only one that reads
			// team properties to decide a winner.
			photonView.RPC("PhotonCheckPlayers", PhotonNetwork.masterClient);
		}
	}

	[RPC]
	public void PhotonCheckPlayers()
	{
		if (PhotonNetwork.isMasterClient && !isFinishRound)
		{
			var players = PhotonNetwork.playerList;

			bool foundRunner = false;
			bool foundKiller = false;

			for (int i = 0; i < players.Length; i++)
			{
				if (PhotonCustomValue.GetTeam(players[i]) == Team.Runner)
				{
					foundRunner = true;
					break;
				}
			}
			for (int i = 0; i < players.Length; i++)
			{
				if (PhotonCustomValue.GetTeam(players[i]) == Team.Killer)
				{
					foundKiller = true;
					break;
				}
			}

			// Runners are checked first, so a room with neither runners nor killers counts as a
			// killer win.
			if (!foundRunner)
				OnWinKillers();
			else if (!foundKiller)
				OnWinRunners();
		}
	}

	/// <summary>
	/// The "@" text with localize "Killers won" makes each client show its own translation.
	/// </summary>
	private void OnWinKillers()
	{
		OnSendUIMainStatus("@", "Killers won");
		OnStartFinishRound();
		photonView.RPC("OnFinishRoundSettings", PhotonTargets.All, RoundSystem.Team.Killer.ToString());
	}

	private void OnWinRunners()
	{
		OnSendUIMainStatus("@", "Runners won");
		OnStartFinishRound();
		photonView.RPC("OnFinishRoundSettings", PhotonTargets.All, RoundSystem.Team.Runner.ToString());
	}

	/// <summary>
	/// Does nothing on non-master clients. A null player broadcasts to all; a given player receives
	/// the state alone.
	/// </summary>
	public void UpdateRoundStatus(RoundState status, PhotonPlayer photonPlayer = null)
	{
		if (PhotonNetwork.isMasterClient)
		{
			if (photonPlayer == null)
			{
				photonView.RPC("PhotonUpdateRoundStatus", PhotonTargets.All, status.ToString());
			}
			else
			{
				photonView.RPC("PhotonUpdateRoundStatus", photonPlayer, status.ToString());
			}
		}
	}

	[RPC]
	private void PhotonUpdateRoundStatus(string status)
	{
		// The state travels as its enum name and is parsed back here, so renaming a RoundState
		// member changes what clients accept.
		roundState = (RoundState)Enum.Parse(typeof(RoundState), status);
	}

	private void UpdatePing()
	{
		PhotonCustomValue.UpdatePing(PhotonNetwork.player);
	}

	/// <summary>
	/// The first pause starts a one-shot 10 s timer. If the app is still paused when it fires,
	/// isPauseExit is set so the next Update leaves the game. Later pause changes while the timer
	/// runs only update isPause.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		isPause = pauseStatus;

		if (pauseTimer == null)
		{
			pauseTimer = new Timer();
			// System.Timers raises Elapsed on a thread-pool thread, so the handler only sets flags
			// and leaves Unity calls to Update.
			pauseTimer.Elapsed += delegate
			{
				pauseTimer.Stop();
				pauseTimer = null;
				isPauseExit = isPause;
			};
			pauseTimer.Interval = 10000;
			pauseTimer.Enabled = true;
		}
	}

	void Update()
	{
		if (isPauseExit)
		{
			isPauseExit = false;
			UIPause.instance.OnExit();
			// Flushes queued messages at once, as Update is not waiting for the next network tick.
			PhotonNetwork.networkingPeer.SendOutgoingCommands();
		}
	}

	public void OnEventDispatch(string nameEvent, string obj = "")
	{
		photonView.RPC("PhotonOnEventDispatch", PhotonTargets.All, nameEvent, obj);
	}

	[RPC]
	private void PhotonOnEventDispatch(string nameEvent, string obj = "")
	{
		if (string.IsNullOrEmpty(obj))
		{
			EventSystem.Dispatch(nameEvent);
		}
		else
		{
			EventSystem.Dispatch(nameEvent, obj);
		}
	}

	public void OnSendAddFriends(PhotonPlayer p)
	{
		// Sends this player's ID so the receiver can find the requester with PhotonPlayer.Find.
		photonView.RPC("PhotonOnSendAddFriends", p, PhotonNetwork.player.ID);
	}

	[RPC]
	private void PhotonOnSendAddFriends(int ID)
	{
		playerSendFriend = PhotonPlayer.Find(ID);
		UIPopUp.ShowPopUp(playerSendFriend.name + " " + Localization.Get("Wants to add you as a friend. Add it") + "?", Localization.Get("No"), OnAddFriendsNo, Localization.Get("Yes"), OnAddFriendsYes);
	}

	private void OnAddFriendsNo()
	{
		OnSendAnswerAddFriends(false);
		UIPopUp.HidePopUp();
	}

	private void OnAddFriendsYes()
	{
		CrossServiceSystem.OnUnlockAchievementsCompanion();
		PlayerPrefsSystem.SetFriendsAdd(playerSendFriend.name);
		OnSendAnswerAddFriends(true);
		UIPopUp.HidePopUp();
	}

	private void OnSendAnswerAddFriends(bool answer)
	{
		// The answer carries this player's ID so the requester can name who accepted or refused.
		photonView.RPC("PhotonOnSendAnswerAddFriends", playerSendFriend, answer, PhotonNetwork.player.ID);
		playerSendFriend = null;
	}

	[RPC]
	private void PhotonOnSendAnswerAddFriends(bool answer, int ID)
	{
		PhotonPlayer player = PhotonPlayer.Find(ID);

		if (answer)
		{
			string text = player.name + " " + Localization.Get("Confirmed friendship");
			mShowToast.ShowLabel(text, 4.0f);
			PlayerPrefsSystem.SetFriendsAdd(player.name);
			CrossServiceSystem.OnUnlockAchievementsCompanion();
		}
		else
		{
			string text = player.name + " " + Localization.Get("Rejected friendship");
			mShowToast.ShowLabel(text, 4.0f);
			// A refusal puts the refusing player on the requester's ignore list.
			UIPlayers.AddIgnorePlayer(player.name);
		}

		UIPlayers.DeleteWaitAnswerPlayer(player.name);
	}

	public void OnKickPlayer(PhotonPlayer p)
	{
		if (!PhotonNetwork.isMasterClient)
			return;

		// The kick RPC is sent now and the connection is closed 0.5 s later.
		vp_Timer.In(0.5f, delegate()
		{
			PhotonNetwork.CloseConnection(p);
		});

		photonView.RPC("PhotonOnKickPlayer", p);
	}

	[RPC]
	private void PhotonOnKickPlayer()
	{
		PlayerPrefsSystem.SetKicks1();
		OnSendUIStatus(UIColor.TeamColor(PhotonNetwork.player) + " @", false, "kicked from the server");
		// The message is stored in PlayerPrefs under "MessageGame".
		PlayerPrefs.SetString("MessageGame", Localization.Get("You kicked from the server"));
	}

	public void OnSetGameSettings(float speed, float jump, float gravity, float fishEye, bool voiceChat)
	{
		if (PhotonNetwork.player.isMasterClient)
		{
			photonView.RPC("PhotonOnSetGameSettings", PhotonTargets.All, speed, jump, gravity, fishEye, voiceChat);
		}
	}

	[RPC]
	private void PhotonOnSetGameSettings(float speed, float jump, float gravity, float fishEye, bool voiceChat)
	{
		PlayerController playerController = ControllerSystem.instance.playerController;
		playerController.FPController.MotorAcceleration = speed;
		playerController.FPController.MotorJumpForce = jump;
		playerController.FPController.PhysicsGravityModifier = gravity;
		playerController.fishEye = fishEye;
		playerController.voiceChat = voiceChat;
	}

	public void OnRestartServer()
	{
		if (!PhotonNetwork.isMasterClient)
			return;

		// Announces 3, 2 and 1 at one-second steps, then at 3 s reloads the scene named by
		// SceneList.GetSceneName().
		OnSendUIStatus("@: 3", false, "Reboot the server through");

		vp_Timer.In(1f, delegate()
		{
			OnSendUIStatus("@: 2", false, "Reboot the server through");
		});

		vp_Timer.In(2f, delegate()
		{
			OnSendUIStatus("@: 1", false, "Reboot the server through");
		});

		vp_Timer.In(3f, delegate()
		{
			OnLoadMap(SceneList.GetSceneName());
		});
	}

	public void OnSetNextMap(string map)
	{
		if (!PhotonNetwork.isMasterClient)
			return;

		photonView.RPC("PhotonSetNextMap", PhotonTargets.All, map);
	}

	[RPC]
	private void PhotonSetNextMap(string map)
	{
		nextMap = map;
		string text = Localization.Get("Change map in the next round");
		mShowToast.ShowLabel(text, 2f);
	}

	public void OnLoadMap(string map)
	{
		if (!PhotonNetwork.isMasterClient)
			return;

		// The map name is stored on the room before every client is told to load.
		PhotonCustomValue.SetMapName(PhotonNetwork.room, map);
		photonView.RPC("PhotonOnLoadMap", PhotonTargets.All, map);
	}

	[RPC]
	private void PhotonOnLoadMap(string map)
	{
		// Each client removes its own buffered RPCs and networked objects before the level change.
		PhotonNetwork.RemoveRPCs(PhotonNetwork.player);
		PhotonNetwork.DestroyPlayerObjects(PhotonNetwork.player);
		PhotonNetwork.LoadLevel(map);
	}

	public void OnAddVote(UIVoteSystem.VoteClass vote, string data)
	{
		if (!PhotonNetwork.isMasterClient)
			return;

		if (UIVoteSystem.instance.isActive)
		{
			string text = Localization.Get("Previous votes have not ended");
			mShowToast.ShowLabel(text, 1.5f);
			return;
		}
		else
		{
			string text = Localization.Get("Voting started");
			mShowToast.ShowLabel(text, 2f);
		}

		photonView.RPC("PhotonOnAddVote", PhotonTargets.All, (int)vote, data);
	}

	[RPC]
	private void PhotonOnAddVote(int vote, string data, PhotonMessageInfo info)
	{
		// Remaining vote time is 15 s minus the delay since sending. Example: sent at 100.0 and
		// received at 100.3 leaves 14.7 s.
		float realTime = 15 - (float)(PhotonNetwork.time - info.timestamp);
		UIVoteSystem.instance.AddVote((UIVoteSystem.VoteClass)vote, realTime, data);
	}

	public void OnUpdateVote(bool Yes)
	{
		photonView.RPC("PhotonOnUpdateVote", PhotonTargets.All, Yes);
	}

	[RPC]
	private void PhotonOnUpdateVote(bool Yes)
	{
		UIVoteSystem.instance.UpdateVote(Yes);
	}
}
