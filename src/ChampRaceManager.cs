/*
 * Runs a championship of races with the player and seven bots. Open fills the eight grid slots and
 * subscribes to the static race events, and Close removes them, so the two are called in pairs.
 * When race setup completes, the player car is spawned and a coroutine spawns and tunes each bot,
 * then scripts the rolling start. A finishing player either advances the round, repeats it or wins
 * the season. LeaveRace rebuilds the grid from the finishing order before returning to the menu,
 * and round and racers persist on this component between races.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChampRaceManager : MonoBehaviour {
	
	public GameManager gm;
	[System.Serializable]
	public class botSettingsClass {
		public string name;
		public float startPower;
		public float racePower;
		public float mass;
		public float steerFactor;
		/// <summary>
		/// Indexed by championship season minus one and clamped to the last entry: with three
		/// entries, season 7 uses drag[2].
		/// </summary>
		public float[] drag;
	}
	
	public int round = 1;
	public int prize = 5000;
	public int pointsBonus = 100;
	public float startVariationMax;
	public int settingIncrement = 1;
	public List<botSettingsClass> botSettings = new List<botSettingsClass>();
	/// <summary>
	/// A float from startVariationMin to startVariationMax is added to each bot's startPower: with
	/// 100, -10 and 0, the result lands between 90 and 100.
	/// </summary>
	public float startVariationMin = -10;
	/// <summary>
	/// Added once per slot index, so the bot in slot 3 gets 0.03 more drag than the track value.
	/// </summary>
	public float dragSpacing = 0.01F;
	
	[HideInInspector]
	public RaceManager raceManager;
	[HideInInspector]
	public GameObject playerCar;
	
	private List<DriverInfo> _racers = null;
	public List<DriverInfo> racers {
		get {
			// Eight placeholder entries are created once; Open and leaveRace overwrite them with
			// real drivers.
			if (_racers == null) {
				_racers = new List<DriverInfo>(8);
				for (int i=0; i<8; i++) {
					_racers.Add(new DriverInfo());
				}
			}
			return _racers;
		}
	}
	
	public int laps {
		get {
			// Season 1 gives 5 laps, and each later season adds one.
			return 4 + GameManager.Instance.playerSettings.championshipSeason;
		}
	}
	
	public void Open() {
		foreach (BotInfo botInfo in GameManager.Instance.bots) {
			botInfo.vehicleId = botInfo.defaultVehicleId;
		}
		
		// player always on grid 1
		GameManager.Instance.playerSettings.gridId = 1;
		
		// set trackId
		GameManager.Instance.trackId = round-1;
		
		// register delegates
		RaceManager.onRaceSetupComplete += new RaceManager.eventHandler(onRaceSetupComplete);
		VehicleController.OnDriverFinished += new VehicleController.RacerEventHandler(OnDriverFinished);
		
		// initialize racers 1st round
		if (round == 1) {
			// The bot draw below repeats until it finds a bot not already listed, so it needs at
			// least seven bots to finish.
			racers[0] = GameManager.Instance.playerSettings;
			for (int i = 1; i < 8; i++) {
				int botIndex = Random.Range(0, GameManager.Instance.bots.Count);
				while (racers.Contains(GameManager.Instance.bots[botIndex])) {
					botIndex = Random.Range(0, GameManager.Instance.bots.Count);
				}
				racers[i] = GameManager.Instance.bots[botIndex];
			}
			GameManager.Instance.prefs.SaveGame();
		}
		
		for (int i = 0; i < 8; i++) {
			// Grid ids are 1-based and follow list order, so the player in slot 0 keeps grid 1.
			racers[i].gridId = i+1;
		}
	}
	
	public void Close() {
		StopAllCoroutines();
		
		// remove delegates
		RaceManager.onRaceSetupComplete -= new RaceManager.eventHandler(onRaceSetupComplete);
		VehicleController.OnDriverFinished -= new VehicleController.RacerEventHandler(OnDriverFinished);
		
	}
	
	private	void onRaceSetupComplete() {
		// hide banner ads on slow devices
		if(GameManager.Instance.bannerAdsEnabled && Device.IsSlow) {
			BannerAds.DestroyBannerAd();
		}
		
		// get access to raceManager
		raceManager = GameObject.FindWithTag("raceManager").GetComponent(typeof(RaceManager)) as RaceManager;
		
		// set laps count
		raceManager.laps = laps;
		
		// create player car
		PlayerSettings ps = GameManager.Instance.playerSettings;
		playerCar = VehicleFactory.CreateVehicle(ps);
		
		// place player car and set up HUD
		Transform spawn = raceManager.GetSpawnPoint(ps.gridId);
		playerCar.transform.position = spawn.position;
		playerCar.transform.rotation = spawn.rotation;

		GameManager.Instance.HUD.Setup();
		
		// It is started by name, and Close's StopAllCoroutines ends it if the race is left early.
		StartCoroutine("BeginRollingStart");
	}
	
	IEnumerator BeginRollingStart() {
		
		// begin all bots sequences
		for (int i = 0; i < 8; i++) {
			if (racers[i] != GameManager.Instance.playerSettings) {
				DriverInfo driver = racers[i];
				GameObject botCar = VehicleFactory.CreateVehicle(driver);
				Transform sp = raceManager.GetSpawnPoint(driver.gridId);
				botCar.transform.position = sp.position;
				botCar.transform.rotation = sp.rotation;
				
				int trackId = GameManager.Instance.trackId;
				float startPower = botSettings[trackId].startPower;
				startPower += Random.Range(startVariationMin, startVariationMax);
				float racePower = botSettings[trackId].racePower;
				float mass = botSettings[trackId].mass;
				float steerFactor = botSettings[trackId].steerFactor;
				
				// Season 1 maps to index 0; seasons past the array length reuse the last value.
				int dragIndex = GameManager.Instance.playerSettings.championshipSeason-1;
				if (dragIndex >= botSettings[trackId].drag.Length ) {
					dragIndex = botSettings[trackId].drag.Length-1;
				}
				
				float drag = botSettings[trackId].drag[dragIndex];
				drag = drag + (i * dragSpacing);
				// Keeps drag strictly positive when a negative track value plus spacing would
				// reach zero or below.
				if (drag <= 0.000001F) drag = 0.000001F;
				
				VehicleController botController = botCar.GetComponent<VehicleController>();
				StartCoroutine(botController.botBeginSequence(startPower, racePower, mass, drag, steerFactor));
			}
		}
		
		// get vehicle controller
		VehicleController controller = playerCar.GetComponent<VehicleController>();
		controller.DisableCollisions();
		
		// Slow devices skip this first pause.
		if (!Device.IsSlow) yield return Yielders.Get(1F);
		
		// Switch control to AI
		controller.SwitchControlToAI();
		
		yield return Yielders.Get(2F);
		
		// Play 'You Just See' and close loading screen
		AudioController.Stop("start and idle");
		AudioController.Play("YOUJUSTSEEWHENHELEAVES");
		yield return Yielders.Get(1F);
		GameManager.Instance.raceLoading.Close(0, null);
		
		yield return Yielders.Get(2F);
		AudioController.Stop("YOUJUSTSEEWHENHELEAVES");
		AudioController.Play("GREENGREENGREEN");
		
		// Show green flag and render car controllable
		GameManager.Instance.HUD.SetFlag(flagType.green);
		controller.SwitchControlToPlayer();
		
		// game started
		raceManager.StartGame();
		
		// Wait a little for collision enabling
		yield return new WaitForSeconds(Random.Range(7F, 9F));
		controller.EnableCollisions();
		
		yield return Yielders.Get(2F);
		
		// Enable vehicle damage
		controller.EnableDamage();
	}
	
	void OnDriverFinished(RacerInfo racer) {
		
		int lastLapIndex = racer.lapStandings.Count-1;
		if (lastLapIndex < 0) Debug.LogWarning("final-lap should not be less than 0");
		// The last lap standing is taken as the finishing place, with 1 meaning first.
		int finishingPlace = racer.lapStandings[lastLapIndex];
		
		
		if (racer.driver.mode != VehicleMode.player) {
			GameManager.Instance.championshipResults.AddIfActive(racer);
			racer.driver.points += Prizes.GetPoints( racer.lapStandings );
		}
		else if (!racer.DQ) {
			playerCar.GetComponent<VehicleController>().SwitchControlToAI();
			
			GameManager.Instance.HUD.FadeOut();
			
			// show results
			GameManager.Instance.championshipResults.currentRound = round;
			GameManager.Instance.championshipResults.currentSeason = GameManager.Instance.playerSettings.championshipSeason;
			GameManager.Instance.playerSettings.points += Prizes.GetPoints( racer.lapStandings );
			GameManager.Instance.playerSettings.races++;
			
			bool isFailed = true;
			bool isWon = false;
			// To pass, round 1 needs top five, round 2 top four, round 3 top three, round 4 top
			// two and round 5 a win. Fifth in round 1 passes because 5 < 6.
			switch (round) {
			case 1: if (finishingPlace < 6) isFailed = false; break;
			case 2: if (finishingPlace < 5) isFailed = false; break;
			case 3: if (finishingPlace < 4) isFailed = false; break;
			case 4: if (finishingPlace < 3) isFailed = false; break;
			case 5: 
				if (finishingPlace == 1) {
					GameManager.credits += prize;
					GameManager.Instance.playerSettings.championshipSeason++;
					GameManager.Instance.playerSettings.points += pointsBonus;
					isFailed = false;
					isWon = true;
					Prizes.CheckForWinPrizes();
				} 
				break;
			}
			int nextRound = round;
			if (!isFailed) {
				nextRound++;	
			}
			// A failed round repeats. Winning round 5 gives 6, which wraps to round 1 of the new
			// season.
			if (nextRound > 5) nextRound = 1;
			round = nextRound;
			GameManager.Instance.championshipResults.Open(finishingPlace, isFailed, isWon);
			GameManager.Instance.prefs.SaveGame();
		}
		
		
	}
	
	public void LeaveRace() {
		// An open results screen means the player finished, so the grid is rebuilt from the
		// finishing order.
		if (GameManager.Instance.championshipResults.gameObject.activeInHierarchy) {
			StartCoroutine(leaveRace(true));
			GameManager.Instance.championshipResults.Close();
		}
		else {
			StartCoroutine(leaveRace(false));
		}
	}
	
	IEnumerator leaveRace(bool IsRaceFinished) {
		
		if (IsRaceFinished) {
			// get current race order
			for (int i = 0; i < 8; i++) {
				// Slots take registration order as finishing order, and gridId becomes the 0-based
				// position used at the player placement below.
				racers[i] = raceManager.RegisteredRacers[i].driver;
				racers[i].gridId = i;
			}
			
			// create next racer list
			int from = 0;
			// round already holds the next round here. Finishers before from are kept, so round 3
			// keeps the top four and refills slots 4 to 7.
			if (round == 1) {
				from = 1;
			}
			else if (round == 2) {
				from = 5;
			}
			else if (round == 3) {
				from = 4;
			}
			else if (round == 4) {
				from = 3;
			}
			else if (round == 5) {
				from = 2;
			}
			
			for (int i = from; i < 8; i++) {
				int index = Random.Range(0, GameManager.Instance.bots.Count);
				// Slots not yet refilled still hold last race's drivers, so those bots cannot be
				// drawn again.
				while (racers.Contains(GameManager.Instance.bots[index])) {
					index = Random.Range(0, GameManager.Instance.bots.Count);
					// Each retry waits a frame, spreading a long search over frames.
					yield return null;
				}
				racers[i] = GameManager.Instance.bots[index];
			}
			
			if (round == 1) {
				racers[0] = GameManager.Instance.playerSettings;
			}
			else {
				// The player returns to their finishing position, replacing any bot drawn into
				// that slot. Open later resets the 1-based grid ids.
				racers[GameManager.Instance.playerSettings.gridId] = GameManager.Instance.playerSettings;
			}
		}
		

		// After the loading screen opens, the callback unsubscribes events through Close, hides
		// the results and HUD, and loads the menu.
		GameManager.Instance.raceLoading.Open(true, 0, delegate() {
			Close();
			GameManager.Instance.championshipResults.Close();
			GameManager.Instance.HUD.Close();
			GameManager.Instance.openMenuScene();
			GameManager.Instance.raceLoading.Close(0, null);
		});
	}

}
