// Stand-in for Photon PUN's PhotonPlayer (classic 1.x, global namespace), written for this project: a player of the room, with its custom properties.
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PhotonPlayer
{
	public string name;
	public readonly bool isLocal;
	Hashtable properties = new Hashtable();

	public PhotonPlayer(bool isLocal, int actorID, string name)
	{
		this.isLocal = isLocal;
		ID = actorID;
		this.name = name;
	}

	/// <summary>The actor number in the room (-1 outside a room).</summary>
	public int ID { get; internal set; }

	public Hashtable customProperties
	{
		get { return properties; }
	}

	/// <summary>Merges the given properties (a null value removes a key); inside a room
	/// OnPhotonPlayerPropertiesChanged(object[] { player, changes }) follows on a later frame.</summary>
	public void SetCustomProperties(Hashtable propertiesToSet)
	{
		Hashtable changes = PhotonNetwork.Merge(properties, propertiesToSet);
		if (PhotonNetwork.room != null && PhotonNetwork.room.players.Contains(this))
			PhotonNetwork.SendLater("OnPhotonPlayerPropertiesChanged", new object[] { this, changes });
	}
}
