using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The destruction arena's manager. The arena mode is not enabled in the menus ("until this game
/// mode is enabled"), so it only opens, closes, loads the arena track and returns to the menus.
/// </summary>
public class ArenaManager : MonoBehaviour
{
    public delegate void CarEventHandler(Transform car);
    public static event CarEventHandler OnArenaPlayerCarSpawn;

    /// <summary>
    /// Bots beside the player in an arena round (at most 7).
    /// </summary>
    public int botCount = 7;

    /// <summary>
    /// The drivers the arena lobby drew for the round.
    /// </summary>
    [System.NonSerialized]
    public List<DriverInfo> botTeams = new List<DriverInfo>();

    [System.NonSerialized]
    public List<ArenaCarController> cars = new List<ArenaCarController>();

    public void open()
    {
        gameObject.SetActive(true);
    }

    public void close()
    {
        gameObject.SetActive(false);
    }

    public void LoadScene()
    {
        GameManager.Instance.raceMode = RaceMode.arena;
        PhotonNetwork.LoadLevel(GameManager.Instance.ArenaTrack.sceneName);
    }

    /// <summary>
    /// Leaves the arena for the menus behind the loading screen.
    /// </summary>
    public void Exit()
    {
        GameManager.Instance.raceLoading.Open(true, 0, delegate() {
            close();
            GameManager.Instance.arenaResults.Close();
            GameManager.Instance.HUD.Close();
            GameManager.Instance.openMenuScene();
            GameManager.Instance.raceLoading.Close(0);
        });
    }
}
