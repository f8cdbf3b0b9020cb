/*
 * Drives the game's components from a console. Setup clears every static store that a previous run
 * could leave, registers the two scenes and the "Controller" prefab, connects the local player,
 * loads the scene and runs one frame. Main then reads commands line by line, echoes each one and
 * passes it to Execute, printing an exception's message instead of stopping. Execute steps frames,
 * fakes remote players and their RPCs, clicks, text and input axes, or calls a method by
 * reflection. After each stepped frame and each command, Report prints only what has changed since
 * the last report.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

/// <summary>The start: does the host's part (scenes, frames, clicks, keys, network events and time) and takes typed commands.</summary>
public static class Program
{
	/// <summary>
	/// When true, wait sleeps for one frame's length of wall time after each frame it steps; Main
	/// turns it on and Setup leaves it as it is.
	/// </summary>
	public static bool realTime;
	/// <summary>
	/// Last text reported for each widget, null while the widget is inactive, so Report prints a
	/// widget only when this changes.
	/// </summary>
	static readonly Dictionary<UIWidget, string> shown = new Dictionary<UIWidget, string>();
	/// <summary>
	/// Number of entries of PhotonNetwork.sent that Report has already printed.
	/// </summary>
	static int reported;
	static string playerState;

	public static void Main(string[] args)
	{
		realTime = true;
		// The first argument without a leading -- names the scene, Game by default; --join passes
		// Host to Connect, so the local player joins Host's room instead of creating its own.
		Setup(args.FirstOrDefault(a => !a.StartsWith("--")) ?? "Game", args.Contains("--join"));
		string line;
		// Runs until standard input ends; a failing command is printed and the loop goes on.
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			try
			{
				Execute(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	/// <summary>Registers the scenes, puts the local player "Player" in a room (its master, or a joiner of the room of "Host"), loads the scene and runs its first frame.</summary>
	public static void Setup(string scene = "Game", bool join = false)
	{
		// Every static store is reset so that Setup can run again in the same process, and Random
		// is seeded with 1 so that runs repeat.
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(1);
		CloudSystem.saved = null;
		UICamera.selectedObject = null;
		PlayGameServices.signedIn = false;
		PlayGameServices.scores.Clear();
		PlayGameServices.steps.Clear();
		PlayGameServices.unlocked.Clear();
		shown.Clear();
		reported = 0;
		playerState = "none";
		Engine.scenes["Game"] = Scenes.Game;
		Engine.scenes["Menu"] = Scenes.Menu;
		PhotonNetwork.prefabs["Controller"] = Scenes.Controller();
		PhotonNetwork.Connect("Player", join ? "Host" : null);
		Engine.LoadLevel(scene);
		// One frame runs the new scene's start-up before the first report.
		Engine.Step();
		Report();
	}

	public static void Execute(string line)
	{
		string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// rest is the raw line from the second word on and keeps its inner spacing, e.g. "type  hi
		// there" gives "hi  there".
		string rest = a.Length < 2 ? "" : line.Substring(line.IndexOf(a[1], line.IndexOf(a[0]) + a[0].Length));
		// An empty line falls to default and prints the command list.
		switch (a.Length == 0 ? "" : a[0])
		{
			case "wait":
				// Steps whole frames until the time is within a millisecond of the one asked for,
				// e.g. wait 0.1 steps 5 frames at a deltaTime of 0.02, reporting after each frame.
				for (float t = 0; t < float.Parse(a[1], CultureInfo.InvariantCulture) - 0.001f; t += Engine.deltaTime)
				{
					Engine.Step();
					Report();
					if (realTime)
						Thread.Sleep((int)(Engine.deltaTime * 1000));
				}
				break;
			case "join":
				PhotonPlayer p = PhotonNetwork.Join(a[1]);
				Console.WriteLine(p.name + " joined as player " + p.ID);
				// With a position given, the joiner also gets an avatar with a collider and a
				// PhotonView owned by that player.
				if (a.Length == 5)
				{
					var avatar = new GameObject("Avatar" + p.name);
					avatar.transform.position = new Vector3(Number(a[2]), Number(a[3]), Number(a[4]));
					avatar.AddComponent<Collider>();
					avatar.AddComponent<PhotonView>().owner = p;
				}
				break;
			case "leave":
				// Player throws InvalidOperationException for an unknown name, and Main prints the
				// error.
				PhotonNetwork.Leave(Player(a[1]));
				break;
			case "rpc":
				// Arguments after the method name are passed on as strings.
				PhotonNetwork.Receive(Player(a[1]), a[2], a.Skip(3).ToArray<object>());
				break;
			case "click":
				Engine.Find(a[1]).SendMessage("OnClick");
				break;
			case "type":
				// Only the first UIInput found gets the text, and onSubmit then runs as if the
				// text had been entered.
				UIInput input = Engine.All<UIInput>().First();
				input.value = rest;
				input.onSubmit.Invoke();
				break;
			case "input":
				// The axis name is all of rest before its last space, so it may contain spaces,
				// e.g. "input Mouse X 0.5" sets "Mouse X" to 0.5.
				Input.values[rest.Substring(0, rest.LastIndexOf(' '))] = Number(a[a.Length - 1]);
				break;
			case "move":
				// Sets the transform directly rather than going through SetPlayerPosition.
				ControllerSystem.instance.playerController.transform.position = new Vector3(Number(a[1]), Number(a[2]), Number(a[3]));
				break;
			case "pause":
				// Any word other than on sends false.
				Engine.Broadcast("OnApplicationPause", a[1] == "on");
				break;
			case "call":
				Call(a[1], a.Skip(2).ToArray());
				break;
			default:
				Console.WriteLine("commands: wait S, join NAME [X Y Z], leave NAME, rpc NAME METHOD ARGS, click OBJECT, type TEXT, input NAME VALUE, move X Y Z, pause on|off, call TYPE.METHOD ARGS");
				break;
		}
		// Reports again after every command, including commands that step no frames.
		Report();
	}

	/// <summary>
	/// Invariant culture, so the decimal separator is a dot whatever the machine's locale.
	/// </summary>
	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static PhotonPlayer Player(string name)
	{
		return PhotonNetwork.playerList.First(p => p.name == name);
	}

	/// <summary>A public method of the component of that type in the scene, or a static one, as the game's screens would call it.</summary>
	static void Call(string target, string[] args)
	{
		// The type name is everything before the last dot, e.g. RoundSystem.OnSetNextMap gives the
		// type RoundSystem and the method OnSetNextMap.
		string typeName = target.Substring(0, Math.Max(0, target.LastIndexOf('.')));
		// Looked up in the game's assembly, first as given and then with UnityEngine. in front.
		Type type = typeof(RoundSystem).Assembly.GetType(typeName) ?? typeof(RoundSystem).Assembly.GetType("UnityEngine." + typeName);
		if (type == null)
		{
			Console.WriteLine("no type for " + target);
			return;
		}
		// Only a component of exactly this type matches, not a subclass; instance methods are
		// tried only when such a component exists.
		object component = Engine.All<Component>(false).FirstOrDefault(c => c.GetType() == type);
		string methodName = target.Substring(typeName.Length + 1);
		// Overloads are tried in reflection order, and only the first one whose arguments all
		// convert is invoked.
		foreach (MethodInfo m in type.GetMethods().Where(m => m.Name == methodName && (m.IsStatic || component != null)))
		{
			ParameterInfo[] ps = m.GetParameters();
			if (args.Length > ps.Length)
				continue;
			object[] values;
			try
			{
				// Missing trailing arguments take the parameter's default value; a missing
				// required argument, or one that fails to convert, skips this overload.
				values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.IsOptional ? p.DefaultValue : throw new ArgumentException()).ToArray();
			}
			catch (Exception)
			{
				continue;
			}
			try
			{
				object result = m.Invoke(m.IsStatic ? null : component, values);
				if (m.ReturnType != typeof(void))
					Console.WriteLine("= " + result);
			}
			catch (TargetInvocationException e)
			{
				// An exception thrown inside the called method is printed in full and still ends
				// the search.
				Console.WriteLine("error: " + e.InnerException);
			}
			return;
		}
		Console.WriteLine("no method " + target + " for these arguments");
	}

	/// <summary>
	/// Turns a command word into an argument: players by name, enums by member name, transforms by
	/// object name, and clips by the keys Scenes.Sound made (e.g. Step1). Everything else goes
	/// through ChangeType with invariant culture.
	/// </summary>
	static object Convert(string text, Type type)
	{
		if (type == typeof(PhotonPlayer))
			return Player(text);
		if (type.IsEnum)
			return Enum.Parse(type, text);
		if (type == typeof(Transform))
			return Engine.Find(text).transform;
		if (type == typeof(AudioClip))
			return Scenes.clips[text];
		return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	/// <summary>Prints each visible widget whose text (or a widget's colour) changed, the local player's place and health, and the RPCs sent to remote players since the last report.</summary>
	static void Report()
	{
		string time = "[" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "] ";
		foreach (UIWidget widget in Engine.All<UIWidget>(false))
		{
			// An inactive widget counts as null, so a widget that comes back with its old text is
			// printed again; labels report their text and other widgets their colour.
			string text = !widget.gameObject.activeInHierarchy ? null : widget is UILabel ? ((UILabel)widget).text : widget.color.ToString();
			string old;
			if (shown.TryGetValue(widget, out old) && old == text)
				continue;
			shown[widget] = text;
			if (!string.IsNullOrEmpty(text))
				Console.WriteLine(time + widget.name + ": " + text.Replace("\n", " | "));
		}
		PlayerController player = Engine.All<PlayerController>().FirstOrDefault();
		// The player's state is printed only when it differs from the state printed last.
		string state = player == null ? "none" : "at " + player.transform.position + ", health " + player.health;
		if (state != playerState)
			Console.WriteLine(time + "local player: " + (playerState = state));
		// Prints only the messages after the count already reported.
		foreach (PhotonNetwork.Message message in PhotonNetwork.sent.Skip(reported))
			Console.WriteLine(time + "sent " + message);
		reported = PhotonNetwork.sent.Count;
	}
}
