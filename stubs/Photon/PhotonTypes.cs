// Stand-in for Photon PUN's small types (RoomOptions, TypedLobby, PeerState, ConnectionState, DisconnectCause; classic 1.x, global namespace), written for this project.
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class RoomOptions
{
	public bool isVisible = true;
	public bool isOpen = true;
	/// <summary>0 means no limit.</summary>
	public byte maxPlayers;
	public Hashtable customRoomProperties;
	public string[] customRoomPropertiesForLobby;
}

public class TypedLobby
{
}

/// <summary>The client's detailed state (PhotonNetwork.connectionStateDetailed).</summary>
public enum PeerState
{
	Uninitialized,
	ConnectingToMasterserver,
	ConnectedToMaster,
	JoinedLobby,
	Joining,
	Joined,
	Disconnected
}

public enum ConnectionState
{
	Disconnected,
	Connecting,
	Connected
}

public enum DisconnectCause
{
	ExceptionOnConnect = 1023,
	DisconnectByClientTimeout = 1040
}
