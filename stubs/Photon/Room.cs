// Stand-in for Photon PUN's Room (classic 1.x, global namespace), written for this project: a room of the in-process room list, with its players and custom properties.
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class Room
{
	internal List<PhotonPlayer> players = new List<PhotonPlayer>();
	internal PhotonPlayer master;
	internal int lastActorID;
	Hashtable properties = new Hashtable();

	internal Room(string roomName, RoomOptions options)
	{
		name = roomName;
		open = options.isOpen;
		visible = options.isVisible;
		maxPlayers = options.maxPlayers;
		PhotonNetwork.Merge(properties, options.customRoomProperties);
	}

	public string name { get; private set; }

	public bool open { get; set; }

	public bool visible { get; set; }

	/// <summary>0 means no limit.</summary>
	public int maxPlayers { get; set; }

	public int playerCount
	{
		get { return players.Count; }
	}

	public Hashtable customProperties
	{
		get { return properties; }
	}
}
