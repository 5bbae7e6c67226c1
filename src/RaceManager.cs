using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One per track scene, on the object tagged "raceManager". Works out the track's data points from
/// its racing line, holds the grid and the three lap triggers, starts the clock and keeps the
/// registered racers sorted by standing.
/// </summary>
public class RaceManager : MonoBehaviour {

	/// <summary>
	/// One racing-line point: position, track heading in degrees (0 to 360, as eulerAngles.y), its
	/// index in DPs and its distance from the start line along the lap.
	/// </summary>
	public class DPdata {
		public Vector3 pos;
		public float angle;
		public int index;
		public float distance;
	}

	public delegate void eventHandler();
	/// <summary>
	/// Raised once the track scene is set up, so the manager of the running mode can spawn its cars.
	/// </summary>
	public static event eventHandler onRaceSetupComplete;

	public static RaceManager Instance;

	/// <summary>
	/// Closed loop of points; index 0 is on the start/finish line.
	/// </summary>
	public Vector3[] racingLine;
	/// <summary>
	/// Grid slots 1..N in order; slot 9 is the practice slot.
	/// </summary>
	public Vector3[] gridPositions;

	// A lap counts when a car passes these in order: one third, midpoint, then finish.
	public Collider onethridpoint;
	public Collider Midpoint;
	public Collider FinishPoint;

	public int laps = 3;

	[System.NonSerialized]
	public DPdata[] DPs = new DPdata[0];
	/// <summary>
	/// Length of one lap along the racing line.
	/// </summary>
	[System.NonSerialized]
	public float totalDistance;
	[System.NonSerialized]
	public float raceStartTime;
	[System.NonSerialized]
	public float TimePlayerLast;
	[System.NonSerialized]
	public float TimePlayerBest;
	[System.NonSerialized]
	public int RaceActiveLap = 1;

	/// <summary>
	/// Every racer, in standing order (index 0 leads).
	/// </summary>
	[System.NonSerialized]
	public List<RacerInfo> RegisteredRacers = new List<RacerInfo>();
	/// <summary>
	/// The local player's racer, null until the player's car registers.
	/// </summary>
	[System.NonSerialized]
	public RacerInfo cachedPlayerInfo;

	Transform[] spawnPoints = new Transform[0];
	List<RacerInfo> finishers = new List<RacerInfo>();

	void Awake() {
		Instance = this;

		laps = GameManager.Instance.track.laps;

		BuildDataPoints();
		BuildGrid();
		PlaceTriggers();

		raceStartTime = Time.time;
	}

	void Start() {
		if (onRaceSetupComplete != null) {
			onRaceSetupComplete();
		}
	}

	void OnDestroy() {
		if (Instance == this) {
			Instance = null;
		}
	}

	void BuildDataPoints() {
		int count = racingLine.Length;
		DPs = new DPdata[count];
		totalDistance = 0f;

		for (int i = 0; i < count; i++) {
			Vector3 pos = racingLine[i];
			Vector3 next = racingLine[(i + 1) % count];

			DPdata dp = new DPdata();
			dp.pos = pos;
			dp.index = i;
			dp.distance = totalDistance;
			dp.angle = Heading(next - pos);
			DPs[i] = dp;

			// The last segment closes the loop back to the start line.
			totalDistance += Vector3.Distance(pos, next);
		}
	}

	void BuildGrid() {
		int count = gridPositions.Length;
		spawnPoints = new Transform[count];

		for (int i = 0; i < count; i++) {
			GameObject slot = new GameObject("grid" + (i + 1));
			slot.transform.parent = transform;
			slot.transform.position = gridPositions[i];
			slot.transform.rotation = Quaternion.Euler(0f, ClosestDP(gridPositions[i]).angle, 0f);
			spawnPoints[i] = slot.transform;
		}
	}

	/// <summary>
	/// Puts the trigger objects on the racing line: finish at the start line, the others at the
	/// last points at or before a third and half of the lap.
	/// </summary>
	void PlaceTriggers() {
		PlaceAt(FinishPoint, DPs[0]);
		PlaceAt(onethridpoint, DPAtDistance(totalDistance / 3f));
		PlaceAt(Midpoint, DPAtDistance(totalDistance / 2f));
	}

	void PlaceAt(Collider trigger, DPdata dp) {
		trigger.transform.position = dp.pos;
		trigger.transform.rotation = Quaternion.Euler(0f, dp.angle, 0f);
	}

	DPdata DPAtDistance(float distance) {
		DPdata result = DPs[0];
		foreach (DPdata dp in DPs) {
			if (dp.distance <= distance) {
				result = dp;
			}
		}
		return result;
	}

	DPdata ClosestDP(Vector3 position) {
		DPdata closest = new DPdata();
		float best = Mathf.Infinity;
		foreach (DPdata dp in DPs) {
			float d = (dp.pos - position).sqrMagnitude;
			if (d < best) {
				best = d;
				closest = dp;
			}
		}
		return closest;
	}

	/// <summary>
	/// Compass heading of a direction in degrees, 0 to 360, 0 along +z.
	/// </summary>
	static float Heading(Vector3 direction) {
		float angle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
		if (angle < 0f) {
			angle += 360f;
		}
		return angle;
	}

	/// <summary>
	/// The spawn point of a 1-based grid slot.
	/// </summary>
	public Transform GetSpawnPoint(int gridId) {
		return spawnPoints[gridId - 1];
	}

	/// <summary>
	/// Starts the race clock; lap times count from here.
	/// </summary>
	public void StartGame() {
		raceStartTime = Time.time;
		RaceActiveLap = 1;
	}

	public void RegisterToGame(RacerInfo racer) {
		RegisteredRacers.Add(racer);
		if (racer.driver.mode == VehicleMode.player) {
			cachedPlayerInfo = racer;
		}
		UpdateStandings();
	}

	/// <summary>
	/// Called by RacerInfo as a racer completes a lap, before the car's next Update works out its
	/// distance: the lap just ended is taken off its remaining distance now, so the standing the lap
	/// records is already right.
	/// </summary>
	public void OnRacerCompletedLap(RacerInfo racer) {
		// The new lap starts at the line: what was left of the old lap is replaced by the distance
		// back to the line, and a full lap is now one lap fewer to go.
		float toLine = Vector3.Distance(racer.vehicle.transform.position, DPs[0].pos);
		racer.RacerDistance += toLine - racer.lapDistance;
		racer.lapDistance = totalDistance + toLine;
		UpdateStandings();
	}

	/// <summary>
	/// Called by RacerInfo when a racer crosses the line for the last time: finishers keep the order
	/// they finished in.
	/// </summary>
	public void OnRacerFinished(RacerInfo racer) {
		finishers.Add(racer);
		UpdateStandings();
	}

	// After every car's Update has worked out its remaining distance.
	void LateUpdate() {
		UpdateStandings();
	}

	/// <summary>
	/// Sorts RegisteredRacers and sets each 1-based standing: finishers first in finishing order,
	/// then the cars still racing by least remaining distance, then disqualified racers. Equal
	/// racers keep their order.
	/// </summary>
	void UpdateStandings() {
		// insertion sort, which keeps equal racers in place
		for (int i = 1; i < RegisteredRacers.Count; i++) {
			RacerInfo racer = RegisteredRacers[i];
			int j = i - 1;
			while (j >= 0 && IsAhead(racer, RegisteredRacers[j])) {
				RegisteredRacers[j + 1] = RegisteredRacers[j];
				j--;
			}
			RegisteredRacers[j + 1] = racer;
		}

		for (int i = 0; i < RegisteredRacers.Count; i++) {
			RegisteredRacers[i].standing = i + 1;
		}
	}

	bool IsAhead(RacerInfo a, RacerInfo b) {
		int groupA = Group(a);
		int groupB = Group(b);
		if (groupA != groupB) {
			return groupA < groupB;
		}
		if (groupA == 0) {
			return finishers.IndexOf(a) < finishers.IndexOf(b);
		}
		return a.RacerDistance < b.RacerDistance;
	}

	int Group(RacerInfo racer) {
		if (racer.DQ) {
			return 2;
		}
		return finishers.Contains(racer) ? 0 : 1;
	}
}
