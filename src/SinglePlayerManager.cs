using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs single-player races (ladder, endurance, regulation and class events): spawns the field the
/// start menu drew, stages the rolling start, shows the results when the player finishes, pays the
/// prize and raises the level on a win. Per-track settings (laps, prizes, damage) come from its data.
/// </summary>
public class SinglePlayerManager : MonoBehaviour {

	public enum Mode { ladder, endurance, regulation, classEvents }

	/// <summary>
	/// Ladder or endurance settings: the prize grows with the track's level for that mode, and so
	/// does the bots' power.
	/// </summary>
	[System.Serializable]
	public class levelSettingsClass {
		public float damageMultiplier = 1;
		public float maxDamage = 1;
		public int damageMeterSetting;
		public int laps = 3;
		/// <summary>
		/// Prize by finishing place at level 1: prizes[0] is the winner's.
		/// </summary>
		public int[] prizes = new int[0];
		/// <summary>
		/// Fraction added to every prize per level above 1, e.g. 0.1 pays 120% at level 3.
		/// </summary>
		public float prizeIncreasePerLevel;
		public float botPower = 600;
		public float botPowerPerLevel;

		public int getPrize(int standing, int level) {
			float factor = 1f + prizeIncreasePerLevel * Mathf.Max(0, level - 1);
			return Mathf.RoundToInt(prizes[standing - 1] * factor);
		}

		public float getBotPower(int level) {
			return botPower + botPowerPerLevel * Mathf.Max(0, level - 1);
		}
	}

	[System.Serializable]
	public class difficultySettingsClass {
		public float damageMultiplier = 1;
		public float maxDamage = 1;
		public int damageMeterSetting;
		public int laps = 3;
		/// <summary>
		/// Prize by finishing place: prizes[0] is the winner's.
		/// </summary>
		public int[] prizes = new int[0];
		public float botPower = 600;

		public int getPrizeForStanding(int standing) {
			return prizes[standing - 1];
		}
	}

	[System.Serializable]
	public class regulationSettingsClass {
		public difficultyType Difficulty;
		/// <summary>
		/// Indexed by (int)difficultyType: easy, hard.
		/// </summary>
		public difficultySettingsClass[] perDifficultySettings = new difficultySettingsClass[] {
			new difficultySettingsClass(),
			new difficultySettingsClass()
		};
	}

	[System.Serializable]
	public class hotLapSettingsClass {
		public float damageMultiplier = 1;
		public float maxDamage = 1;
	}

	/// <summary>
	/// One track's single-player settings, indexed like GameManager.tracks.
	/// </summary>
	[System.Serializable]
	public class trackSettingsClass {
		public levelSettingsClass ladder = new levelSettingsClass();
		public levelSettingsClass endurance = new levelSettingsClass();
		public regulationSettingsClass regulation = new regulationSettingsClass();
		public hotLapSettingsClass hotLap = new hotLapSettingsClass();
		public Surface playerTrackSurfaceSettings = new Surface();
		public Surface botTrackSurfaceSettings = new Surface();
	}

	public static SinglePlayerManager Instance;

	public List<trackSettingsClass> trackSettings = new List<trackSettingsClass>();

	/// <summary>
	/// The player's 1-based grid slot: the back of the eight-car field.
	/// </summary>
	public int playerGridPos = 8;

	// bot set-up for the rolling start, as the factory gives bots
	public float botMass = 600;
	public float botDrag = 0.001f;
	public float botSteerFactor = 1;

	/// <summary>
	/// The class raced in a class event, set by the class events menu.
	/// </summary>
	[System.NonSerialized]
	public VehicleCategoryData vehicleCategory;

	/// <summary>
	/// The eight drivers of the next race in grid order, drawn by the start menu.
	/// </summary>
	[System.NonSerialized]
	public List<DriverInfo> racers = new List<DriverInfo>();

	/// <summary>
	/// The player's own car before a class event swapped it; -1 when nothing was swapped.
	/// </summary>
	[System.NonSerialized]
	public int playerVehicleIdBeforeClassEventsOverride = -1;

	[System.NonSerialized]
	public GameObject playerCar;

	[System.NonSerialized]
	public RaceManager raceManager;

	// mode and level of the race being run, so prizes stay those raced after a level-up
	Mode raceMode;
	int raceLevel = 1;

	void Awake() {
		Instance = this;
	}

	GameManager gm { get { return GameManager.Instance; } }

	trackClass track { get { return gm.track; } }

	trackSettingsClass settings { get { return trackSettings[gm.trackId]; } }

	VehicleCategoryData category {
		get { return vehicleCategory != null ? vehicleCategory : track.spSelectedCategory; }
	}

	public void Open() {
		RaceManager.onRaceSetupComplete += onRaceSetupComplete;
		VehicleController.OnDriverFinished += OnDriverFinished;
	}

	/// <summary>
	/// Stops listening and gives the player back their own car after a class event.
	/// </summary>
	public void Close() {
		StopAllCoroutines();

		RaceManager.onRaceSetupComplete -= onRaceSetupComplete;
		VehicleController.OnDriverFinished -= OnDriverFinished;

		if (playerVehicleIdBeforeClassEventsOverride >= 0) {
			int ownVehicleId = playerVehicleIdBeforeClassEventsOverride;
			playerVehicleIdBeforeClassEventsOverride = -1;

			if (gm.playerSettings.vehicleId != ownVehicleId) {
				gm.playerSettings.SetVehicleById(ownVehicleId);
				gm.prefs.SaveGame();
			}
		}
	}

	/// <summary>
	/// Laps of the race picked on the current track.
	/// </summary>
	int laps {
		get {
			switch (track.spSelectedMode) {
				case Mode.ladder: return settings.ladder.laps;
				case Mode.endurance: return settings.endurance.laps;
				case Mode.regulation: return settings.regulation.perDifficultySettings[(int)settings.regulation.Difficulty].laps;
				case Mode.classEvents: return category.laps;
			}
			return 1;
		}
	}

	int currentLevel {
		get {
			switch (track.spSelectedMode) {
				case Mode.ladder: return track.ladderLevel;
				case Mode.endurance: return track.enduranceLevel;
			}
			return 1;
		}
	}

	float botPower {
		get {
			switch (raceMode) {
				case Mode.ladder: return settings.ladder.getBotPower(raceLevel);
				case Mode.endurance: return settings.endurance.getBotPower(raceLevel);
				case Mode.regulation: return settings.regulation.perDifficultySettings[(int)settings.regulation.Difficulty].botPower;
			}
			return settings.regulation.perDifficultySettings[0].botPower;
		}
	}

	/// <summary>
	/// Prize for a 1-based finishing place in the race being run. level overrides the ladder or
	/// endurance level; 0 or less means the level raced.
	/// </summary>
	public int getPrizeMoney(int standing, int level) {
		if (level <= 0) {
			level = raceLevel;
		}

		switch (raceMode) {
			case Mode.ladder:
				return settings.ladder.getPrize(standing, level);
			case Mode.endurance:
				return settings.endurance.getPrize(standing, level);
			case Mode.regulation:
				return settings.regulation.perDifficultySettings[(int)settings.regulation.Difficulty].getPrizeForStanding(standing);
			case Mode.classEvents:
				return category.GetPrize(standing);
		}
		return 0;
	}

	void onRaceSetupComplete() {
		// hide banner ads on slow devices
		if (gm.bannerAdsEnabled && Device.IsSlow) {
			BannerAds.DestroyBannerAd();
		}

		raceManager = RaceManager.Instance;

		raceMode = track.spSelectedMode;
		raceLevel = currentLevel;
		raceManager.laps = laps;

		gm.spResults.SetEmptySlots(8);

		// spawn the field at its grid slots
		playerCar = null;
		List<GameObject> bots = new List<GameObject>();
		foreach (DriverInfo driver in racers) {
			GameObject car = VehicleFactory.CreateVehicle(driver);
			Transform spawn = raceManager.GetSpawnPoint(driver.gridId);
			car.transform.position = spawn.position;
			car.transform.rotation = spawn.rotation;

			if (driver == gm.playerSettings) {
				playerCar = car;
			} else {
				bots.Add(car);
			}
		}

		gm.HUD.Setup();

		BeginRollingStart(bots);
	}

	void BeginRollingStart(List<GameObject> bots) {
		float power = botPower;
		foreach (GameObject bot in bots) {
			VehicleController botController = bot.GetComponent<VehicleController>();
			StartCoroutine(botController.botBeginSequence(power, power, botMass, botDrag, botSteerFactor));
		}

		StartCoroutine(playerCar.GetComponent<VehicleController>().playerBeginSequence());
	}

	void OnDriverFinished(RacerInfo racer) {
		if (racer.driver != gm.playerSettings) {
			gm.spResults.AddIfActive(racer);
			return;
		}

		if (racer.DQ) {
			return;
		}

		StopAllCoroutines();

		// The last lap standing is the finishing place, 1 being first.
		int standing = racer.lapStandings[racer.lapStandings.Count - 1];

		playerCar.GetComponent<VehicleController>().SwitchControlToAI();
		gm.HUD.FadeOut();

		gm.spCheckeredFlag.SetActive(true);
		gm.spResults.Open(standing);

		int prize = getPrizeMoney(standing, 0);
		GameManager.credits += prize;
		Debug.Log("single player race finished " + standing + ", prize $" + prize);

		gm.playerSettings.points += Prizes.GetPoints(racer.lapStandings);
		gm.playerSettings.races++;

		if (standing == 1) {
			bool countsAsWin = true;
			switch (raceMode) {
				case Mode.ladder:
					track.ladderLevel++;
					break;
				case Mode.endurance:
					track.enduranceLevel++;
					break;
				case Mode.classEvents:
					category.cachedEventWins++;
					break;
				default:
					countsAsWin = false;
					break;
			}

			// Level-ups and class event wins count in totalWins, which the gift milestones use.
			if (countsAsWin) {
				Prizes.CheckForWinPrizes();
			}
		}

		gm.prefs.SaveGame();
		gm.header.Refresh();
	}

	/// <summary>
	/// Leaves the race (results shown or from the pause menu) behind the loading screen and goes
	/// back to the menus.
	/// </summary>
	public void LeaveRace() {
		StopAllCoroutines();

		gm.raceLoading.Open(true, 0, delegate() {
			Close();
			playerCar = null;
			gm.spResults.Close();
			gm.spCheckeredFlag.SetActive(false);
			gm.HUD.Close();
			gm.openMenuScene();
			gm.raceLoading.Close(0, null);
		});
	}
}
