using System.Linq;
using UnityEngine;
using Xunit;

public class ChatTests : GameTest
{
	public ChatTests()
	{
		Program.Setup();
		Run("join Bob");
	}

	static UILabel[] Lines()
	{
		return UIChat.instance.labels.Select(l => l.GetComponent<UILabel>()).ToArray();
	}

	[Fact]
	public void Chat()
	{
		Run("type hello", "wait 1", "type [b]again[/b]");
		Assert.Equal(new[] { "[3399FF]Player[-]: hello", "[3399FF]Player[-]: again" }, Lines().Select(l => l.text));
		Assert.Equal(new[] { -20f, 0f }, Lines().Select(l => l.transform.localPosition.y));
		Assert.Equal("Bob: [3399FF]Player[-]: again", Sent("PhotonOnSendChat").Last());
		Run("wait 7.1");
		Assert.Single(Lines());
		Run("wait 1");
		Assert.Empty(Lines());
		Run("input Chat 1", "wait 0.02");
		Assert.True(UIChat.instance.targetInput.isSelected);
	}

	[Fact]
	public void BadWordsAnimationsEmptyTextAndChatOff()
	{
		Run("type you SHIT");
		Assert.Equal("[3399FF]Player[-]: you ****", Lines().Single().text);
		Assert.Contains("YOUR_ACHIEVEMENT_BAD_WORD_ID", PlayGameServices.unlocked);
		PlayGameServices.unlocked.Clear();
		Run("type shit again");
		Assert.Empty(PlayGameServices.unlocked);
		Run("type #anim_3", "type");
		Assert.Equal("Bob: 3", Sent("PhotonPlayAnimation").Single());
		Assert.Equal(2, Sent("PhotonOnSendChat").Length);
		PlayerPrefsSystem.SetBool("Chat", false);
		EventSystem.Dispatch("SaveSettings");
		Run("type hi");
		Assert.Equal(2, Lines().Length);
	}

	[Fact]
	public void FriendRequests()
	{
		Run("call RoundSystem.OnSendAddFriends Bob");
		Assert.Equal("Bob: 1", Sent("PhotonOnSendAddFriends").Single());
		Run("rpc Bob PhotonOnSendAddFriends 2");
		Assert.Equal(new[] { "Bob Wants to add you as a friend. Add it?", "No", "Yes" }, new[] { Text("PopUpText"), Text("PopUpButton1"), Text("PopUpButton2") });
		Run("click PopUpButton2");
		Assert.Null(Text("PopUpText"));
		Assert.Equal("Bob", PlayerPrefs.GetString("Friends"));
		Assert.Contains("YOUR_ACHIEVEMENT_COMPANION_ID", PlayGameServices.unlocked);
		Assert.Equal("Bob: True, 1", Sent("PhotonOnSendAnswerAddFriends").Single());
		UIPlayers.waitAnswerPlayers.Add("Bob");
		Run("rpc Bob PhotonOnSendAnswerAddFriends false 2");
		Assert.Equal("Bob Rejected friendship", Text("MainStatus"));
		Assert.Contains("Bob", UIPlayers.ignorePlayers);
		Assert.Empty(UIPlayers.waitAnswerPlayers);
		PlayerPrefs.DeleteAll();
		Run("rpc Bob PhotonOnSendAnswerAddFriends true 2");
		Assert.Equal("Bob Confirmed friendship", Text("MainStatus"));
		Assert.Equal("Bob", PlayerPrefs.GetString("Friends"));
	}
}
