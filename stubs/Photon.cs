// Stand-in for Photon Unity Networking (the game's server is not rebuilt): one room in this process with the
// local player and the remote players that the start adds. What goes to remote players is kept in PhotonNetwork.sent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public enum PhotonTargets
{
	All,
	Others,
	MasterClient
}

public class PhotonMessageInfo
{
	public PhotonPlayer sender;
	public double timestamp;
}

public class CustomProperties
{
	public string name;
	public Hashtable customProperties = new Hashtable();

	public void SetCustomProperties(Hashtable properties)
	{
		foreach (DictionaryEntry e in properties)
			customProperties[e.Key] = e.Value;
	}
}

public class Room : CustomProperties
{
}

public class PhotonPlayer : CustomProperties
{
	public int ID;

	public bool isMasterClient { get { return PhotonNetwork.masterClient == this; } }

	public static PhotonPlayer Find(int ID)
	{
		return PhotonNetwork.playerList.FirstOrDefault(p => p.ID == ID);
	}
}

public class PhotonView : Photon.MonoBehaviour
{
	/// <summary>None for a view of the scene, which the master client owns.</summary>
	public PhotonPlayer owner;

	public bool isMine { get { return owner == null ? PhotonNetwork.isMasterClient : owner == PhotonNetwork.player; } }

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		foreach (PhotonPlayer p in PhotonNetwork.playerList.OrderBy(p => p == PhotonNetwork.player))
			if (target == PhotonTargets.All || (target == PhotonTargets.Others ? p != PhotonNetwork.player : p.isMasterClient))
				RPC(methodName, p, parameters);
	}

	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		if (targetPlayer == PhotonNetwork.player)
			Receive(PhotonNetwork.player, methodName, parameters);
		else
			PhotonNetwork.sent.Add(new PhotonNetwork.Message { to = targetPlayer, method = methodName, parameters = parameters });
	}

	internal MethodInfo Find(string methodName, out Component target)
	{
		foreach (Component c in gameObject.components)
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.Name == methodName && m.IsDefined(typeof(RPCAttribute)))
				{
					target = c;
					return m;
				}
		target = null;
		return null;
	}

	/// <summary>Runs the [RPC] method, with PhotonMessageInfo where it takes one and text converted to the parameter types.</summary>
	internal void Receive(PhotonPlayer sender, string methodName, object[] parameters)
	{
		Component target;
		MethodInfo m = Find(methodName, out target);
		var info = new PhotonMessageInfo { sender = sender, timestamp = PhotonNetwork.time };
		object[] args = m.GetParameters().Select((p, i) => p.ParameterType == typeof(PhotonMessageInfo) ? info
			: i >= parameters.Length ? p.DefaultValue
			: parameters[i] is string && p.ParameterType != typeof(string) ? Convert.ChangeType(parameters[i], p.ParameterType, CultureInfo.InvariantCulture)
			: parameters[i]).ToArray();
		Engine.Run(target, m, args);
	}
}

public static class PhotonNetwork
{
	public class Message
	{
		public PhotonPlayer to;
		public string method;
		public object[] parameters;

		public override string ToString() { return "to " + to.name + ": " + method + "(" + string.Join(", ", parameters) + ")"; }
	}

	public class NetworkingPeer
	{
		public void SendOutgoingCommands() { }
	}

	static readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	static readonly List<PhotonView> instantiated = new List<PhotonView>();
	public static readonly List<Message> sent = new List<Message>();
	public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
	public static PhotonPlayer player, masterClient;
	public static Room room;
	public static bool connected, isMessageQueueRunning = true;
	/// <summary>The round trip to the server in milliseconds, as the start states it.</summary>
	public static int ping;

	public static bool isMasterClient { get { return masterClient == player; } }
	public static PhotonPlayer[] playerList { get { return players.ToArray(); } }
	public static double time { get { return Time.time; } }

	public static int GetPing()
	{
		return ping;
	}

	/// <summary>The start's part: the local player connects and creates the room, or joins the one of masterName.</summary>
	public static void Connect(string localName, string masterName)
	{
		players.Clear();
		sent.Clear();
		instantiated.Clear();
		connected = true;
		room = new Room { name = "Room" };
		masterClient = masterName == null ? null : Add(masterName);
		player = Add(localName);
		masterClient = masterClient ?? player;
	}

	static PhotonPlayer Add(string name)
	{
		var p = new PhotonPlayer { name = name, ID = players.Count == 0 ? 1 : players.Max(q => q.ID) + 1 };
		players.Add(p);
		return p;
	}

	/// <summary>The start's part: a remote player enters the room.</summary>
	public static PhotonPlayer Join(string name)
	{
		PhotonPlayer p = Add(name);
		Engine.Broadcast("OnPhotonPlayerConnected", p);
		return p;
	}

	/// <summary>The start's part: a remote player leaves; where it was the master, the next player takes over.</summary>
	public static void Leave(PhotonPlayer p)
	{
		players.Remove(p);
		if (p == masterClient)
		{
			masterClient = players.OrderBy(q => q.ID).First();
			Engine.Broadcast("OnMasterClientSwitched", masterClient);
		}
		Engine.Broadcast("OnPhotonPlayerDisconnected", p);
	}

	/// <summary>The start's part: an RPC from a remote player, run on the view that has the method.</summary>
	public static void Receive(PhotonPlayer sender, string methodName, object[] parameters)
	{
		Component target;
		Engine.All<PhotonView>().First(v => v.Find(methodName, out target) != null).Receive(sender, methodName, parameters);
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		var go = (GameObject)UnityEngine.Object.Instantiate(prefabs[prefabName], position, rotation);
		foreach (PhotonView view in go.Tree().SelectMany(g => g.components.OfType<PhotonView>()))
		{
			view.owner = player;
			instantiated.Add(view);
		}
		return go;
	}

	public static bool CloseConnection(PhotonPlayer kickPlayer)
	{
		if (!isMasterClient || kickPlayer == player || !players.Contains(kickPlayer))
			return false;
		Leave(kickPlayer);
		return true;
	}

	public static void RemoveRPCs(PhotonPlayer targetPlayer)
	{
	}

	public static void DestroyPlayerObjects(PhotonPlayer targetPlayer)
	{
		foreach (PhotonView view in instantiated.Where(v => v.owner == targetPlayer).ToList())
		{
			instantiated.Remove(view);
			UnityEngine.Object.Destroy(view.gameObject);
		}
	}

	public static void LoadLevel(string levelName)
	{
		Application.LoadLevel(levelName);
	}

	public static void LeaveRoom()
	{
		room = null;
		players.RemoveAll(p => p != player);
		masterClient = player;
	}
}
