using UnityEngine;

/// <summary>
/// The connection to the Photon server used by multiplayer. A failed or lost connection shows the
/// lobby's network error (the lobby ignores it while hidden).
/// </summary>
public class Networking : MonoBehaviour
{
    public string gameVersion = "1.0";

    public void connectToNetwork()
    {
        PhotonNetwork.ConnectUsingSettings(gameVersion);
    }

    void OnFailedToConnectToPhoton()
    {
        Debug.Log("failed to connect to the multiplayer server");
        GameManager.Instance.matchmakingUI.SetAsNoConnection();
    }

    void OnDisconnectedFromPhoton()
    {
        GameManager.Instance.matchmakingUI.SetAsNoConnection();
    }
}
