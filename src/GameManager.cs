/*
 * Keeps one persistent object that drives the game's flow between the menu scene and the race
 * scenes. Start loads saved data, hides the panels, opens the main menu and loads the menu scene.
 * OnLevelWasLoaded then picks which menu to show from raceMode. raceMode is the mode now running
 * and menuMode is the mode chosen in the menus; StartSoloRace copies menuMode into raceMode before
 * loading track.sceneName, and trackId selects the track. When a race scene reports its setup is
 * complete, practice, qualifying and hot-lap sessions spawn the player's car and run a timed
 * rolling start, while LeaveRace hands other modes back to their own managers.
 */
using Prime31.ZestKit;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using UnityEngine;
using TABS.Databases.Stickers;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameManager : MonoBehaviour
{
    public delegate void EventHandler(bool state);
    /// <summary>
    /// Raised with true when a non-multiplayer race is paused and with false when it resumes;
    /// multiplayer pauses and resumes never raise it.
    /// </summary>
    public static event EventHandler OnRacePause;

    static GameManager instance;

    /// <summary>
    /// Resolved lazily by searching the loaded scenes and then cached; returns null while no
    /// GameManager exists.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameManager>();
            }
            
            return instance;
        }
    }

    /// <summary>
    /// Mode of the race now running or last run; OnLevelWasLoaded, LeaveRace, OnPause and the pause
    /// methods branch on it.
    /// </summary>
    public RaceMode raceMode;
    /// <summary>
    /// Mode picked in the menus; it selects the damage settings and the mode name, and
    /// StartSoloRace copies it into raceMode.
    /// </summary>
    public RaceMode menuMode;
    public List<trackClass> tracks;
    public trackClass ArenaTrack;
    public List<BotInfo> bots;
    public UIButton[] removeAdsBtns;
    public Texture[] textureMipmaps;    
    public Networking networking;
    public MultiplayerManager multiplayer;
    public ArenaManager arena;
    public ChampRaceManager championship;
    public GameObject championshipCheckeredFlag;
    public UIChampResults championshipResults;
    public SinglePlayerManager singlePlayer;
    public GameObject spCheckeredFlag;
    public UIspResults spResults;
    public UIspStartMenu spStartMenu;
    public Matchmaker matchmaker;
    public preferencesManager prefs;
    [HideInInspector]
    public RaceManager RaceManager;
    public UImainMenu mainmenu;
    public UIPaintshop paintshop;
    public UIRepairShop repairshop;
    public UIHUD HUD;
    public UIHUDWidgets widgets;
    public UImatchmaking matchmakingUI;
    public UIArenaMenu arenaMenu;
    public UIArenaResults arenaResults;
    public GameObject arenaCheckeredFlag;
    public UISettingsMenu settingsMenu;
    public PlayerSettings playerSettings = new PlayerSettings();
    public UIraceResults multiplayerResults;
    public GameObject multiplayerCheckeredFlag;
    public UItuning tuning;
    public UIheader header;
    public UICarsMenu carsMenu;
    public UIRaceLoading raceLoading;
    public UIpopup popup;
    public UIBuyCash buyCash;
    public UIPauseMenu pauseMenu;
	public UIGameClosed gameClosedPopup;
    public UIModeMenu modeMenu;
    public UIMenuCar menuCar;
	public GameObject networkErrorPopup;
    public GameObject helpOverlay;
	public UIRestorePopup restorePopup;
	public UIcloudSavingPopup cloudSavingPopup;
	public ObscuredBool unlockEverythingPurchased;
	public UIprocessingPurchasePopup processingPurchasePopup;
	public UIGiftPopup giftPopup;

    public UIAndroidQuitPopup quitPopup;

    /// <summary>
    /// Static, so the balance is shared across scenes; GameServices reads it for a leaderboard.
    /// </summary>
    public static ObscuredInt credits;
    [HideInInspector]
    public string fallbackPlayerName;
    private bool isMusicPlaying;

    [HideInInspector]
    public bool bannerAdsEnabled = true;

    public int SHADOW_DIST_MENU = 5;
    /// <summary>
    /// Shadow distance applied at start-up and whenever a scene other than the menu loads.
    /// </summary>
    public int SHADOW_DIST_RACE = 35;

    void Start()
    {
		// Keeps this object alive across the PhotonNetwork.LoadLevel calls that switch between the
		// menu and race scenes, so its panel references and state survive.
		DontDestroyOnLoad (gameObject);

        ZestKit.defaultEaseType = EaseType.QuadOut;
        
		ZestKit.enableBabysitter = true;

        QualitySettings.shadowDistance = SHADOW_DIST_RACE;
        QualityManager.Init();
        settingsMenu.RefreshQualityLevelDisplayed();

        VideoAds.Init();

        // In the editor the profiler sample cap is lifted; builds are capped at 60 frames per
        // second instead.
        if (Application.isEditor)
        {
            Profiler.maxNumberOfSamplesPerFrame = -1;
        }
        else
        {
            Application.targetFrameRate = 60;
        }

        Shader.WarmupAllShaders();

        // Every configured bot is forced into bot mode whatever its inspector value.
        foreach (BotInfo bot in bots)
        {
            bot.mode = VehicleMode.bot;
        }

        // Saved data is loaded before the panels are initialised and before the player name is
        // checked below.
        prefs.LoadGame();

        // The race, shop, result and popup panels start hidden; only the header is switched on
        // afterwards, and mainmenu.Open below brings up the first screen.
        multiplayer.gameObject.SetActive(false);
        arena.gameObject.SetActive(false);
        matchmaker.gameObject.SetActive(false);
        NGUITools.SetActive(paintshop.gameObject, false);
        NGUITools.SetActive(repairshop.gameObject, false);
        NGUITools.SetActive(HUD.gameObject, false);
        HUD.damageMeter.Close();
        NGUITools.SetActive(widgets.gameObject, false);
        NGUITools.SetActive(matchmakingUI.gameObject, false);
		NGUITools.SetActive (championshipResults.gameObject, false);
        NGUITools.SetActive(championshipCheckeredFlag, false);
        NGUITools.SetActive(arenaMenu.gameObject, false);
        NGUITools.SetActive(arenaResults.gameObject, false);
        NGUITools.SetActive(arenaCheckeredFlag, false);
        NGUITools.SetActive(settingsMenu.gameObject, false);
        NGUITools.SetActive(multiplayerResults.gameObject, false);
        NGUITools.SetActive(multiplayerCheckeredFlag, false);
        NGUITools.SetActive(carsMenu.gameObject, false);
        NGUITools.SetActive(tuning.gameObject, false);
        NGUITools.SetActive(raceLoading.gameObject, false);
        NGUITools.SetActive(popup.gameObject, false);
        NGUITools.SetActive(buyCash.gameObject, false);
        NGUITools.SetActive(pauseMenu.gameObject, false);
		NGUITools.SetActive(networkErrorPopup, false);
        NGUITools.SetActive(modeMenu.gameObject, false);
        NGUITools.SetActive(spCheckeredFlag, false);
        NGUITools.SetActive(spResults.gameObject, false);
        NGUITools.SetActive(spStartMenu.gameObject, false);
        NGUITools.SetActive(helpOverlay, false);
		NGUITools.SetActive (restorePopup.gameObject, false);
		NGUITools.SetActive (cloudSavingPopup.gameObject, false);
		giftPopup.gameObject.SetActive (false);
		quitPopup.gameObject.SetActive (false);
        confetti.Close();

        header.gameObject.SetActive(true);

        paintshop.Init();
        settingsMenu.updateSoundEvent();
        // If no name is set at this point, fallbackPlayerName is used.
        if (playerSettings.name == string.Empty)
        {
            playerSettings.name = fallbackPlayerName;
        }
				
        mainmenu.Open();
        PlayMusic();
        // Play Games sign-in is attempted only when the game services setting is on.
        if (settingsMenu.gameServices)
        {
            GameServices.Instance.Login();
        }

        BannerAds.Init();

        header.mode = UIheader.Mode.menus;
        header.Refresh();
        // raceMode is set to inactive before the menu scene loads, so OnLevelWasLoaded opens the
        // main menu rather than the mode menu.
        raceMode = RaceMode.inactive;
        openMenuScene();
    }
    
    /// <summary>
    /// Unlocks all cars and upgrades.
    /// </summary>
	public void UnlockEverything()
    {
        // Besides cars and upgrades, this also marks every hood sticker and every track purchased,
        // enables advanced tuning, turns off banner ads and saves.
        unlockEverythingPurchased = true;

		for(int i = 0; i < VehicleDatabase.Instance.vehicles.Count; i++)
        {
			VehicleData vehicle = VehicleDatabase.Instance.vehicles[i];

			// Vehicles not yet owned get a fresh clone of their default cosmetics in the cache
			// slot with the same index, so cachedCosmetics must line up with the vehicle list;
			// owned vehicles keep their current cosmetics.
			if(!vehicle.purchased)
			{
				playerSettings.cachedCosmetics[i] = vehicle.defaults.Clone ();
			}

            vehicle.unlocked = true;
            vehicle.purchased = true;

            // Every upgrade is raised straight to its maxStage.
            foreach (Upgrade upgrade in vehicle.upgrades)
            {
                upgrade.stage = upgrade.maxStage;
            }
        }

		foreach (StickerData sticker in StickerDatabase.Instance.hoods)
        {
            sticker.purchased = true;
        }

        advancedTuningUnlocked = true;

        // The tuning screen is refreshed only while it is showing, so it does not keep displaying
        // the locked state.
        if (tuning.gameObject.activeInHierarchy)
        {
            tuning.Refresh();
        }

        foreach (trackClass track in tracks)
        {
            track.purchased = true;
        }

        BannerAds.DeactivateAllAdvertisements();

        // Saved last, after all flags are set.
        prefs.SaveGame();
    }

	/// <summary>
	/// Uses the fixed index 8 for the vehicle list, the cosmetics cache slot and SetVehicleById:
	/// the vehicle is marked purchased, its cache slot is reset to a clone of its defaults and it
	/// becomes the selected car before the cars menu is told.
	/// </summary>
	public void OnPrototypeCarPurchased()
	{
		VehicleData vehicle = VehicleDatabase.Instance.vehicles[8];
		
		vehicle.purchased = true;
		
		playerSettings.cachedCosmetics[8] = vehicle.defaults.Clone ();

		playerSettings.SetVehicleById (8);
		// save the game data immediately
		prefs.SaveGame();
				
		carsMenu.OnPrototypeCarPurchased();
	}
	
	/// <summary>
	/// Called by the cash panel in the garage screen.
	/// </summary>
    public void OnBuyDollarsButton()
    {
        buyCash.Open();
    }

    /// <summary>
    /// Coroutine, so it must be run with StartCoroutine: it plays the coin sound, waits on
    /// Yielders.Get(2), stops the coins and then plays the cash register sound.
    /// </summary>
    public IEnumerator BuyCashAudioSequence()
    {
        AudioController.Play("Coins27");
        yield return Yielders.Get(2);
        AudioController.Stop("Coins27");
        AudioController.Play("Cash Register");
    }

    /// <summary>
    /// The static race-setup event is subscribed while enabled and released in OnDisable, so a
    /// disabled or destroyed manager is not called back.
    /// </summary>
    void OnEnable()
    {
        RaceManager.onRaceSetupComplete += onRaceSetupComplete;
    }

    void OnDisable()
    {
        RaceManager.onRaceSetupComplete -= onRaceSetupComplete;
    }

    /// <summary>
    /// Runs when a race scene finishes setting up. Demo races are handed to DemoRace. Every other
    /// mode swaps the menu car for the HUD and sets eight empty result slots, and only practice,
    /// qualifying and hot-lap sessions spawn a car here.
    /// </summary>
    void onRaceSetupComplete()
    {
        if (raceMode == RaceMode.demo)
        {
            DemoRace.Init();
            return;
        }
    
        menuCar.Close();
        HUD.Open();

        multiplayerResults.SetEmptySlots(8);

        if (raceMode == RaceMode.qualify || raceMode == RaceMode.practice || raceMode == RaceMode.hotLap)
        {
            // Each solo mode picks its HUD widgets, grid slot and start delay: qualifying and hot
            // lap use slot 3 and a delay of 3, and practice uses slot 9 and no delay.
            float delay = 0;
            switch (raceMode)
            {
                case RaceMode.qualify:
                    HUD.widgets.OpenQualifying();
                    playerSettings.gridId = 3;
                    delay = 3;
                    break;
                case RaceMode.practice:
                    HUD.widgets.OpenPractice();
                    playerSettings.gridId = 9;
                    delay = 0;
                    break;
                case RaceMode.hotLap:
                    HUD.widgets.OpenHotLap();
                    playerSettings.gridId = 3;
                    delay = 3;
                    break;
            }

            // The player's car is built from playerSettings and placed on the spawn point for the
            // chosen grid slot.
            soloVehicle = VehicleFactory.CreateVehicle(playerSettings);

            Transform spawn = RaceManager.Instance.GetSpawnPoint(playerSettings.gridId);
            soloVehicle.transform.position = spawn.position;
            soloVehicle.transform.rotation = spawn.rotation;

            HUD.damageMeter.Close();

            // Qualifying and hot lap begin under AI control and get the green flag after delay +
            // 2, which is 5 for both; practice is driven by the player from the start.
            switch (raceMode)
            {
                case RaceMode.qualify:
                case RaceMode.hotLap:
                    soloVehicle.GetComponent<VehicleController>().SwitchControlToAI();
                    StartCoroutine("GreenFlag", delay+2);
                    break;
                case RaceMode.practice:
                    soloVehicle.GetComponent<VehicleController>().SwitchControlToPlayer();
                    break;
            }

            AudioController.Stop("Air Wrench B");
            AudioController.Play("start and idle short");

            // After the loading screen is closed with the mode's delay, RollingStart is started by
            // name, which lets LeaveSoloRace cancel it with StopCoroutine("RollingStart").
            raceLoading.Close(delay, () =>
            {
                StartCoroutine("RollingStart");
            });
        }
    }

    public UIConfettiController confetti;

    /// <summary>
    /// Unlocks advanced tuning on both this manager and playerSettings, then saves.
    /// </summary>
    public void unlockAdvancedTuning()
	{
        advancedTuningUnlocked = true;
		playerSettings.advancedTuningUnlocked = true;
		prefs.SaveGame();
	}

    /// <summary>
    /// NonSerialized, so Unity keeps no inspector value for it; it is set at run time by
    /// UnlockEverything and unlockAdvancedTuning.
    /// </summary>
    [System.NonSerialized]
    public bool advancedTuningUnlocked;
    public int advancedTuningPrice;
    /// <summary>
    /// Car spawned for the current practice, qualifying or hot-lap session; RollingStart reads it.
    /// </summary>
    public GameObject soloVehicle;

    void OnLevelWasLoaded(int sceneId)
    {
        // Resets the time scale because PauseRace sets it to 0; without this, a scene loaded from
        // the pause menu would start frozen.
        Time.timeScale = 1.0f;
        // On returning to the menu scene, in-race panels are closed, vehicle caches are cleared, a
        // banner ad may show on slow devices, menu music restarts and a menu is reopened based on
        // the mode just left.
        if (Application.loadedLevelName == "menu")
        {
            if (HUD.gameObject.activeInHierarchy)
            {
                HUD.Close();
            }

            if (pauseMenu.gameObject.activeInHierarchy)
            {
                pauseMenu.Close();
            }

			if(gameClosedPopup.gameObject.activeInHierarchy)
			{
				gameClosedPopup.Close();
			}

            VehicleDatabase.Instance.ClearCaches();

            if(bannerAdsEnabled && Device.IsSlow)
            {
                BannerAds.ShowBannerAd();
            }

            header.mode = UIheader.Mode.menus;


            PlayMusic();
            confetti.Close();
            // Inactive, qualifying and demo runs return to the main menu, and the other listed
            // modes return to the mode menu; a mode not listed here opens no menu.
            switch(raceMode)
            {
                case RaceMode.inactive:
                case RaceMode.qualify:
                case RaceMode.demo:
                    mainmenu.Open();
                    break;

                case RaceMode.multiplayer:
				case RaceMode.arena:
				case RaceMode.champ:
				case RaceMode.singleplayer:
                case RaceMode.practice:
                case RaceMode.hotLap:
                    modeMenu.Open();
                    break;
            }

            menuCar.Init();

            DemoRace.Load();
        }
        else
        {
            // Race scenes use the race shadow distance.
            QualitySettings.shadowDistance = SHADOW_DIST_RACE;
        }

        // Runs after every scene load, menu or race, to free assets the previous scene left
        // unused.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Sets raceMode to multiplayer and clears menuMode to inactive, so the damage lookups fall
    /// through to the track's own values; the scene load waits for the loading screen's callback.
    /// </summary>
    public void LoadMultiplayerTrack()
    {
        Resources.UnloadUnusedAssets();

        raceMode = RaceMode.multiplayer;
        menuMode = RaceMode.inactive;

        raceLoading.Open(false, 0, () =>
        {
            matchmakingUI.Close();
            PhotonNetwork.LoadLevel(track.sceneName);
        });
    }

    /// <summary>
    /// Sends the leave request to whichever handler owns the running mode; solo sessions go back to
    /// the menu scene directly, and any other mode only logs a warning.
    /// </summary>
    public void LeaveRace()
    {
        if (raceMode == RaceMode.practice
            || raceMode == RaceMode.qualify
            || raceMode == RaceMode.hotLap
		)
        {
            LeaveSoloRace();
        }
        else if (raceMode == RaceMode.arena)
        {
            arena.Exit();
        }
		else if (raceMode == RaceMode.champ)
		{
			championship.LeaveRace();
		}
        else if (raceMode == RaceMode.multiplayer)
        {
            multiplayer.LeaveRace();
        }
        else if (raceMode == RaceMode.singleplayer)
        {
            singlePlayer.LeaveRace();
        }
        else
        {
            Debug.LogWarning("raceMode not wired-in!");
        }
    }

    public void openMenuScene()
    {
        PhotonNetwork.LoadLevel("menu");
    }


    /// <summary>
    /// Begins the mode chosen in the menus: menuMode becomes raceMode, the music fades over one
    /// second, and the track's scene loads from the loading screen callback.
    /// </summary>
    public void StartSoloRace()
    {
        raceMode = menuMode;
        StopMusic(1.0f);
        AudioController.Play("Air Wrench B");
        
        raceLoading.Open(false, 0, () =>
        {
            modeMenu.Close();
            PhotonNetwork.LoadLevel(track.sceneName);
        });
    }
	
    /// <summary>
    /// Two seconds after the loading screen closes, control passes to the player and the race
    /// starts; this also applies to qualifying and hot lap, which began under AI control.
    /// </summary>
    IEnumerator RollingStart()
    {
        yield return Yielders.Get(2);

        soloVehicle.GetComponent<VehicleController>().SwitchControlToPlayer();
        RaceManager.Instance.StartGame();
    }

    IEnumerator GreenFlag(float delay)
    {
        yield return Yielders.Get(delay);

        HUD.SetFlag(flagType.green);
    }

    /// <summary>
    /// Cancels a pending rolling start so the race cannot begin after the player leaves, then
    /// returns to the menu scene through the loading screen.
    /// </summary>
    public void LeaveSoloRace()
    {
        StopCoroutine("RollingStart");

        raceLoading.Open(true, 0, () => openMenuScene());

    }

    /// <summary>
    /// Starts the playlist only when settingsMenu.sound is true, settingsMenu.music is false and
    /// nothing is already playing; isMusicPlaying keeps repeated calls from restarting it.
    /// </summary>
    public void PlayMusic()
    {
        if (settingsMenu.sound && !settingsMenu.music && !isMusicPlaying)
        {
            AudioController.PlayMusicPlaylist();
            isMusicPlaying = true;
        }
    }

    /// <summary>
    /// Does nothing unless PlayMusic started the music.
    /// </summary>
    public void StopMusic(float fadeout)
    {
        if(isMusicPlaying)
        {
    	    AudioController.StopMusic(fadeout);
            isMusicPlaying = false;
        }
    }

    /// <summary>
    /// Losing focus is treated as a pause and regaining it as an unpause.
    /// </summary>
    void OnApplicationFocus(bool hasFocus)
    {
        OnPause(!hasFocus);
    }

    /// <summary>
    /// Pausing is skipped before any race, in demo and multiplayer races, and while a video ad
    /// plays; regaining focus only re-initialises video ads and does not call ResumeRace.
    /// </summary>
    void OnPause(bool paused)
    {
        if (paused)
        {
            // don't show the pause menu when first starting the app
            if (raceMode != RaceMode.inactive
                && raceMode != RaceMode.demo
                && raceMode != RaceMode.multiplayer
                && !VideoAds.isPlaying
            )
            {
                PauseRace();
            }
        }
        else
        {
            VideoAds.Init();
        }
    }

    /// <summary>
    /// Always opens the pause menu and saves; only outside multiplayer does it also freeze time and
    /// raise OnRacePause(true).
    /// </summary>
    public void PauseRace()
    {
        pauseMenu.Open();

        if (raceMode != RaceMode.multiplayer)
        {
            Time.timeScale = 0;  // pause the game

            if (OnRacePause != null)
            {
                OnRacePause(true);
            }
        }
        prefs.SaveGame();
    }

    /// <summary>
    /// Mirror of PauseRace: outside multiplayer it restores the time scale and raises
    /// OnRacePause(false), then it closes the pause menu.
    /// </summary>
    public void ResumeRace()
    {
        if (raceMode != RaceMode.multiplayer)
        {
            Time.timeScale = 1;  // restore the speed

            if (OnRacePause != null)
            {
                OnRacePause(false);
            }
        }

        pauseMenu.Close();
    }

    /// <summary>
    /// Gets the damage multiplier for the currently selected track and mode.
    /// </summary>
    public float getTrackDamageMultiplier()
    {
        // The per-track settings entry is read before the switch, so singlePlayer.trackSettings
        // must hold an entry for trackId even in modes that do not use it.
        SinglePlayerManager.trackSettingsClass settings = GameManager.Instance.singlePlayer.trackSettings[trackId];
        float damageMultiplier = 1;

        // Single-player modes read their own settings, and regulation indexes its per-difficulty
        // list by the difficulty enum's value; class events use the car's category, practice deals
        // no damage, and every other mode uses the track's value. An unmatched single-player mode
        // keeps 1.
        switch(menuMode)
        {
            case RaceMode.singleplayer:

                switch(GameManager.Instance.track.spSelectedMode)
                {
                    case SinglePlayerManager.Mode.ladder:
                        damageMultiplier = settings.ladder.damageMultiplier;
                        break;

                    case SinglePlayerManager.Mode.endurance:
                        damageMultiplier = settings.endurance.damageMultiplier;
                        break;

                    case SinglePlayerManager.Mode.regulation:
                        difficultyType difficulty = settings.regulation.Difficulty;
                        damageMultiplier = settings.regulation.perDifficultySettings[(int)difficulty].damageMultiplier;
                        break;

                    case SinglePlayerManager.Mode.classEvents:
                        damageMultiplier = GameManager.Instance.playerSettings.vehicle.category.damageMultiplier;
                        break;
                }
                break;


            case RaceMode.hotLap:
                damageMultiplier = settings.hotLap.damageMultiplier;
                break;

            case RaceMode.practice:
                damageMultiplier = 0;
                break;


            default:
                damageMultiplier = GameManager.Instance.track.damageMultiplier;
                break;
        }

        return damageMultiplier;
    }

    /// <summary>
    /// Title of the mode chosen in the menus. Modes not listed, and single-player modes that match
    /// no case, show the default; class events use the car category in upper case, so a category
    /// named Rally gives RALLY CLASS EVENT.
    /// </summary>
    public string modeName
    {
        get
        {
            string modeName = "SINGLEPLAYER RACE";

            switch(menuMode)
            {
                case RaceMode.singleplayer:
                    switch(track.spSelectedMode)
                    {
                        case SinglePlayerManager.Mode.ladder:
                            modeName = "LADDER RACE";
                            break;

                        case SinglePlayerManager.Mode.endurance:
                            modeName = "ENDURANCE RACE";
                            break;

                        case SinglePlayerManager.Mode.regulation:
                            modeName = "REGULATION RACE";
                            break;

                        case SinglePlayerManager.Mode.classEvents:
                            modeName = playerSettings.vehicle.category.name.ToUpper() + " CLASS EVENT";
                            break;
                    }
                    break;

                case RaceMode.hotLap:
                    modeName = "HOT LAP SESSION";
                    break;

                case RaceMode.practice:
                    modeName = "PRACTICE SESSION";
                    break;

                case RaceMode.multiplayer:
                    modeName = "MULTIPLAYER RACE";
                    break;

                case RaceMode.champ:
                    // Season 3, for example, reads CHAMPIONSHIP SEASON 3.
                    modeName = "CHAMPIONSHIP SEASON " + playerSettings.championshipSeason;
                    break;
                case RaceMode.arena:
                    modeName = "DESTRUCTION ARENA";
                    break;
            }

            return modeName;
        }
    }

    /// <summary>
    /// Gets the maximum damage for the currently selected track and mode.
    /// </summary>
    public float getTrackMaxDamage()
    {
        // Same lookup as getTrackDamageMultiplier but reading maxDamage: practice gives 0, an
        // unmatched single-player mode gives 1, and a trackSettings entry for trackId is needed.
        SinglePlayerManager.trackSettingsClass settings = GameManager.Instance.singlePlayer.trackSettings[trackId];
        float maxDamage = 1;

        switch(menuMode)
        {
            case RaceMode.singleplayer:

                switch(GameManager.Instance.track.spSelectedMode)
                {
                    case SinglePlayerManager.Mode.ladder:
                        maxDamage = settings.ladder.maxDamage;
                        break;

                    case SinglePlayerManager.Mode.endurance:
                        maxDamage = settings.endurance.maxDamage;
                        break;

                    case SinglePlayerManager.Mode.regulation:
                        difficultyType difficulty = settings.regulation.Difficulty;
                        maxDamage = settings.regulation.perDifficultySettings[(int)difficulty].maxDamage;
                        break;

                    case SinglePlayerManager.Mode.classEvents:
                        maxDamage = GameManager.Instance.playerSettings.vehicle.category.maxDamage;
                        break;
                }
                break;


            case RaceMode.hotLap:
                maxDamage = settings.hotLap.maxDamage;
                break;

            case RaceMode.practice:
                maxDamage = 0;
                break;

            default:
                maxDamage = GameManager.Instance.track.maxDamage;
                break;
        }

        return maxDamage;
    }

    /// <summary>
    /// These getters read the selected track, so they rely on trackId being in range.
    /// </summary>
    public float getQualifyTime()
    {
        return track.qualifyTime;
    }

    public int getMaxDrivers()
    {
        return track.maxDrivers;
    }

    public int getMinDrivers()
    {
        return track.minDrivers;
    }
    
    public float getMatchmakerTimer()
    {
        return track.matchmakerTimer;
    }
    
    /// <summary>
    /// Index into tracks for the selected track; as an auto-property it starts at 0.
    /// </summary>
    public int trackId
    {
        set;
        get;
    }

    /// <summary>
    /// Indexes the list directly, so a trackId outside tracks throws.
    /// </summary>
    public trackClass track
    {
        get
        {
            return tracks[trackId];
        }
    }
	
	/// <summary>
	/// Closes all four mode managers first and then opens only the requested one, so at most one is
	/// open; inactive and any mode without a case leave them all closed.
	/// </summary>
	public void SwitchManager(RaceMode type)
    {
        arena.close();
		championship.Close();
		multiplayer.close();
		singlePlayer.Close ();



		switch(type)
		{
			case RaceMode.arena:
				arena.open();
			break;


            case RaceMode.champ:
                championship.Open();
			break;
			

			case RaceMode.multiplayer:
				multiplayer.open();
			break;


			case RaceMode.singleplayer:
				singlePlayer.Open ();
			break; 
			
			case RaceMode.inactive:
			//nothing for now
			break;
		}
	}
}
