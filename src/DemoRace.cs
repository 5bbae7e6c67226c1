using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Bot-only attract race on track 4 with no HUD or sound, watched by a demo camera.
/// </summary>
public static class DemoRace {
	static GameManager gm {get { return GameManager.Instance;}}
	
	// stationary local audio listener used during the demo race
	static GameObject audioListener;
	
	static GameObject cam;
	
	static VehicleData randomVehicle { get { return VehicleDatabase.Instance.vehicles[Random.Range(0,VehicleDatabase.Instance.vehicles.Count)]; } }
	/// <summary>
	/// Car count follows the quality level (1, 2, 4 or 6), so it needs exactly four quality levels,
	/// and the database needs at least that many vehicles for the unique draw below.
	/// </summary>
	static int NUM_RACERS {
	get {
			int[] racersPerQualityLevel = { 1, 2, 4, 6 };
			return racersPerQualityLevel[QualitySettings.GetQualityLevel()];
		}
	}
	
	/// <summary>
	/// Load DemoRace by loading its track scene.
	/// </summary>
	public static void Load() {
		gm.raceMode = RaceMode.demo;
		Application.LoadLevel(gm.tracks[4].sceneName);
	}
	
	/// <summary>
	/// Init in Awake method of raceManager script
	/// </summary>
	public static void Init() {
		
		// init local listener
		if (audioListener != null) Object.Destroy(audioListener);
		
		// An audio listener parked high above the track keeps engine noise out of earshot while an
		// AudioListener still exists.
		audioListener = new GameObject();
		audioListener.name = "Stationary Audio Listener";
		audioListener.transform.position = Vector3.up*1000;
		audioListener.AddComponent<AudioListener>();
		
		// close hud
		gm.HUD.Close();
		gm.HUD.damageMeter.Close();
		
		// player always on grid 1
		gm.playerSettings.gridId = 1;
		
		// LAPS
		RaceManager.Instance.laps = 99999;
		
		// list of vehicles
		List<VehicleData> vehicles = new List<VehicleData>();
		for (int i=0; i<NUM_RACERS; i++) {
			VehicleData vehicle = randomVehicle;
			while (vehicles.Contains(vehicle)) vehicle = randomVehicle; // re-choose while already selected
			vehicles.Add(vehicle);
		}
		
		// list of racers
		List<DriverInfo> racers = new List<DriverInfo>();
		foreach (VehicleData vd in vehicles) {
			DriverInfo driver = new DriverInfo();
			driver.mode = VehicleMode.bot;
			driver.vehicleId = VehicleDatabase.Instance.vehicles.IndexOf(vd);
			driver.cosmeticInfo = vd.defaults.Clone();
			racers.Add( driver );
		}		
		
		// spawn vehicles
		List<GameObject> cars = new List<GameObject>();
		for (int i = 0; i < racers.Count; i++) {
			// create
			GameObject spawn = VehicleFactory.CreateVehicle(racers[i]);
			
			// remove sound
			Object.Destroy(spawn.GetComponent<VehicleAudio>());
			
			// remove marker (dots)
			Object.Destroy(spawn.GetComponentInChildren<VehicleMarker>().gameObject);
			
			// init
			Transform sp = RaceManager.Instance.GetSpawnPoint(i+1);
			spawn.transform.position = sp.position;
			spawn.transform.rotation = sp.rotation;
			
			// some values tunning
			Rigidbody rigid = spawn.GetComponent<Rigidbody>();
			// Every demo car gets the same physics overrides, whatever its own data says, so the
			// field stays evenly matched.
			rigid.mass = 500;
			rigid.drag = 0.1f;
			spawn.GetComponent<Drivetrain>().maxPower = 725;
			spawn.GetComponent<BotVehicleInput>().steerFactor = 1.9f;
			
			cars.Add(spawn);
		}
		
		// set up demo camera
		GameObject cameraPrefab = Resources.Load("Cameras/Demo Camera") as GameObject;
		// Init may run again on a reload; earlier listener and camera objects are destroyed first
		// so duplicates do not pile up.
		if (cam != null) Object.Destroy(cam);
		cam = Object.Instantiate(cameraPrefab);
		cam.GetComponent<DemoCamera>().Init(cars);
		
		// disable the camera in case the menu is open
		if (gm.modeMenu.gameObject.activeInHierarchy) {
			SetCameraActive(false);
		}
		
		// in case raceLoading is open, because in some systems this works async
		if (gm.raceLoading.gameObject.activeInHierarchy) {
			gm.raceLoading.Close(1.0F, null);
		}
	}
	
	public static void SetCameraActive(bool state) {
		if (cam != null) cam.SetActive(state);
	}
}
