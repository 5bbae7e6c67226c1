// Stand-in for Photon PUN's PhotonNetwork (classic 1.x, global namespace), written for this project: the game's server is not rebuilt: one local client with an in-process room list; every answer arrives on a later frame as PUN's callbacks, sent by name to every live MonoBehaviour; while the device's network is down (the example's `network` command), connecting fails and a live connection drops.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public static class PhotonNetwork
{
	const short ErrorNoRandomMatchFound = 32760;

	static PeerState state;
	static PhotonPlayer localPlayer;
	static Room currentRoom;
	static List<Room> rooms;
	// Counts disconnections: answers still on their way from an earlier connection are dropped.
	static int session;
	static bool networkDown;

	public static PeerState connectionStateDetailed
	{
		get { return state; }
	}

	public static ConnectionState connectionState
	{
		get
		{
			if (state == PeerState.Uninitialized || state == PeerState.Disconnected)
				return ConnectionState.Disconnected;
			if (state == PeerState.ConnectingToMasterserver)
				return ConnectionState.Connecting;
			return ConnectionState.Connected;
		}
	}

	public static bool connected
	{
		get { return connectionState == ConnectionState.Connected; }
	}

	public static bool insideLobby
	{
		get { return state == PeerState.JoinedLobby; }
	}

	public static Room room
	{
		get { return state == PeerState.Joined ? currentRoom : null; }
	}

	public static PhotonPlayer player
	{
		get
		{
			if (localPlayer == null)
				localPlayer = new PhotonPlayer(true, -1, string.Empty);
			return localPlayer;
		}
	}

	public static bool isMasterClient
	{
		get { return room != null && room.master == player; }
	}

	public static bool isNonMasterClientInRoom
	{
		get { return room != null && room.master != player; }
	}

	/// <summary>The room's players, or the local player alone outside a room.</summary>
	public static PhotonPlayer[] playerList
	{
		get { return room != null ? room.players.ToArray() : new PhotonPlayer[] { player }; }
	}

	public static PhotonPlayer[] otherPlayers
	{
		get
		{
			List<PhotonPlayer> others = new List<PhotonPlayer>();
			if (room != null)
				foreach (PhotonPlayer p in room.players)
					if (!p.isLocal)
						others.Add(p);
			return others.ToArray();
		}
	}

	/// <summary>The server is in-process: no round trip.</summary>
	public static int GetPing()
	{
		return 0;
	}

	static List<Room> Rooms
	{
		get
		{
			if (rooms == null)
				rooms = new List<Room>();
			return rooms;
		}
	}

	/// <summary>Connects and enters the lobby on a later frame (OnConnectedToPhoton, then
	/// OnJoinedLobby); while the network is down, OnFailedToConnectToPhoton then OnDisconnectedFromPhoton.</summary>
	public static void ConnectUsingSettings(string gameVersion)
	{
		state = PeerState.ConnectingToMasterserver;
		Later(delegate {
			if (networkDown)
			{
				state = PeerState.Disconnected;
				Debug.Log("PhotonNetwork: no network, connection failed");
				Send("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
				Send("OnDisconnectedFromPhoton", null);
				return;
			}
			state = PeerState.ConnectedToMaster;
			Send("OnConnectedToPhoton", null);
			state = PeerState.JoinedLobby;
			Send("OnJoinedLobby", null);
		});
	}

	/// <summary>Disconnects at once (leaving any room); OnDisconnectedFromPhoton follows on a later frame.</summary>
	public static void Disconnect()
	{
		if (state == PeerState.Uninitialized || state == PeerState.Disconnected)
			return;
		if (currentRoom != null)
		{
			currentRoom.players.Remove(player);
			if (currentRoom.master == player)
				currentRoom.master = currentRoom.players.Count > 0 ? currentRoom.players[0] : null;
			if (currentRoom.players.Count == 0)
				Rooms.Remove(currentRoom);
			currentRoom = null;
			player.ID = -1;
		}
		state = PeerState.Disconnected;
		session++;
		SendLater("OnDisconnectedFromPhoton", null);
	}

	/// <summary>The device's network goes down or comes back. Going down drops a live connection as a
	/// lost one drops: OnConnectionFail, then OnDisconnectedFromPhoton.</summary>
	internal static void SetNetwork(bool up)
	{
		networkDown = !up;
		if (networkDown && connected)
		{
			Debug.Log("PhotonNetwork: network lost, connection dropped");
			Send("OnConnectionFail", DisconnectCause.DisconnectByClientTimeout);
			Disconnect();
		}
	}

	/// <summary>Joins an open, visible, not full room whose properties include the expected ones;
	/// with none, OnPhotonRandomJoinFailed(object[] { code, message }).</summary>
	public static void JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
	{
		state = PeerState.Joining;
		Later(delegate {
			foreach (Room r in Rooms)
			{
				if (r.open && r.visible && (r.maxPlayers == 0 || r.playerCount < r.maxPlayers)
					&& (expectedMaxPlayers == 0 || r.maxPlayers == expectedMaxPlayers)
					&& HasAll(r.customProperties, expectedCustomRoomProperties))
				{
					Enter(r, false);
					return;
				}
			}
			state = PeerState.JoinedLobby;
			Send("OnPhotonRandomJoinFailed", new object[] { ErrorNoRandomMatchFound, "No match found" });
		});
	}

	/// <summary>Creates the room (a null name gets a unique one) and joins it as its master client:
	/// OnCreatedRoom, then OnJoinedRoom.</summary>
	public static void CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		state = PeerState.Joining;
		Later(delegate {
			string newName = string.IsNullOrEmpty(roomName) ? Guid.NewGuid().ToString() : roomName;
			Room created = new Room(newName, roomOptions != null ? roomOptions : new RoomOptions());
			Rooms.Add(created);
			Enter(created, true);
		});
	}

	/// <summary>Loads the scene (one client: nothing to synchronise).</summary>
	public static void LoadLevel(string levelName)
	{
		Application.LoadLevel(levelName);
	}

	static bool HasAll(Hashtable properties, Hashtable expected)
	{
		if (expected != null)
			foreach (KeyValuePair<object, object> entry in expected)
				if (!object.Equals(properties[entry.Key], entry.Value))
					return false;
		return true;
	}

	static void Enter(Room r, bool created)
	{
		r.lastActorID++;
		player.ID = r.lastActorID;
		r.players.Add(player);
		if (r.master == null)
			r.master = player;
		currentRoom = r;
		state = PeerState.Joined;
		if (created)
			Send("OnCreatedRoom", null);
		Send("OnJoinedRoom", null);
	}

	/// <summary>Merges changes into target (a null value removes the key); returns a copy of the changes.</summary>
	internal static Hashtable Merge(Hashtable target, Hashtable changes)
	{
		Hashtable copy = new Hashtable();
		if (changes == null)
			return copy;
		foreach (KeyValuePair<object, object> entry in changes)
		{
			copy[entry.Key] = entry.Value;
			if (entry.Value == null)
				target.Remove(entry.Key);
			else
				target[entry.Key] = entry.Value;
		}
		return copy;
	}

	/// <summary>Runs the action on a later frame unless the client disconnected meanwhile.</summary>
	static void Later(Action action)
	{
		int current = session;
		PluginCallbacks.AfterFrames(1, delegate {
			if (current == session)
				action();
		});
	}

	internal static void SendLater(string methodName, object argument)
	{
		Later(delegate { Send(methodName, argument); });
	}

	/// <summary>Calls the named PUN callback (public or not, with no parameter or the one argument)
	/// on every live MonoBehaviour, as PUN's SendMonoMessage does.</summary>
	static void Send(string methodName, object argument)
	{
		foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
		{
			MethodInfo method = FindMethod(behaviour.GetType(), methodName);
			if (method == null)
				continue;
			int count = method.GetParameters().Length;
			if (count > 1 || (count == 1 && argument == null))
				continue;
			try
			{
				method.Invoke(behaviour, count == 0 ? null : new object[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
		}
	}

	static MethodInfo FindMethod(Type type, string methodName)
	{
		for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
		{
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				if (method.Name == methodName)
					return method;
		}
		return null;
	}
}
