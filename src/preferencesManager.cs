/*
 * Saves and restores the game's progress, settings and vehicle looks using Unity PlayerPrefs and
 * the anti-cheat ObscuredPrefs store. The values go into the vehicle and sticker databases, the
 * GameManager singleton and the shared player settings. LoadGame runs LoadFromPrefs, which reads
 * each stored value and forces a set of starting unlocks. It also migrates an older save once
 * through LoadFromDeprecatedKeys_pre20, and on a first run it seeds starting values and writes
 * them straight back with SaveToPrefs. SaveGame writes the same keys and then calls the cloud
 * saver. Load and save must agree on every key name and index suffix, because each list entry is
 * stored under its list position.
 */
using System.Collections.Generic;
using UnityEngine;
using TABS.Databases.Stickers;
using CodeStage.AntiCheat.ObscuredTypes;

public class preferencesManager : MonoBehaviour
{


	public GameManager gm;
	/// <summary>
	/// Called by SaveGame after the local prefs have been written.
	/// </summary>
	public CloudSaver cloud;

    /// <summary>
    /// Set during LoadFromPrefs when the first-run marker key reads 0. Because the flag is OR-ed
    /// in, a true value set before loading is kept.
    /// </summary>
    public bool    firstRun { get; set;   }

    /// <summary>
    /// Resolved through the GameManager singleton on every access, so it refers to whatever
    /// settings object GameManager holds at that moment.
    /// </summary>
    private PlayerSettings playerSettings 
    {
        get { return GameManager.Instance.playerSettings; }
    }

    /// <summary>
    /// Local prefs are written before CloudSaver.Save runs. The first-run path in LoadFromPrefs
    /// calls SaveToPrefs on its own and so skips the cloud step.
    /// </summary>
    public void SaveGame()
    {
        SaveToPrefs();
        cloud.Save();
    }

    /// <summary>
    /// Restores only from local prefs. Nothing here reads from the cloud saver.
    /// </summary>
    public void LoadGame()
    {
        LoadFromPrefs();
    }

    private void LoadFromPrefs()
    {

        // A missing key reads as 0, so a device with no save counts as a first run. The first-run
        // block near the end writes 1 to this key so later loads skip it.
        firstRun |= PlayerPrefs.GetInt("DF5D9") == 0;


        // vehicles and cosmetics are walked with the same index, so cachedCosmetics needs at least
        // one entry per vehicle. Entry i holds the look of vehicle i.
        List<VehicleData> vehicles = VehicleDatabase.Instance.vehicles;
        List<CosmeticData> cosmetics = playerSettings.cachedCosmetics;

        for (int i = 0; i < vehicles.Count; i++)
        {
            VehicleData curVehicle = vehicles[i];
            CosmeticData curCosmetics = cosmetics[i];

            // A vehicle with no stored flags reads as neither purchased nor unlocked. The forced
            // unlocks and first-run block below then set up the starting garage.
            curVehicle.purchased = ObscuredPrefs.GetBool("vehicle_purchased" + i);
            curVehicle.unlocked = ObscuredPrefs.GetBool("vehicle_unlocked" + i);

            // Only purchased vehicles get their saved look, upgrades, tuning and panel health
            // back. Any other vehicle is reset to its defaults.
            if (curVehicle.purchased)
            {
                curCosmetics.bodyColorId = ObscuredPrefs.GetInt("vehicle_colorId" + i);
                curCosmetics.hoodStickerId = ObscuredPrefs.GetInt("vehicle_hoodStickerId" + i);

                curCosmetics.number.aNum = ObscuredPrefs.GetInt("vehicle_raceNumber_aNum" + i);
                curCosmetics.number.bNum = ObscuredPrefs.GetInt("vehicle_raceNumber_bNum" + i);
                curCosmetics.number.cNum = ObscuredPrefs.GetInt("vehicle_raceNumber_cNum" + i);
                curCosmetics.number.fillId = ObscuredPrefs.GetInt("vehicle_raceNumber_fillId" + i);
                curCosmetics.number.innerId = ObscuredPrefs.GetInt("vehicle_raceNumber_innerId" + i);
                curCosmetics.number.outerId = ObscuredPrefs.GetInt("vehicle_raceNumber_outerId" + i);

                // The upgrades array is indexed by the UpgradeType value cast to int, so its order
                // must follow that enum.
                curVehicle.upgrades[(int)UpgradeType.engine].stage = ObscuredPrefs.GetInt("vehicle_upgrades_engineStage" + i);
                curVehicle.upgrades[(int)UpgradeType.tires].stage = ObscuredPrefs.GetInt("vehicle_upgrades_tiresStage" + i);
                curVehicle.upgrades[(int)UpgradeType.weight].stage = ObscuredPrefs.GetInt("vehicle_upgrades_weightStage" + i);

                // Each key joins the slider index and the vehicle index as text. For example,
                // slider 2 of vehicle 3 reads vehicle_adv_slider_upper23. SaveToPrefs builds the
                // same names.
                for (int a = 0; a < curVehicle.advTuningSlidersValues.Length; a++)
                {
                    curVehicle.advTuningSlidersValues[a].x = ObscuredPrefs.GetFloat("vehicle_adv_slider_upper" + a + i);
                    curVehicle.advTuningSlidersValues[a].y = ObscuredPrefs.GetFloat("vehicle_adv_slider_lower" + a + i);
                }

                for (int b = 0; b < curVehicle.damageSettings.Count; b++)
                {
                    // Panel health keys follow the same pattern: the panel index, then the vehicle
                    // index.
                    curVehicle.damageSettings[b].cachedHealth = ObscuredPrefs.GetFloat("vehicle_panel_health" + b + i);
                }

            } else {

                // Replaces the list entry itself rather than editing it, so curCosmetics no longer
                // points at what the list now holds.
                cosmetics[i] = curVehicle.defaults.Clone();

                for (int a = 0; a < curVehicle.advTuningSlidersValues.Length; a++ )
                {
                    // An unowned vehicle has both ends of every slider set to 0.5.
                    curVehicle.advTuningSlidersValues[a].x = 0.5f;
                    curVehicle.advTuningSlidersValues[a].y = 0.5f;
                }

                foreach(var info in curVehicle.damageSettings)
                {
                    info.Reset();
                }

            }
        }

        List<VehicleCategoryData> classes = VehicleDatabase.Instance.categories;

        for (int j = 0; j < classes.Count; j++)
        {
            // Event wins per category are keyed by the category's position in
            // VehicleDatabase.categories.
            classes[j].cachedEventWins = ObscuredPrefs.GetInt("vehicleCatagories_classEventWins" + j);
        }

        //Global Vars
        GameManager.credits     = ObscuredPrefs.GetInt("8D7B4");

        // The credits key holds the balance minus 22204729 (see SaveToPrefs), so the offset is
        // added back. A balance of 500 is stored as -22204229 and reads back as 500. On a first
        // run the key is absent, so credits stay 0.
        if (!firstRun)
        {
            GameManager.credits += 22204729;
        }


        // A negative balance is clamped to 0, matching the clamp SaveToPrefs applies before
        // writing.
        if (GameManager.credits < 0)
        {

            GameManager.credits = 0;

        }

        // Kept in a local so the pre-2.0 migration below can remap it before SetVehicleById runs
        // at the end.
        var savedVehicleId = PlayerPrefs.GetInt("1D2FF");

        GameManager.Instance.advancedTuningUnlocked = PlayerPrefsPlus.GetBool    ("8D8B8");

        playerSettings.mpWinsTrack1      = PlayerPrefs.GetInt     ("1D2FD");
        playerSettings.mpWinsTrack2      = PlayerPrefs.GetInt     ("DDD2E");
        playerSettings.mpWinsTrack3      = PlayerPrefs.GetInt     ("AD331");
        playerSettings.mpWinsTrack4      = PlayerPrefs.GetInt     ("AAEEE");
        playerSettings.mpWinsTrack5      = PlayerPrefs.GetInt     ("AAEDE");
        playerSettings.mpWinsTrack6      = PlayerPrefs.GetInt     ("AAEAA");
        playerSettings.arenaLevel        = PlayerPrefs.GetInt     ("E44AA");
        playerSettings.points2013        = PlayerPrefs.GetInt     ("111AA");
        playerSettings.points2014        = PlayerPrefs.GetInt     ("151CC");
        playerSettings.points2015        = ObscuredPrefs.GetInt   ("points2015");

        playerSettings.races             = PlayerPrefs.GetInt     ("111FD");
        playerSettings.name              = PlayerPrefs.GetString  ("122FE");

        GameManager.Instance.fallbackPlayerName = PlayerPrefs.GetString("EEAA6");

        playerSettings.arenaET           = PlayerPrefs.GetFloat   ("8380D");
        playerSettings.championshipSeason= PlayerPrefs.GetInt     ("8DDDD");
        GameManager.Instance.championship.round = PlayerPrefs.GetInt     ("EEE1D");
        // Enum settings are stored as their int values and cast back here.
        GameManager.Instance.HUD.widgets.widget = (widgetType)PlayerPrefs.GetInt     ("F3E2C");
        GameManager.Instance.HUD.camID   = PlayerPrefs.GetInt     ("DD21A");

        GameManager.Instance.prefs.cloud.isEnabled        = PlayerPrefsPlus.GetBool    ("83CCB");
        GameManager.Instance.bannerAdsEnabled = PlayerPrefsPlus.GetBool ("3AADE");

        // Read here and acted on further down, after the forced unlocks, where UnlockEverything is
        // called when this is true.
        GameManager.Instance.unlockEverythingPurchased = ObscuredPrefs.GetBool("unlockEverything");


        UISettingsMenu sMenu = GameManager.Instance.settingsMenu;
        
        sMenu.gasPedalActive         = PlayerPrefsPlus.GetBool    ("8830D");
        sMenu.controlScheme          = (controlscheme)PlayerPrefs.GetInt     ("D26EE");
        sMenu.sound                  = PlayerPrefsPlus.GetBool    ("99EAC");
        sMenu.music                  = PlayerPrefsPlus.GetBool    ("99EAD");
        sMenu.reverseLookback        = PlayerPrefsPlus.GetBool    ("99EBB");
        sMenu.gameServices           = PlayerPrefsPlus.GetBool    ("83ABB");
        // The tilt value is read raw and may still be on the old scale until the migration step
        // below converts it.
        float loadedTilt               = PlayerPrefs.GetFloat   ("AA290");

        //v2.0.2: Migrate tilt sensitivity value
        bool tiltMigrated = ObscuredPrefs.GetBool("v202");
        // The flag is written before the conversion, so the conversion happens once. Later loads
        // treat the stored slider value as already converted.
        if (!tiltMigrated)
        {
            ObscuredPrefs.SetBool("v202", true);
            loadedTilt = sMenu.GetMigratedTiltSensitivitySliderValue(loadedTilt);
        }

        sMenu.tiltSteeringSlider.value = loadedTilt;
        // A missing touch key falls back to 0.8. A first run later overrides both sliders with its
        // own values.
        sMenu.touchSteeringSlider.value = (ObscuredPrefs.HasKey("touchSteeringSlider")) ? ObscuredPrefs.GetFloat("touchSteeringSlider") : 0.8f;

        // Track flags, levels and hot-lap times are keyed by the track's index in
        // GameManager.tracks.
        for (int i = 0; i < GameManager.Instance.tracks.Count;i ++ )
        {

            GameManager.Instance.tracks[i].purchased   = PlayerPrefsPlus.GetBool    ("11AAE"+i.ToString());
            GameManager.Instance.tracks[i].ladderLevel = PlayerPrefs.GetInt     ("33CBB"+i.ToString());
            GameManager.Instance.tracks[i].enduranceLevel = PlayerPrefs.GetInt   ("33CAA" + i.ToString());
            GameManager.Instance.tracks[i].hotLapBestTime = PlayerPrefs.GetFloat ("33AAA" + i.ToString());

        }

		var n = 0;
		// Hood ownership is keyed by enumeration order, using the same counter as SaveToPrefs.
		// Reordering the hoods list would move ownership onto other stickers.
		foreach (var item in StickerDatabase.Instance.hoods)
		{
			item.purchased = ObscuredPrefs.GetBool("sponsor_hood_" + n++);
		}

        for(int i = 0; i < GameManager.Instance.bots.Count; i ++)
        {

          // A stored 0, which is also what a missing key returns, counts as no data and leaves the
          // bot's existing value in place. So a stat that was really saved as 0 is not restored as
          // 0.
          if(ObscuredPrefs.GetInt("botPoints2015"+i.ToString())!=00)
            GameManager.Instance.bots[i].points2015          = ObscuredPrefs.GetInt("botPoints2015" + i.ToString());
          if(PlayerPrefs.GetInt("83ABC"+i.ToString())!=00)
            GameManager.Instance.bots[i].mpWinsTrack1      = PlayerPrefs.GetInt("83ABC" +i.ToString());
          if(PlayerPrefs.GetInt("E9EEE"+i.ToString())!=00)
            GameManager.Instance.bots[i].mpWinsTrack2      = PlayerPrefs.GetInt("E9EEE" + i.ToString());
          if(PlayerPrefs.GetInt("11AAA"+i.ToString())!=00)
            GameManager.Instance.bots[i].mpWinsTrack3      = PlayerPrefs.GetInt("11AAA" + i.ToString());
          if(PlayerPrefs.GetInt("8380A"+i.ToString())!=00)
            GameManager.Instance.bots[i].mpWinsTrack4      = PlayerPrefs.GetInt("8380A" + i.ToString());
          if(PlayerPrefs.GetInt("838BB"+i.ToString())!=00)
            GameManager.Instance.bots[i].mpWinsTrack5      = PlayerPrefs.GetInt("838BB" + i.ToString());
          if(PlayerPrefs.GetInt("838CC"+i.ToString())!=00)
            GameManager.Instance.bots[i].mpWinsTrack6      = PlayerPrefs.GetInt("838CC" + i.ToString());
          if(PlayerPrefs.GetInt("221AA"+i.ToString())!=00)
            GameManager.Instance.bots[i].arenaLevel          = PlayerPrefs.GetInt("221AA" + i.ToString());
        }

        //Legacy compatibility checks
        GameManager.Instance.trackId = 0;

        // A round of 0 (also a missing key) is raised to 1, so rounds count from 1.
        if (GameManager.Instance.championship.round == 0)
        {
            GameManager.Instance.championship.round++;
        }

        // The season follows the same rule: a stored or missing 0 becomes 1.
        if (playerSettings.championshipSeason == 0)
        {
            playerSettings.championshipSeason++;
        }

        // The first track is always owned, whatever was stored.
        GameManager.Instance.tracks[0].purchased = true;

        // The arena level likewise never starts below 1 after a load.
        if (playerSettings.arenaLevel == 00)
        {
            playerSettings.arenaLevel = playerSettings.arenaLevel + 1;
        }

        
		// There are eight championship slots. A stored -1 puts the player in that slot, and any
		// other value indexes the bot list. SaveToPrefs writes the slots in the same format. A
		// missing slot reads as a first-round field: the player, then bots 0 to 6.
		for (int i = 0; i < 8; i++)
		{
			int botID = PlayerPrefs.GetInt("DADD4" + i, i - 1);

			if (botID == -1)
			{
				GameManager.Instance.championship.racers[i] = playerSettings;
			}
			else
			{
			    // Any value other than -1 indexes GameManager.Instance.bots directly, so it must
			    // be below bots.Count.
			    GameManager.Instance.championship.racers[i] = GameManager.Instance.bots[botID];
			}
		}
        
        
        // These starting vehicles are opened on every load, whatever was stored.
        // LoadFromDeprecatedKeys_pre20 runs after this and can replace the flags of vehicles 0 and
        // 1 with older stored values.
        VehicleDatabase.Instance.vehicles[0].unlocked       = true;
        VehicleDatabase.Instance.vehicles[0].purchased      = true;
        VehicleDatabase.Instance.vehicles[1].unlocked       = true;
        VehicleDatabase.Instance.vehicles[4].unlocked       = true;
        GameManager.Instance.ArenaTrack.purchased = true;

		// The first 20 hood stickers are always owned, so the hoods list needs at least 20
		// entries.
		for (int i = 0; i < 20; i++ )
		{
			StickerDatabase.Instance.hoods[i].purchased = true;
		}


        //if they bought everything in the 1.x version, give it to them again
        if (GameManager.Instance.unlockEverythingPurchased)
        {
            // Re-applies the full unlock on every load while the stored flag is set.
            GameManager.Instance.UnlockEverything();
        }
        
		// Migration runs once, only for a save that is not a first run and lacks the
		// initialized_v20 marker. The marker is set before the old keys are read.
		bool initialized = ObscuredPrefs.GetBool("initialized_v20");
	    if (!firstRun && !initialized)
	    {
            ObscuredPrefs.SetBool("initialized_v20", true);
			LoadFromDeprecatedKeys_pre20();
            
            int selectedCar = savedVehicleId;
            // The pre-2.0 selected-vehicle index is mapped to the current list: 0→1, 1→5, 2→7,
            // 3→8, 4→0. This matches the key suffixes read in LoadFromDeprecatedKeys_pre20, for
            // example suffix 4 for vehicle 0. Any other index is left unchanged.
            switch (selectedCar)
            {
                case 0:
                    savedVehicleId = 1;
                    break;
                case 1:
                    savedVehicleId = 5;
                    break;
                case 2:
                    savedVehicleId = 7;
                    break;
                case 3:
                    savedVehicleId = 8;
                    break;
                case 4:
                    savedVehicleId = 0;
                    break;
            }
	    }

		// First-run seeding. Writing both markers here stops the migration above and the block
		// below from running on later loads.
		if (firstRun)
		{
            PlayerPrefs.SetInt("DF5D9", 1);

            ObscuredPrefs.SetBool("initialized_v20", true);
            PlayerPrefs.SetInt("DF5AA", 1);

            GameManager.Instance.settingsMenu.controlScheme = controlscheme.tiltSteering;
            // Random.Range with ints excludes the upper bound, so the suffix runs from 0000 to
            // 9998. A draw of 42 gives ROOKIE0042.
            GameManager.Instance.fallbackPlayerName = "ROOKIE" + Random.Range(0, 9999).ToString("0000");

            // Vehicles 1 and 4 start open, 2 and 3 locked, and vehicle 1 is not owned. Vehicle 0
            // stays owned from the forced flags above.
            vehicles[1].unlocked = true;
			vehicles[2].unlocked = false;
			vehicles[3].unlocked = false;
			vehicles[4].unlocked = true;
			vehicles[1].purchased = false;

            // Every vehicle, including the owned vehicle 0, gets its default look, sliders at 0.5
            // and reset panels.
            for (int i = 0; i < VehicleDatabase.Instance.vehicles.Count; i++)
            {

                VehicleData curVehicle = vehicles[i];

                playerSettings.cachedCosmetics[i] = curVehicle.defaults.Clone();

                for (int a = 0; a < curVehicle.advTuningSlidersValues.Length; a++)
                {
                    curVehicle.advTuningSlidersValues[a].x = 0.5f;
                    curVehicle.advTuningSlidersValues[a].y = 0.5f;
                }

                foreach (var info in curVehicle.damageSettings)
                {
                    info.Reset();
                }

            }

            // cosmetics is the list read from playerSettings.cachedCosmetics at the start, so this
            // customises vehicle 0's fresh defaults. It gets a random default colour, aNum set to
            // 10, and bNum and cNum each drawn from 1 to 9, because the bound 10 is excluded.
            cosmetics[0].bodyColorId    = ColorSwatchDatabase.Instance.GetRandomDefaultId();
            cosmetics[0].number.aNum = 10;
            cosmetics[0].number.bNum    = Random.Range(1,10);
            cosmetics[0].number.cNum    = Random.Range(1, 10);

            for (int t = 0; t < GameManager.Instance.tracks.Count; t++)
			{	
				GameManager.Instance.tracks[t].ladderLevel = 1;
				GameManager.Instance.tracks[t].enduranceLevel = 1;
			}

            GameManager.Instance.settingsMenu.sound = true;
            GameManager.Instance.settingsMenu.tiltSteeringSlider.value = 0.6f;
            GameManager.Instance.settingsMenu.touchSteeringSlider.value = 0.5f;

            GameManager.Instance.settingsMenu.gameServices = true;
            GameManager.Instance.prefs.cloud.isEnabled = true;
            GameManager.Instance.settingsMenu.gasPedalActive = true;
            GameManager.Instance.tracks[0].purchased = true;

            GameManager.Instance.bannerAdsEnabled = true;

            // Writes the seeded state at once, so the markers and defaults persist even if
            // SaveGame is never called.
            SaveToPrefs();
		}
		// Runs once for an existing save that lacks the second marker. It opens and grants vehicle
		// 1, opens vehicle 2, and opens vehicle 3 only if vehicle 2 is owned. It also resets every
		// track's ladder and endurance level to 1.
		if (!firstRun && PlayerPrefs.GetInt("DF5AA") == 0)
		{
            PlayerPrefs.SetInt("DF5AA", 1);

            VehicleDatabase.Instance.vehicles[1].unlocked = true;
			VehicleDatabase.Instance.vehicles[1].purchased = true;
			VehicleDatabase.Instance.vehicles[2].unlocked = true;
			if(VehicleDatabase.Instance.vehicles[2].purchased)
				VehicleDatabase.Instance.vehicles[3].unlocked = true;

			for (int t = 0; t < GameManager.Instance.tracks.Count; t++)
			{
				GameManager.Instance.tracks[t].ladderLevel = 1;
				GameManager.Instance.tracks[t].enduranceLevel = 1;
			}
		}


        foreach(var vData in VehicleDatabase.Instance.vehicles)
        {
            //Legacy: if it was purchased, make sure it is unlocked
            if (vData.purchased)
            {
                vData.unlocked = true;
            }
        }
        
        // Applies the saved selection, remapped if a pre-2.0 migration ran, only after all vehicle
        // flags are final.
        playerSettings.SetVehicleById(savedVehicleId);
	}

	/// <summary>
	/// Writes current state from the singletons and databases under the keys LoadFromPrefs reads.
	/// Per-item keys carry each item's list index, so list order must stay the same between a save
	/// and the next load.
	/// </summary>
	void SaveToPrefs()
	{
		// Clamped first, so a negative balance is never written.
		if(GameManager.credits<0){GameManager.credits=0;}
		PlayerPrefs.SetInt("C9D8F", GameManager.credits);
		PlayerPrefs.SetInt("18E2B", GameManager.credits-58206729);
		PlayerPrefs.SetInt("174D1", GameManager.credits-682722);
		// Stored as the balance minus 22204729, and LoadFromPrefs adds the same number back. For
		// example, 1000 is saved as -22203729.
		ObscuredPrefs.SetInt("8D7B4", GameManager.credits - 22204729);

		PlayerPrefsPlus.SetBool   ("8D8B8", GameManager.Instance.advancedTuningUnlocked);

		PlayerPrefs.SetInt   ("1D2FD", playerSettings.mpWinsTrack1);
		PlayerPrefs.SetInt   ("DDD2E", playerSettings.mpWinsTrack2);
		PlayerPrefs.SetInt   ("AD331", playerSettings.mpWinsTrack3);
		PlayerPrefs.SetInt   ("AAEEE", playerSettings.mpWinsTrack4);
		PlayerPrefs.SetInt   ("AAEDE", playerSettings.mpWinsTrack5);
		PlayerPrefs.SetInt   ("AAEAA", playerSettings.mpWinsTrack6);
		PlayerPrefs.SetInt   ("E44AA", playerSettings.arenaLevel);
		PlayerPrefs.SetInt   ("111AA", playerSettings.points2013);
		PlayerPrefs.SetInt   ("151CC", playerSettings.points2014);
		ObscuredPrefs.SetInt   ("points2015", playerSettings.points2015);

		PlayerPrefs.SetInt   ("111FD", playerSettings.races);
		PlayerPrefs.SetString("122FE", playerSettings.name);
		PlayerPrefs.SetString("EEAA6", GameManager.Instance.fallbackPlayerName );

		PlayerPrefs.SetFloat ("8380D", playerSettings.arenaET);
		PlayerPrefs.SetInt   ("8DDDD", playerSettings.championshipSeason);
		PlayerPrefs.SetInt   ("EEE1D", GameManager.Instance.championship.round);
		// The current vehicle is saved here and read back by LoadFromPrefs as savedVehicleId.
		PlayerPrefs.SetInt   ("1D2FF", playerSettings.vehicleId);

		int n = 0;
		foreach (var item in StickerDatabase.Instance.hoods)
		{
			// The counter n gives each hood's enumeration position, matching the loader's key
			// suffix.
			ObscuredPrefs.SetBool("sponsor_hood_" + n++, item.purchased);
		}

		for (int i = 0; i < VehicleDatabase.Instance.vehicles.Count; i++ )
		{
			VehicleData curVehicle = VehicleDatabase.Instance.vehicles[i];
			CosmeticData curCosmetics = playerSettings.cachedCosmetics[i];

			// Unlike loading, every vehicle's look, upgrades, sliders and panel health are written
			// whether or not it is purchased. The loader ignores them for unowned vehicles.
			ObscuredPrefs.SetBool("vehicle_purchased" + i, curVehicle.purchased);
			ObscuredPrefs.SetBool("vehicle_unlocked" + i, curVehicle.unlocked);

			ObscuredPrefs.SetInt ("vehicle_colorId" + i, curCosmetics.bodyColorId);
			ObscuredPrefs.SetInt ("vehicle_hoodStickerId" + i, curCosmetics.hoodStickerId);
			ObscuredPrefs.SetInt ("vehicle_raceNumber_aNum" + i, curCosmetics.number.aNum);
            ObscuredPrefs.SetInt ("vehicle_raceNumber_bNum" + i, curCosmetics.number.bNum);
            ObscuredPrefs.SetInt ("vehicle_raceNumber_cNum" + i, curCosmetics.number.cNum);
			ObscuredPrefs.SetInt ("vehicle_raceNumber_fillId" + i, curCosmetics.number.fillId);
			ObscuredPrefs.SetInt ("vehicle_raceNumber_innerId" + i, curCosmetics.number.innerId);
			ObscuredPrefs.SetInt ("vehicle_raceNumber_outerId" + i, curCosmetics.number.outerId);

            ObscuredPrefs.SetInt("vehicle_upgrades_engineStage" + i, curVehicle.upgrades[(int)UpgradeType.engine].stage);
            ObscuredPrefs.SetInt ("vehicle_upgrades_tiresStage" + i, curVehicle.upgrades[(int)UpgradeType.tires].stage);
            ObscuredPrefs.SetInt("vehicle_upgrades_weightStage" + i, curVehicle.upgrades[(int)UpgradeType.weight].stage);

            for (int a = 0; a < curVehicle.advTuningSlidersValues.Length; a++)
			{
				// Same key scheme as the loader: slider index followed by vehicle index.
				ObscuredPrefs.SetFloat("vehicle_adv_slider_upper" + a + i, curVehicle.advTuningSlidersValues[a].x);
				ObscuredPrefs.SetFloat("vehicle_adv_slider_lower" + a + i, curVehicle.advTuningSlidersValues[a].y);
			}

			for (int b = 0; b < curVehicle.damageSettings.Count; b++)
			{
				ObscuredPrefs.SetFloat("vehicle_panel_health" + b + i, curVehicle.damageSettings[b].cachedHealth);
			}
		}

		List<VehicleCategoryData> classes = VehicleDatabase.Instance.categories;
		for (int j = 0; j < classes.Count; j++)
		{
			ObscuredPrefs.SetInt("vehicleCatagories_classEventWins" + j, classes[j].cachedEventWins);
		}

        for (int t = 0; t < GameManager.Instance.tracks.Count; t++)
		{
            PlayerPrefsPlus.SetBool ("11AAE"+t.ToString(),       GameManager.Instance.tracks[t].purchased);
            PlayerPrefs.SetInt ("33CBB"+t.ToString(),          GameManager.Instance.tracks[t].ladderLevel);
            PlayerPrefs.SetInt("33CAA" + t.ToString(), GameManager.Instance.tracks[t].enduranceLevel);
            PlayerPrefs.SetFloat("33AAA" + t.ToString(), GameManager.Instance.tracks[t].hotLapBestTime);

		}

        PlayerPrefs.SetInt   ("F3E2C", (int)GameManager.Instance.HUD.widgets.widget);
        PlayerPrefs.SetInt   ("DD21A", GameManager.Instance.HUD.camID);
        
        PlayerPrefsPlus.SetBool   ("8830D", GameManager.Instance.settingsMenu.gasPedalActive );
        PlayerPrefs.SetInt     ("D26EE", (int)GameManager.Instance.settingsMenu.controlScheme);
        PlayerPrefsPlus.SetBool   ("99EAC", GameManager.Instance.settingsMenu.sound);
        PlayerPrefsPlus.SetBool   ("99EAD", GameManager.Instance.settingsMenu.music);
        PlayerPrefsPlus.SetBool   ("99EBB", GameManager.Instance.settingsMenu.reverseLookback);
        PlayerPrefs.SetFloat   ("AA290", GameManager.Instance.settingsMenu.tiltSteeringSlider.value);
        // Touch sensitivity goes to ObscuredPrefs while tilt stays in PlayerPrefs. The loader
        // reads each from the same store it was written to.
        ObscuredPrefs.SetFloat ("touchSteeringSlider", GameManager.Instance.settingsMenu.touchSteeringSlider.value);
        PlayerPrefsPlus.SetBool   ("83ABB", GameManager.Instance.settingsMenu.gameServices);
        PlayerPrefsPlus.SetBool   ("83CCB", GameManager.Instance.prefs.cloud.isEnabled );
        PlayerPrefsPlus.SetBool   ("3AADE", GameManager.Instance.bannerAdsEnabled );
        //whatever current status is
        ObscuredPrefs.SetBool ("unlockEverything", GameManager.Instance.unlockEverythingPurchased);

        // Every bot stat is written, zeros included. The loader then treats those zeros as no
        // data.
        for(int i = 0; i < GameManager.Instance.bots.Count; i ++)
        {
          ObscuredPrefs.SetInt("botPoints2015"+i.ToString(),          GameManager.Instance.bots[i].points2015);
          PlayerPrefs.SetInt("83ABC"+i.ToString(),                  GameManager.Instance.bots[i].mpWinsTrack1);
          PlayerPrefs.SetInt("E9EEE"+i.ToString(),                  GameManager.Instance.bots[i].mpWinsTrack2);
          PlayerPrefs.SetInt("11AAA"+i.ToString(),                  GameManager.Instance.bots[i].mpWinsTrack3);
          PlayerPrefs.SetInt("8380A"+i.ToString(),                  GameManager.Instance.bots[i].mpWinsTrack4);
          PlayerPrefs.SetInt("838BB"+i.ToString(),                  GameManager.Instance.bots[i].mpWinsTrack5);
          PlayerPrefs.SetInt("838CC"+i.ToString(),                  GameManager.Instance.bots[i].mpWinsTrack6);
          PlayerPrefs.SetInt("221AA"+i.ToString(),                  GameManager.Instance.bots[i].arenaLevel);
        }

		int botId = 0;
		for (int i = 0; i < 8; i++)
		{
			var curRacer = GameManager.Instance.championship.racers[i];
			// The player's slot is found by comparing with playerSettings and stored as -1. A bot
			// slot is stored as the index of the first bot with the same name, which LoadFromPrefs
			// then uses to index the bots list.
			botId = curRacer == playerSettings ? -1 : GameManager.Instance.bots.FindIndex(x => x.name == curRacer.name); 

            PlayerPrefs.SetInt("DADD4" + i.ToString(), botId);
		}
	}

	/// <summary>
	/// Reads older keys into vehicles 0, 1, 5, 7 and 8. Each block reads a purchase flag and an
	/// unlock flag, and only for a purchased vehicle the race number, colours, hood sticker and
	/// slider values. Cosmetics of unowned vehicles keep what LoadFromPrefs set.
	/// </summary>
	void LoadFromDeprecatedKeys_pre20()
	{
		CosmeticData cosmeticData = playerSettings.cachedCosmetics[0];
		VehicleData curVehicle = VehicleDatabase.Instance.vehicles[0];

		// Vehicle 0 reads keys ending in 4, and vehicles 5, 7 and 8 use endings 1, 2 and 3. This
		// is the same correspondence the selected-vehicle remap in LoadFromPrefs relies on.
		curVehicle.purchased = PlayerPrefsPlus.GetBool("333DA4");
		curVehicle.unlocked = PlayerPrefsPlus.GetBool("344EE4");
		if (curVehicle.purchased)
		{
			cosmeticData.number.aNum = PlayerPrefs.GetInt("EE2A14");
			cosmeticData.number.bNum = PlayerPrefs.GetInt("C37574");
            cosmeticData.number.cNum = PlayerPrefs.GetInt("2A1FD4");

			cosmeticData.bodyColorId = PlayerPrefs.GetInt("D21B64");
			cosmeticData.number.fillId = PlayerPrefs.GetInt("C29B54");
			cosmeticData.number.innerId = PlayerPrefs.GetInt("CCF324");
			cosmeticData.number.outerId = PlayerPrefs.GetInt("E44DA4");
			cosmeticData.hoodStickerId = ObscuredPrefs.GetInt("hoodStickerId4");

			for (int i = 0; i < curVehicle.advTuningSlidersValues.Length; i++)
			{
				curVehicle.advTuningSlidersValues[i].x = PlayerPrefs.GetFloat("E72E24" + i);
				curVehicle.advTuningSlidersValues[i].y = PlayerPrefs.GetFloat("A74C14" + i);
			}
		}

		// Vehicle 1 uses its own key names rather than a numeric ending, apart from
		// hoodStickerId0.
		cosmeticData = playerSettings.cachedCosmetics[1];
		curVehicle = VehicleDatabase.Instance.vehicles[1];
		curVehicle.purchased = PlayerPrefsPlus.GetBool("E98DD");
		curVehicle.unlocked = PlayerPrefsPlus.GetBool("EDDDD");
		if (curVehicle.purchased)
		{
			cosmeticData.number.aNum = PlayerPrefs.GetInt("E62A1");
			cosmeticData.number.bNum = PlayerPrefs.GetInt("C2757");
            cosmeticData.number.cNum = PlayerPrefs.GetInt("1A1FD");


			cosmeticData.bodyColorId = PlayerPrefs.GetInt("A21B6");
			cosmeticData.number.fillId = PlayerPrefs.GetInt("D29B5");
			cosmeticData.number.innerId = PlayerPrefs.GetInt("EFF32");
			cosmeticData.number.outerId = PlayerPrefs.GetInt("E98DA");
			cosmeticData.hoodStickerId = ObscuredPrefs.GetInt("hoodStickerId0");

			for(int i = 0; i < curVehicle.advTuningSlidersValues.Length; i ++)
			{
				curVehicle.advTuningSlidersValues[i].x = PlayerPrefs.GetFloat("E62E2" + i);
				curVehicle.advTuningSlidersValues[i].y = PlayerPrefs.GetFloat("A34C1" + i);
			}
		}

		cosmeticData = playerSettings.cachedCosmetics[5];
		curVehicle = VehicleDatabase.Instance.vehicles[5];
		curVehicle.purchased = PlayerPrefsPlus.GetBool("333DA1");
		curVehicle.unlocked = PlayerPrefsPlus.GetBool("344EE1");
		if (curVehicle.purchased)
		{
			cosmeticData.number.aNum = PlayerPrefs.GetInt("EE2A11");
			cosmeticData.number.bNum = PlayerPrefs.GetInt("C37571");
            cosmeticData.number.cNum = PlayerPrefs.GetInt("2A1FD1");


			cosmeticData.bodyColorId = PlayerPrefs.GetInt("D21B61");
			cosmeticData.number.fillId = PlayerPrefs.GetInt("C29B51");
			cosmeticData.number.innerId = PlayerPrefs.GetInt("CCF321");
			cosmeticData.number.outerId = PlayerPrefs.GetInt("E44DA1");
			cosmeticData.hoodStickerId = ObscuredPrefs.GetInt("hoodStickerId1");

			for(int i = 0; i < curVehicle.advTuningSlidersValues.Length; i ++)
			{
				curVehicle.advTuningSlidersValues[i].x = PlayerPrefs.GetFloat("E72E21" + i);
				curVehicle.advTuningSlidersValues[i].y = PlayerPrefs.GetFloat("A74C11" + i);
			}
		}

		cosmeticData = playerSettings.cachedCosmetics[7];
		curVehicle = VehicleDatabase.Instance.vehicles[7];
		curVehicle.purchased = PlayerPrefsPlus.GetBool("333DA2");
		curVehicle.unlocked = PlayerPrefsPlus.GetBool("344EE2");
		if(curVehicle.purchased)
		{
			cosmeticData.number.aNum = PlayerPrefs.GetInt("EE2A12");
			cosmeticData.number.bNum = PlayerPrefs.GetInt("C37572");
            cosmeticData.number.cNum = PlayerPrefs.GetInt("2A1FD2");


			cosmeticData.bodyColorId = PlayerPrefs.GetInt("D21B62");
			cosmeticData.number.fillId = PlayerPrefs.GetInt("C29B52");
			cosmeticData.number.innerId = PlayerPrefs.GetInt("CCF322");
			cosmeticData.number.outerId = PlayerPrefs.GetInt("E44DA2");
			cosmeticData.hoodStickerId = ObscuredPrefs.GetInt("hoodStickerId2");

			for(int i = 0; i < curVehicle.advTuningSlidersValues.Length; i ++)
			{
				curVehicle.advTuningSlidersValues[i].x = PlayerPrefs.GetFloat("E72E22" + i);
				curVehicle.advTuningSlidersValues[i].y = PlayerPrefs.GetFloat("A74C12" + i);
			}
		}
		
		cosmeticData = playerSettings.cachedCosmetics[8];
		curVehicle = VehicleDatabase.Instance.vehicles[8];
		curVehicle.purchased = PlayerPrefsPlus.GetBool("333DA3");
		curVehicle.unlocked = PlayerPrefsPlus.GetBool("344EE3");
		if(curVehicle.purchased)
		{
			cosmeticData.number.aNum = PlayerPrefs.GetInt("EE2A13");
			cosmeticData.number.bNum = PlayerPrefs.GetInt("C37573");
            cosmeticData.number.cNum = PlayerPrefs.GetInt("2A1FD3");


			cosmeticData.bodyColorId = PlayerPrefs.GetInt("D21B63");
			cosmeticData.number.fillId = PlayerPrefs.GetInt("C29B53");
			cosmeticData.number.innerId = PlayerPrefs.GetInt("CCF323");
			cosmeticData.number.outerId = PlayerPrefs.GetInt("E44DA3");
			cosmeticData.hoodStickerId = ObscuredPrefs.GetInt("hoodStickerId3");

			for(int i = 0; i < curVehicle.advTuningSlidersValues.Length; i ++)
			{
				curVehicle.advTuningSlidersValues[i].x = PlayerPrefs.GetFloat("E72E23" + i);
				curVehicle.advTuningSlidersValues[i].y = PlayerPrefs.GetFloat("A74C13" + i);
			}
		}

		// The older save held one shared set of upgrade stages.
		int engineStage = PlayerPrefs.GetInt   ("E62C9");
		int tiresStage = PlayerPrefs.GetInt    ("B3757");
		int weightStage = PlayerPrefs.GetInt   ("921FD");

        foreach(VehicleData vData in VehicleDatabase.Instance.vehicles)
        {
            // The shared stages go to every vehicle purchased at this point, including ones owned
            // through the newer keys read earlier.
            if (vData.purchased)
            {
                vData.upgrades[(int)UpgradeType.engine].stage = engineStage;
                vData.upgrades[(int)UpgradeType.tires].stage = tiresStage;
                vData.upgrades[(int)UpgradeType.weight].stage = weightStage;
            }

            // Panel health is reset on every vehicle, purchased or not, replacing the values
            // LoadFromPrefs loaded.
            foreach (var info in vData.damageSettings)
            {
                info.Reset();
            }
        }

    }
}
