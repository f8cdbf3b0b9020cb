/*
 * Exercises player-side systems in the default scene: the pooled sound manager, the third-person
 * camera and its attack, trigger zones and small UI helpers. The constructor calls Program.Setup
 * with no scene, and each test drives time and input through Run, then inspects components found
 * through Engine. Sound object names end in a number after the clip name, such as Shot0 or Step1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	public PlayerTests()
	{
		Program.Setup();
	}

	static AudioSource Source(string clip)
	{
		// Single fails the test unless exactly one source holds the clip, so a duplicated pooled
		// source would show up here.
		return Engine.All<AudioSource>(false).Single(s => s.clip.name == clip);
	}

	[Fact]
	public void Sound()
	{
		// Playing Shot on FireButton must parent the sound object to that button and name it after
		// the clip.
		Run("call qSoundManager.Play Shot FireButton");
		AudioSource shot = Source("Shot0");
		Assert.True(shot.isPlaying);
		Assert.Equal("SoundObject Shot0", shot.name);
		Assert.Same(Engine.Find("FireButton").transform, shot.transform.parent);
		// About a second later the finished shot's object is deactivated.
		Run("wait 1.02");
		Assert.False(shot.gameObject.activeSelf);
		Run("call qSoundManager.Play Shot 0 1 false 2", "wait 0.52");
		Assert.False(shot.gameObject.activeSelf);
		Run("call qSoundManager.Play Shot false", "call qSoundManager.Play Music 0.5 0.8 true", "wait 0.5");
		Assert.True(shot.isPlaying);
		Assert.Equal(0.8f, Source("Music0").volume, 3);
		// The music has played 0.5 plus 1.5 = 2 seconds before the pause, and the second spent
		// paused must not advance it, so it reads about 2 after UnPause.
		Run("wait 1.5", "call qSoundManager.Pause Music", "wait 1", "call qSoundManager.UnPause Music");
		Assert.Equal(2, Source("Music0").time, 1);
		Run("wait 1", "call qSoundManager.Stop Music");
		// Stop must both halt the music and deactivate its object.
		Assert.Equal(new[] { false, false }, new[] { Source("Music0").isPlaying, Source("Music0").gameObject.activeSelf });
		Run("call qSoundManager.SetGlobalVolume 0.5");
		Assert.Equal(0.5f, AudioListener.volume);
		// Console output is captured to check the messages for adding a clip name that already
		// exists and for playing one that does not.
		var output = new System.IO.StringWriter();
		System.IO.TextWriter console = System.Console.Out;
		System.Console.SetOut(output);
		Run("call qSoundManager.AddSoundList Shot Music0", "call qSoundManager.Play Bang false");
		System.Console.SetOut(console);
		Assert.Contains("'Shot' exists", output.ToString());
		Assert.Contains("'Bang'such element not found", output.ToString());
		// The object stays inactive while the component is added, so DontDestroyThis is set before
		// the component wakes; it must then survive loading Game.
		var kept = new GameObject("KeptSoundManager");
		kept.SetActive(false);
		qSoundManager manager = kept.AddComponent<qSoundManager>();
		manager.DontDestroyThis = true;
		kept.SetActive(true);
		Application.LoadLevel("Game");
		Run("wait 0.02");
		Assert.Contains(manager, Engine.All<qSoundManager>());
	}

	[Fact]
	public void PoolReusesAnObjectOnlyForTheSameClip()
	{
		// Six plays of Step spaced 0.62 seconds apart must leave exactly two sources, Step0 and
		// Step1.
		for (int i = 0; i < 6; i++)
			Run("call qSoundManager.Play Step false", "wait 0.62");
		AudioSource[] sources = Engine.All<AudioSource>(false).ToArray();
		Assert.Equal(new[] { "Step0", "Step1" }, sources.Select(s => s.clip.name).OrderBy(n => n));
	}

	[Fact]
	public void PauseAndUnpauseWithFade()
	{
		// The music has played 1 second when the 1-second fade-out starts, so halfway through the
		// fade its volume is about 0.5.
		Run("call qSoundManager.Play Music false", "wait 1", "call qSoundManager.Pause Music 1", "wait 0.5");
		AudioSource music = Source("Music0");
		Assert.Equal(0.5f, music.volume, 1);
		// Once the fade has finished, the source must be paused.
		Run("wait 0.52");
		Assert.False(music.isPlaying);
		// Time reads about 2.5: 1 second of play, plus the 1-second fade-out, plus 0.5 seconds
		// after the fading UnPause.
		Run("call qSoundManager.UnPause Music 1 1", "wait 0.5");
		Assert.True(music.isPlaying);
		Assert.Equal(0.5f, music.volume, 1);
		Assert.Equal(2.5f, music.time, 1);
	}

	[Fact]
	public void ThirdPersonCamera()
	{
		// With Bob at 2,1,3, the attack must send him exactly one Damage of 25; the next test puts
		// him at 2,1,5, where the same attack sends none.
		Run("join Bob 2 1 3", "wait 0.02", "call EventSystem.Dispatch TPSCameraAttack");
		Assert.Equal("Bob: 25", Sent("Damage").Single());
		TPSCamera camera = Engine.All<TPSCamera>().Single();
		Assert.True(camera.fpsCamera.enabled);
		// With TPSCamera on and Skybox off, SaveSettings must enable the main camera, disable the
		// first-person camera, hide the weapon camera and clear to a solid color.
		PlayerPrefsSystem.SetBool("TPSCamera", true);
		PlayerPrefsSystem.SetBool("Skybox", false);
		Run("call EventSystem.Dispatch SaveSettings");
		Assert.Equal(new[] { true, false, false }, new[] { camera.mCamera.enabled, camera.fpsCamera.enabled, camera.weaponCamera.activeSelf });
		Assert.Equal(CameraClearFlags.Color, camera.mCamera.clearFlags);
		// A mouse-Y input of -0.1 must pitch the camera to 0.4 degrees about x.
		Run("wait 0.12", "input Mouse Y -0.1", "wait 0.02");
		Assert.Equal(0.4f, camera.transform.eulerAngles.x, 3);
		for (int i = 0; i < 10; i++)
			Run("input Mouse Y 1", "wait 0.02");
		Assert.Equal(-25f, camera.transform.eulerAngles.x);
	}

	[Fact]
	public void AttackBeyondDistanceMisses()
	{
		Run("join Bob 2 1 5", "wait 0.02", "call EventSystem.Dispatch TPSCameraAttack");
		Assert.Empty(Sent("Damage"));
	}

	[Fact]
	public void TriggerZones()
	{
		PlayerController player = ControllerSystem.instance.playerController;
		// Both moves end at z = 10 instead of the z given, and only the second also costs 10
		// health.
		Run("move 20 0 0", "wait 0.02");
		Assert.Equal(new Vector3(20, 0, 10), player.transform.position);
		Run("move 30 0 0.5", "wait 0.02");
		Assert.Equal(new Vector3(30, 0, 10), player.transform.position);
		Assert.Equal(90, player.health);
	}

	[Fact]
	public void TriggerEnteredByAnotherTag()
	{
		PlayerController player = ControllerSystem.instance.playerController;
		// Tagged Killer, the player keeps position and health, both after moving to 30,0,0 and
		// after Bob joins at 20,0,0.
		player.tag = "Killer";
		Run("move 30 0 0", "join Bob 20 0 0", "wait 0.02");
		Assert.Equal(new Vector3(30, 0, 0), player.transform.position);
		Assert.Equal(100, player.health);
	}

	[Fact]
	public void UIHelpers()
	{
		// Text returns null once the label is inactive, so the message is gone just after its one
		// second.
		Run("call UIMainStatus.ShowText Hello 1");
		Assert.Equal("Hello", Text("MainStatus"));
		Run("wait 1.02");
		Assert.Null(Text("MainStatus"));
		UIWidget button = Engine.Find("FireButton").GetComponent<UIWidget>();
		// Entering the fire button fades the green channel: about 0.5 after 0.1 seconds and pure
		// red after about 0.22.
		Run("call UIButtonFireColor.OnButtonEnter", "wait 0.1");
		Assert.Equal(0.5f, button.color.g, 1);
		Run("wait 0.12");
		Assert.Equal(Color.red, button.color);
		Run("call UIButtonFireColor.OnButtonExit", "wait 0.22");
		Assert.Equal(Color.white, button.color);
		// Disabling the component partway through the effect must leave the button white.
		Run("call UIButtonFireColor.OnButtonEnter", "wait 0.22", "call UIButtonFireColor.set_enabled false", "wait 0.22");
		Assert.Equal(Color.white, button.color);
		// TeamColor drops the bold tags and replaces the name's own color with the Red team color.
		Assert.Equal("[FF3300]Bob[-]", UIColor.TeamColor("[b][00FF00]Bob[-][/b]", UIColor.tColor.Red));
		Run("call MessageGameSystem.OnSendMessage Welcome");
		Assert.Equal("Welcome", PlayerPrefs.GetString("MessageGame"));
	}
}
