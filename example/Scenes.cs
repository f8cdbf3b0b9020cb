/*
 * Builds each scene's objects in code as the editor would have. Make creates a named object under
 * an optional parent at a local position, and the other helpers add components and wire their
 * fields and UnityEvent listeners. Game assembles the round, status, chat, pop-up, vote, pause,
 * trigger zones and sounds; Menu assembles the cloud save, the Play services buttons, the drop
 * items and a pop-up with a Statistics panel. Controller builds the prefab that survives scene
 * loads and holds the local player and its cameras. Program registers these, and its Convert finds
 * clips by the keys that Sound stores.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>The scenes and the "Controller" prefab, each object created and wired as Unity's inspector would.</summary>
public static class Scenes
{
	/// <summary>
	/// Every clip made by Sound, keyed by sound name plus index, e.g. Step0 and Step1; building
	/// Game again writes the same keys.
	/// </summary>
	public static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		// The parent is set before localPosition, so the position is relative to that parent.
		go.transform.parent = parent == null ? null : parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	static UILabel Label(string name, GameObject parent = null, bool active = true)
	{
		UILabel label = Add<UILabel>(name, parent);
		// A label that starts inactive stays hidden until its owner shows it, and Report skips it
		// until then.
		label.gameObject.SetActive(active);
		return label;
	}

	static GameObject Button(string name, UnityAction action, GameObject parent = null)
	{
		UIClickEvent button = Add<UIClickEvent>(name, parent);
		// Each button gets its own new UnityEvent with this one listener.
		button.click = new UnityEvent();
		button.click.AddListener(action);
		return button.gameObject;
	}

	static Transform Points(string name, float z)
	{
		GameObject points = Make(name, null, 0, 0, z);
		// Ten children named 1 to 10 sit at x = 2, 4, … 20 under a parent at the given z, e.g.
		// child 3 sits at local (6, 0, 0).
		for (int i = 1; i <= 10; i++)
			Make(i.ToString(), points, i * 2);
		return points.transform;
	}

	static void Zone<T>(string name, float x) where T : Component, new()
	{
		T zone = Add<T>(name);
		zone.transform.position = new Vector3(x, 0, 0);
		Collider collider = zone.gameObject.AddComponent<Collider>();
		collider.isTrigger = true;
		collider.radius = 1;
		// target is set by reflection, so T must have a public field with that name or GetField
		// returns null and this throws; each target sits at (x, 0, 10).
		zone.GetType().GetField("target").SetValue(zone, Make(name + "Target", null, x, 0, 10).transform);
	}

	static void Sound(qSoundManager manager, string name, params float[] lengths)
	{
		var sound = new qSoundManager.SoundClass { name = name, clips = new AudioClip[lengths.Length] };
		for (int i = 0; i < lengths.Length; i++)
			clips[name + i] = sound.clips[i] = AudioClip.Create(name + i, (int)(lengths[i] * 44100), 1, 44100, false);
		manager.soundList.Add(sound);
	}

	static void PopUp(params GameObject[] panels)
	{
		UIPopUp popUp = Add<UIPopUp>("UIPopUp");
		popUp.window = Make("PopUp", popUp.gameObject);
		popUp.label = Label("PopUpText", popUp.window);
		popUp.firstButton = Button("PopUpButton1", popUp.OnClickFirst, popUp.window);
		popUp.secondButton = Button("PopUpButton2", popUp.OnClickSecond, popUp.window);
		// The button labels sit on the button objects, so hiding a button also hides its text.
		popUp.firstLabel = popUp.firstButton.AddComponent<UILabel>();
		popUp.secondLabel = popUp.secondButton.AddComponent<UILabel>();
		// These panels are the ones HidePopUp(panel) can reactivate by name; Menu passes
		// Statistics.
		popUp.panels.AddRange(panels);
		// The window starts hidden until ShowPopUp or ShowText opens it.
		popUp.window.SetActive(false);
	}

	static void MainStatus()
	{
		UIMainStatus mainStatus = Add<UIMainStatus>("UIMainStatus");
		mainStatus.label = Label("MainStatus", mainStatus.gameObject, false);
	}

	public static void Game()
	{
		Add<EventSystem>("EventSystem");
		RoundSystem round = Add<RoundSystem>("RoundSystem");
		round.gameObject.AddComponent<PhotonView>();
		round.spawnRunners = Points("SpawnRunners", 0);
		round.spawnDeaths = Points("SpawnDeaths", 50);
		// Runners deal 25 per hit and killers 100, so a player at full health dies from one killer
		// hit or four runner hits.
		round.runnerClass = new PlayerController.PlayerClass { tag = "Runner", damage = 25 };
		round.killerClass = new PlayerController.PlayerClass { tag = "Killer", damage = 100 };
		UIStatus status = Add<UIStatus>("UIStatus");
		status.label = Label("Status", status.gameObject);
		MainStatus();
		UIChat chat = Add<UIChat>("UIChat");
		chat.targetInput = Add<UIInput>("ChatInput", chat.gameObject);
		// Submitting the chat input runs UIChat.OnSubmit, which Program's type command triggers.
		chat.targetInput.onSubmit.AddListener(chat.OnSubmit);
		chat.parent = Make("ChatLines", chat.gameObject).transform;
		chat.target = Label("ChatLine", chat.gameObject, false).gameObject;
		PopUp();
		UIVoteSystem vote = Add<UIVoteSystem>("UIVoteSystem");
		vote.label = Label("Vote", vote.gameObject, false);
		Add<UIPause>("UIPause");
		// The fire button carries a UIWidget so that Report shows its colour.
		Add<UIButtonFireColor>("FireButton").gameObject.AddComponent<UIWidget>();
		Zone<TriggerPosition>("TriggerPosition", 20);
		Zone<TriggerTeleport>("TriggerTeleport", 30);
		qSoundManager sounds = Add<qSoundManager>("SoundManager");
		sounds.soundObject = Make("SoundObject");
		Engine.MakePrefab(sounds.soundObject);
		sounds.soundObject.AddComponent<AudioSource>();
		sounds.soundObject.AddComponent<qSoundObject>();
		Sound(sounds, "Music", 30);
		Sound(sounds, "Shot", 1);
		Sound(sounds, "Step", 0.5f, 0.6f);
	}

	public static void Menu()
	{
		Add<EventSystem>("EventSystem");
		mCloudSystem cloud = Add<mCloudSystem>("CloudSystem");
		Button("Save", cloud.OnClickSave);
		Button("Load", cloud.OnClickLoad);
		mGooglePlayServices services = Add<mGooglePlayServices>("GooglePlayServices");
		Button("Achievements", services.OnShowAchievements);
		Button("Leaderboards", services.OnShowLeaderboards);
		Add<DropItemSystem>("DropItemSystem");
		PopUp(Make("Statistics"));
		MainStatus();
	}

	public static GameObject Controller()
	{
		GameObject root = Make("Controller");
		Engine.MakePrefab(root);
		// The root survives scene loads, so ControllerSystem.instance and the local player outlive
		// a LoadLevel.
		Object.DontDestroyOnLoad(root);
		ControllerSystem controller = root.AddComponent<ControllerSystem>();
		GameObject player = Make("Player", root);
		// The player child carries the collider and the PhotonView that ApplyDamage looks up and
		// that SetActivePlayer tags.
		player.AddComponent<Collider>();
		player.AddComponent<PhotonView>();
		controller.playerController = player.AddComponent<PlayerController>();
		controller.playerController.FPController = player.AddComponent<vp_FPController>();
		controller.playerController.animator = player.AddComponent<Animator>();
		TPSCamera camera = Add<TPSCamera>("TPSCamera", player);
		camera.transform.localPosition = new Vector3(0, 1, 0);
		camera.player = controller.playerController;
		camera.mCamera = camera.gameObject.AddComponent<Camera>();
		camera.fpsCamera = Add<Camera>("FPSCamera", player);
		camera.weaponCamera = Make("WeaponCamera", camera.fpsCamera.gameObject);
		camera.fpsShowName = camera.gameObject.AddComponent<UIShowName>();
		// Both name components sit on the TPS camera's object.
		camera.tpsShowName = camera.gameObject.AddComponent<UIShowName>();
		controller.spectatorCamera = Add<Camera>("SpectatorCamera", root).gameObject;
		return root;
	}
}
