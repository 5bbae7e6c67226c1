using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs an online race: spawns the player, the other players of the room and the bots that fill
/// the empty grid slots, stages the start, and when the player finishes shows the results, pays
/// the lap bonuses and the prize and counts a win on the track.
/// </summary>
public class MultiplayerManager : MonoBehaviour
{
    /// <summary>
    /// Prizes by finishing place for one track: prizes[0] is the winner's.
    /// </summary>
    [System.Serializable]
    public class trackPrizesClass
    {
        public int[] prizes = new int[0];
    }

    /// <summary>
    /// Indexed like GameManager.tracks.
    /// </summary>
    public List<trackPrizesClass> cashPrizes = new List<trackPrizesClass>();

    /// <summary>
    /// Bonus paid for each lap by the standing at its end: lapBonusCash[0] for leading.
    /// </summary>
    public int[] lapBonusCash = new int[0];

    [System.NonSerialized]
    public GameObject playerCar;

    [System.NonSerialized]
    public RaceManager raceManager;

    // True from the race setup until the player leaves; a lost connection meanwhile closes the game.
    bool inRace;

    // grid slot -> the car spawned there
    Dictionary<int, VehicleController> cars = new Dictionary<int, VehicleController>();

    List<DriverInfo> _bots;

    static GameManager gm { get { return GameManager.Instance; } }

    /// <summary>
    /// The bots that fill the grid, indexed by grid slot - 1 (eight of them): the game's bots in
    /// order, so every client of a room fills a slot with the same bot.
    /// </summary>
    public List<DriverInfo> bots
    {
        get
        {
            if (_bots == null)
            {
                _bots = new List<DriverInfo>(8);
                for (int i = 0; i < 8; i++)
                {
                    _bots.Add(gm.bots[i]);
                }
            }
            return _bots;
        }
    }

    public void open()
    {
        gameObject.SetActive(true);

        foreach (BotInfo bot in bots)
        {
            bot.vehicleId = bot.defaultVehicleId;
        }

        RaceManager.onRaceSetupComplete += onRaceSetupComplete;
        VehicleController.OnDriverFinished += OnDriverFinished;
    }

    public void close()
    {
        StopAllCoroutines();
        inRace = false;

        RaceManager.onRaceSetupComplete -= onRaceSetupComplete;
        VehicleController.OnDriverFinished -= OnDriverFinished;

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Prize for a 1-based finishing place on a track.
    /// </summary>
    public int GetCashPrize(int standing, int trackId)
    {
        int[] prizes = cashPrizes[trackId].prizes;
        return prizes[standing - 1];
    }

    public int GetLapBonusCash(int lapStanding)
    {
        return lapBonusCash[lapStanding - 1];
    }

    /// <summary>
    /// Every lap's bonus plus the prize for the place at the last lap (the finish).
    /// </summary>
    public int GetTotalCashPrize(List<int> lapStandings)
    {
        int total = 0;

        foreach (int lapStanding in lapStandings)
        {
            total += GetLapBonusCash(lapStanding);
        }

        if (lapStandings.Count > 0)
        {
            total += GetCashPrize(lapStandings[lapStandings.Count - 1], gm.trackId);
        }

        return total;
    }

    /// <summary>
    /// The size of the grid the lobby shows: the players plus bots, at most 8. Slow devices get
    /// one bot only when the player is alone.
    /// </summary>
    int GetGridSize(int players)
    {
        int additionalBots;
        if (Device.IsSlow)
        {
            additionalBots = (players < 2) ? 1 : 0;
        }
        else
        {
            additionalBots = gm.track.maxBots;
        }

        return Mathf.Min(8, players + additionalBots);
    }

    void onRaceSetupComplete()
    {
        if (gm.raceMode != RaceMode.multiplayer)
        {
            return;
        }

        // hide banner ads on slow devices
        if (gm.bannerAdsEnabled && Device.IsSlow)
        {
            BannerAds.DestroyBannerAd();
        }

        raceManager = RaceManager.Instance;
        raceManager.laps = gm.track.laps;
        cars.Clear();
        inRace = true;

        PhotonPlayer[] players = PhotonNetwork.playerList;
        List<int> playerSlots = new List<int>();

        PlayerSettings ps = gm.playerSettings;
        ps.gridId = PhotonNetwork.player.LoadGridId();
        playerCar = Spawn(ps);
        playerSlots.Add(ps.gridId);

        foreach (PhotonPlayer other in PhotonNetwork.otherPlayers)
        {
            DriverInfo driver = other.LoadDriverData();
            Spawn(driver);
            playerSlots.Add(driver.gridId);
        }

        // Bots take the slots after the players, as the lobby showed them.
        int gridSize = GetGridSize(players.Length);
        for (int i = players.Length; i < gridSize; i++)
        {
            if (playerSlots.Contains(i + 1))
            {
                continue;
            }

            DriverInfo bot = bots[i];
            bot.mode = VehicleMode.bot;
            bot.gridId = i + 1;
            Spawn(bot);
        }

        gm.HUD.Setup();

        StartCoroutine(playerCar.GetComponent<VehicleController>().playerBeginSequence());
    }

    GameObject Spawn(DriverInfo driver)
    {
        GameObject car = VehicleFactory.CreateVehicle(driver);
        Transform spawn = raceManager.GetSpawnPoint(driver.gridId);
        car.transform.position = spawn.position;
        car.transform.rotation = spawn.rotation;
        cars[driver.gridId] = car.GetComponent<VehicleController>();
        return car;
    }

    void OnDriverFinished(RacerInfo racer)
    {
        if (racer.driver != gm.playerSettings)
        {
            gm.multiplayerResults.AddIfActive(racer);
            return;
        }

        if (racer.DQ)
        {
            return;
        }

        StopAllCoroutines();

        // The last lap standing is the finishing place, 1 being first.
        int standing = racer.lapStandings[racer.lapStandings.Count - 1];

        playerCar.GetComponent<VehicleController>().SwitchControlToAI();
        gm.HUD.FadeOut();

        int prize = GetTotalCashPrize(racer.lapStandings);
        GameManager.credits += prize;
        Debug.Log("multiplayer race finished " + standing + ", prize $" + prize);

        gm.playerSettings.points += Prizes.GetPoints(racer.lapStandings);
        gm.playerSettings.races++;

        // The win is counted before the results open, so their banner shows the new count.
        if (standing == 1)
        {
            AddWin(gm.playerSettings, gm.trackId);
            Prizes.CheckForWinPrizes();
        }

        gm.multiplayerCheckeredFlag.SetActive(true);
        gm.multiplayerResults.Open(standing, racer.lapStandings);

        gm.prefs.SaveGame();
        gm.header.Refresh();
    }

    static void AddWin(DriverInfo driver, int trackId)
    {
        switch (trackId)
        {
            case 0: driver.mpWinsTrack1++; break;
            case 1: driver.mpWinsTrack2++; break;
            case 2: driver.mpWinsTrack3++; break;
            case 3: driver.mpWinsTrack4++; break;
            case 4: driver.mpWinsTrack5++; break;
            case 5: driver.mpWinsTrack6++; break;
        }
    }

    /// <summary>
    /// A player who left the room drops out of the race.
    /// </summary>
    void OnPhotonPlayerDisconnected(PhotonPlayer other)
    {
        if (!inRace)
        {
            return;
        }

        int gridId = other.LoadGridId();
        VehicleController car;
        if (cars.TryGetValue(gridId, out car))
        {
            car.racer.DNF = true;
            car.HideCar();
            gm.HUD.widgets.minimap.RemoveCar(gridId);
            gm.HUD.widgets.standings.RemoveCar(gridId);
        }
    }

    /// <summary>
    /// The connection was lost during the race: the game-closed popup offers the way out.
    /// </summary>
    void OnDisconnectedFromPhoton()
    {
        if (inRace)
        {
            inRace = false;
            gm.gameClosedPopup.Open();
        }
    }

    /// <summary>
    /// Leaves the room and goes back to the mode menu behind the loading screen.
    /// </summary>
    public void LeaveRace()
    {
        inRace = false;
        StopAllCoroutines();

        if (PhotonNetwork.connected)
        {
            PhotonNetwork.Disconnect();
        }

        gm.raceLoading.Open(true, 0, delegate() {
            close();
            playerCar = null;
            gm.multiplayerResults.Close();
            gm.multiplayerCheckeredFlag.SetActive(false);
            gm.gameClosedPopup.Close();
            gm.HUD.Close();
            gm.openMenuScene();
            gm.raceLoading.Close(0, null);
        });
    }
}
