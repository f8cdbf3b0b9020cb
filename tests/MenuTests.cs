/*
 * Drives the menu scene through cloud save and load and the Play Games hooks, then checks label
 * text, stored preferences and console output. The constructor sets up the Menu scene before each
 * test. Each test sets preferences, types clicks and waits through Run, and reads the results
 * back. Tests never run in parallel, so swapping Console.Out for a StringWriter cannot collide
 * with another test.
 */
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	public MenuTests()
	{
		Program.Setup("Menu");
	}

	[Fact]
	public void CloudSaveAndLoad()
	{
		PlayerPrefsSystem.SetPlayerName("Ann");
		PlayerPrefsSystem.SetKicks(4);
		ObscuredPrefs.SetBool("Purchased1@10", true);
		ObscuredPrefs.SetInt("SelectStore0", 3);
		DropItemSystem.instance.SaveDropItem(new[] { "7", "9" }.ToList());
		// Cancelling the confirmation with PopUpButton2 must leave nothing in CloudSystem.saved.
		Run("click Save", "click PopUpButton2");
		Assert.Null(CloudSystem.saved);
		Run("click Save");
		Assert.Equal("Do you really want to save the game", Text("PopUpText"));
		Run("click PopUpButton1");
		Assert.Equal("Saving...", Text("MainStatus"));
		// Read as UTF-8, the saved bytes must not hold the player name as plain text.
		Assert.DoesNotContain("Ann", System.Text.Encoding.UTF8.GetString(CloudSystem.saved));
		// Clearing local prefs before loading proves that every value checked below came back from
		// the cloud save.
		PlayerPrefs.DeleteAll();
		Run("click Load", "click PopUpButton1");
		Assert.Equal("Please wait...", Text("PopUpText"));
		// SelectStore1 was never set, so it reads -1 after the load, and the two drop items come
		// back joined as 7|9.
		Assert.Equal(new object[] { "Ann", 4, true, 3, -1, "7|9" }, new object[] { PlayerPrefsSystem.GetPlayerName(), PlayerPrefsSystem.GetKicks(),
			ObscuredPrefs.GetBool("Purchased1@10"), ObscuredPrefs.GetInt("SelectStore0"), ObscuredPrefs.GetInt("SelectStore1"), PlayerPrefs.GetString("DropItem") });
		DropItemSystem menu = DropItemSystem.instance;
		// A short wait after loading must replace the DropItemSystem instance that was captured
		// before it.
		Run("wait 0.02");
		Assert.NotSame(menu, DropItemSystem.instance);
	}

	[Fact]
	public void CloudLoadWithNothingSaved()
	{
		// Statistics is hidden first so the test can see it shown again once the not-found popup
		// closes, about two seconds later.
		Engine.Find("Statistics").SetActive(false);
		Run("click Load", "click PopUpButton1");
		Assert.Equal("Saving not found", Text("PopUpText"));
		Run("wait 2.02");
		Assert.Null(Text("PopUpText"));
		Assert.True(Engine.Find("Statistics").activeSelf);
	}

	[Fact]
	public void GooglePlayServices()
	{
		PlayerPrefsSystem.SetKills(7);
		// Reloading Menu with seven kills stored must report 7 to the kills leaderboard.
		Application.LoadLevel("Menu");
		Run("wait 0.04");
		Assert.Equal(7, PlayGameServices.scores["YOUR_LEADERBOARD_KILLS_ID"]);
		// Console output is captured so the Achievements and Leaderboards clicks can be checked by
		// the text they print.
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		Run("call GooglePlayServices.OnSignIn", "click Achievements", "click Leaderboards");
		Console.SetOut(console);
		Assert.True(PlayGameServices.signedIn);
		Assert.Contains("achievements screen", output.ToString());
		Assert.Contains("leaderboards screen", output.ToString());
	}
}
