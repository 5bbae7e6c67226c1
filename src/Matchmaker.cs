using UnityEngine;
using System.Collections;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Finds the lobby a room: joins an open room racing the same track and tier, or creates one.
/// The room counts down from the track's matchmaker time; then the master client closes it, the
/// empty grid slots fill with bots and the track loads.
/// </summary>
public class Matchmaker : MonoBehaviour
{
    /// <summary>
    /// Seconds left before the race starts; 0 when not counting down.
    /// </summary>
    [System.NonSerialized]
    public float roomCountdown;

    static GameManager gm { get { return GameManager.Instance; } }

    public void Open()
    {
        gameObject.SetActive(true);
        roomCountdown = 0;

        if (PhotonNetwork.insideLobby || PhotonNetwork.connectionStateDetailed == PeerState.ConnectedToMaster)
        {
            JoinRoom();
        }
        else
        {
            // The room is looked for once the connection is up (OnJoinedLobby).
            gm.networking.connectToNetwork();
        }
    }

    public void Close()
    {
        StopAllCoroutines();
        roomCountdown = 0;
        gameObject.SetActive(false);
    }

    void OnJoinedLobby()
    {
        JoinRoom();
    }

    void OnConnectedToMaster()
    {
        JoinRoom();
    }

    /// <summary>
    /// Rooms are matched by the track and by the tier: the class of the player's car.
    /// </summary>
    Hashtable roomProperties
    {
        get
        {
            Hashtable properties = new Hashtable();
            properties[PhotonExtensions.TIER] = gm.playerSettings.vehicle.categoryId;
            properties[PhotonExtensions.TRACK] = gm.trackId;
            return properties;
        }
    }

    void JoinRoom()
    {
        PhotonNetwork.player.SaveDriverData(gm.playerSettings);
        PhotonNetwork.JoinRandomRoom(roomProperties, (byte)gm.getMaxDrivers());
    }

    void OnPhotonRandomJoinFailed()
    {
        RoomOptions options = new RoomOptions();
        options.maxPlayers = (byte)gm.getMaxDrivers();
        options.customRoomProperties = roomProperties;
        options.customRoomPropertiesForLobby = new string[] { PhotonExtensions.TIER, PhotonExtensions.TRACK };
        PhotonNetwork.CreateRoom(null, options, null);
    }

    void OnPhotonCreateRoomFailed()
    {
        gm.matchmakingUI.SetAsNoConnection();
    }

    void OnJoinedRoom()
    {
        PhotonNetwork.player.SaveGridId(FreeGridId());
        gm.matchmakingUI.UpdateList();
        StartCoroutine("RoomCountdown");
    }

    /// <summary>
    /// The lowest grid slot no other player in the room holds.
    /// </summary>
    int FreeGridId()
    {
        int gridId = 1;
        bool taken = true;

        while (taken)
        {
            taken = false;
            foreach (PhotonPlayer other in PhotonNetwork.otherPlayers)
            {
                if (other.LoadGridId() == gridId)
                {
                    taken = true;
                    gridId++;
                    break;
                }
            }
        }

        return gridId;
    }

    IEnumerator RoomCountdown()
    {
        roomCountdown = gm.getMatchmakerTimer();

        while (roomCountdown > 0)
        {
            gm.matchmakingUI.UpdateList();
            yield return null;
            roomCountdown -= Time.deltaTime;
        }

        roomCountdown = 0;

        // The master client closes the room; the others start when they see it closed.
        if (PhotonNetwork.isMasterClient)
        {
            PhotonNetwork.room.open = false;
        }

        while (PhotonNetwork.room != null && PhotonNetwork.room.open)
        {
            yield return null;
        }

        if (PhotonNetwork.room == null)
        {
            yield break;
        }

        // The multiplayer manager holds the bots that fill the closed room's empty slots.
        gm.SwitchManager(RaceMode.multiplayer);
        gm.matchmakingUI.UpdateList();
        gm.matchmakingUI.ClearCountdown();
        gm.LoadMultiplayerTrack();
        Close();
    }
}
