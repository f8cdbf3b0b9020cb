using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program as its Main does, without standard input, and types the commands.</summary>
public abstract class GameTest
{
	protected static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Program.Execute(line);
	}

	protected static string Text(string name)
	{
		GameObject go = Engine.Find(name);
		return go.activeInHierarchy ? go.GetComponent<UILabel>().text : null;
	}

	protected static string[] Sent(string method)
	{
		return PhotonNetwork.sent.Where(m => m.method == method).Select(m => m.to.name + ": " + string.Join(", ", m.parameters)).ToArray();
	}

	protected static RoundSystem.Team Team(string name)
	{
		return PhotonCustomValue.GetTeam(PhotonNetwork.playerList.First(p => p.name == name));
	}
}
