/*
 * Sets up and shows the single-player pre-race menu. open assigns the bots' vehicles (random
 * within the track's category for class events, their defaults otherwise) and swaps the player
 * into a vehicle of that category if needed. It then draws eight distinct random bots, puts the
 * player at their grid position, fills the slots, saves and shows the menu. OnRaceButton opens the
 * loading screen and loads the track scene from its callback, while Escape or OnHomeButton returns
 * to the mode menu.
 */
using UnityEngine;
using System.Linq;


public class UIspStartMenu : MonoBehaviour {



    public GameManager gm;

    public UILabel headingLabel;

    public UIplayerSlot[] playerItems;

    public UILabel countdownLabel;

    public float countdown = 10;

    /// <summary>
    /// Picks a random entry from the bot list; integer Random.Range excludes its upper bound, so
    /// the index always stays within the list.
    /// </summary>
    DriverInfo randomBot {
        get {
            return GameManager.Instance.bots[UnityEngine.Random.Range(0, GameManager.Instance.bots.Count)];
        }
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            bool buyCashEnabled = GameManager.Instance.buyCash.gameObject.activeInHierarchy;
            bool raceLoadEnabled = GameManager.Instance.raceLoading.gameObject.activeInHierarchy;

            // Escape is ignored while the buy-cash or race-loading screen is active.
            if (!buyCashEnabled && !raceLoadEnabled) {
                OnHomeButton();


            }
        }

    }



    public void close() {
        NGUITools.SetActive(this.gameObject, false);
    }

    public void open() {
        GameManager.Instance.SwitchManager(RaceMode.singleplayer);

        bool isClassEvent = GameManager.Instance.track.spSelectedMode == SinglePlayerManager.Mode.classEvents;
        var category = GameManager.Instance.track.spSelectedCategory;
        var vehicleIds = VehicleDatabase.Instance.GetAllVehicleIdsInCategory(category);

        if (isClassEvent) {

            //Bot Class Override
            foreach (var bot in GameManager.Instance.bots) {

                // Each bot gets an independent random vehicle from the category, so two bots can
                // end up with the same vehicle.
                var randomID = UnityEngine.Random.Range(0, vehicleIds.Count);

                bot.vehicleId = vehicleIds[randomID];

            }

            //Player Class Override
            SinglePlayerManager.Instance.playerVehicleIdBeforeClassEventsOverride = GameManager.Instance.playerSettings.vehicleId;

            // The player's vehicle id is stored before any change; if the current vehicle is
            // outside the event's category, it is replaced.
            var inWrongClass = GameManager.Instance.playerSettings.vehicle.category!=category;


            if (inWrongClass) {

                // FindLastIndex gives the position of the last purchased vehicle of that category
                // in the database list, or -1 when there is none; that position is passed on as
                // the vehicle id.
                var bestLegalVehicleId = VehicleDatabase.Instance.vehicles.FindLastIndex(
                    x => x.purchased && x.category == category);

                Debug.Log("bestLegalVehicleId = " + bestLegalVehicleId);

                GameManager.Instance.playerSettings.SetVehicleById(bestLegalVehicleId);
            }

        }

        // Outside class events, each bot goes back to its default vehicle.
        if (!isClassEvent) {
            //Return bots to normal
            foreach (var bot in GameManager.Instance.bots) {
                bot.vehicleId = bot.defaultVehicleId;
            }
        }

        var fieldOfDrivers = GameManager.Instance.singlePlayer.racers;
        fieldOfDrivers.Clear();



        // Draws eight bots and re-draws any that is already in the field, so no bot appears twice.
        for (int fieldPos = 0; fieldPos < 8; fieldPos++) {

            var racer = randomBot;
            while (fieldOfDrivers.Contains(racer)) {
                racer=randomBot;
            }
            fieldOfDrivers.Add(racer);
        }

        // playerGridPos is 1-based, so grid position 3 replaces index 2 with the player's
        // settings; gridIds are then 1 to 8 in list order.
        fieldOfDrivers[GameManager.Instance.singlePlayer.playerGridPos-1]=GameManager.Instance.playerSettings;
        for (int i=0; i<8; i++) {
            GameManager.Instance.singlePlayer.racers[i].gridId=i+1;
        }

        // Slow devices show only racer 0 and the player and clear the rest.
        if (Device.IsSlow) {
            // Populate quick-view menu
            playerItems[0].FillSlot(GameManager.Instance.singlePlayer.racers[0], 0);
            // The second quick-view slot shows the player's entry; slots 2 to 7 are cleared.
            var playerDriver = GameManager.Instance.singlePlayer.racers[GameManager.Instance.singlePlayer.playerGridPos-1];
            playerItems[1].FillSlot(playerDriver, 1);
            for (int clearPos = 2; clearPos < 8; clearPos++) {
                playerItems[clearPos].Clear();
            }
        }
        else {
            // Populate standard menu
            for (int fieldPos=0; fieldPos<8; fieldPos++) {
                var currentRacer=GameManager.Instance.singlePlayer.racers[fieldPos];
                playerItems[fieldPos].FillSlot(currentRacer, fieldPos);
            }
        }

        // Saves after the bot and player vehicle changes, then refreshes the header.
        GameManager.Instance.prefs.SaveGame();
        GameManager.Instance.header.Refresh();

        headingLabel.text = GameManager.Instance.modeName;

        gameObject.SetActive(true);
    }

    public void OnRaceButton() {
        GameManager.Instance.raceMode = RaceMode.singleplayer;

        // The callback passed to the loading screen closes this menu, stops the music, starts the
        // engine sound and loads the track scene.
        GameManager.Instance.raceLoading.Open(false, 0, () => {
            close();
            GameManager.Instance.StopMusic(3);
            AudioController.Play("start and idle");

            PhotonNetwork.LoadLevel(GameManager.Instance.track.sceneName);

            
        });

    }

    public void OnHomeButton(){
        GameManager.Instance.modeMenu.Open();
        close();
        GameManager.Instance.singlePlayer.Close();
    }



}
