/*
 * Runs one car's race bookkeeping and presentation. Init caches sibling components and the race
 * manager's data points, and LoadVehicle attaches the model and registers the shared RacerInfo.
 * Each frame, Update turns the car's position against those data points into remaining-distance
 * figures and watches for wrong-way driving, which can start a disqualification timer. Trigger
 * entries step through three gates in order and end in CompleteLap, which records lap times and
 * raises the static lap and finish events. The start coroutines, collision and damage toggles,
 * control switches and cosmetic setters are called from outside once the model is loaded.
 */
using System.Collections;
using UnityEngine;
using TABS.Databases.Stickers;

public class VehicleController : MonoBehaviour {

    public VehicleMode mode;
    public Wheel[] wheels;
    public GameObject[] wheelMeshes;
    public ArenaInputController arenaInputController;
    public Rubberbanding rubberbanding;
    public Drivetrain drivetrain;
    public ParticleSystem sparks;
    public CarDamage damageController;

    public GameObject rearViewCam;
    public Transform GamerDistanceChecker;

    [System.NonSerialized]
    public VehicleModel model;
    [System.NonSerialized]
    public RacerInfo racer = new RacerInfo();
    [System.NonSerialized]
    public Transform[] camLookAts;
    [System.NonSerialized]
    public bool IsRacerFinished;
    [System.NonSerialized]
    public float velo, MPH;

    public delegate void EventHandler();
    public static event EventHandler OnPlayerFacingWrongWay;
    public static event EventHandler OnPlayerFacingRightWay;

    public delegate void RacerEventHandler(RacerInfo racer);
    public static event RacerEventHandler OnPlayerCompletedLap;
    public static event RacerEventHandler OnDriverFinished;
    public static event RacerEventHandler OnPlayerFinished;

    /// <summary>
    /// Collision layer that EnableCollisions restores: 18 for the player's car, 10 for every other
    /// mode.
    /// </summary>
    private int baseLayer { get { return mode == VehicleMode.player ? 18 : 10; } }
    private carNumberRenderer numRenderer;

    private PlayerVehicleInput playerInput;
    private BotVehicleAI AI;
    private BotVehicleInput botInput;
    private Rigidbody rb;
    private VehicleMarker marker;
    [System.NonSerialized] public PlayerVehicleHUD vehicleHUD;

    private RaceManager.DPdata[] DPs;
    private int lap = 1;
    private bool hasRegisteredFinish;
    /// <summary>
    /// currentDPindex is the data point the car is heading for. Both indexes go back to 0 in
    /// CompleteLap.
    /// </summary>
    private int currentDPindex, prevDPindex;
    private bool isWrongWay; 
    private int numDPs;
    /// <summary>
    /// The gates must be passed in order, one-third point first, then the midpoint.
    /// isDQtimerRunning stops Update from stacking a second DQtimer.
    /// </summary>
    private bool pastMidpoint, pastOneThirdPoint, isDQtimerRunning;

    private float remainingDist;
    

    public void Init() {
        numRenderer = GetComponent<carNumberRenderer>();

        // In menus mode the component disables itself before caching anything, so Update never
        // runs.
        if (mode == VehicleMode.menus) {
            enabled = false;
            return;
        }

        vehicleHUD = GetComponent<PlayerVehicleHUD>();
        playerInput = GetComponent<PlayerVehicleInput>();

        AI = GetComponent<BotVehicleAI>();
        botInput = GetComponent<BotVehicleInput>();

        rb = GetComponent<Rigidbody>();
        marker = GetComponentInChildren<VehicleMarker>();

        DPs = RaceManager.Instance.DPs;
        numDPs = DPs.Length;

        racer.vehicle = gameObject;
    }

    public void LoadVehicle(VehicleMode newMode, VehicleData vehicle) {

        this.mode = newMode;

        // Anything that touches model, such as collisions, cosmetics or HideCar, needs this call
        // first.
        model = vehicle.LoadModelOnGameObject(gameObject);

        // disable rear-view camera for non-players
        if(mode == VehicleMode.player) {
            rearViewCam.name = "player rear-view camera";
            rearViewCam.transform.parent = model.rearviewCamNull;
            rearViewCam.transform.localPosition = Vector3.zero;
            rearViewCam.transform.localRotation = Quaternion.identity;

            // These fields are only set if Init has run, so without Init the steering-wheel
            // hand-off is skipped.
            if (playerInput != null) {
                playerInput.SteeringWheel = model.steeringWheel;
            }

            if(botInput != null) {
                botInput.SteeringWheel = model.steeringWheel;
            }

        } else {
            // For non-players the camera object is destroyed, not just disabled.
            Destroy(rearViewCam);
        }

        if (damageController != null) {
            damageController.Setup(mode, vehicle);
        }
        
        // add vehicle to racer manager unless it is only shown in the menus
        if(this.mode != VehicleMode.menus) {
            RaceManager.Instance.RegisterToGame(racer);
        }
    }

    void Update() {
        velo = rb.velocity.magnitude;
        // MPH is the speed magnitude scaled by 3.5. The 10 and 15 thresholds further down are
        // compared against this value.
        MPH = velo * 3.5f;

        // only update if player is facing the right way
        if(!isWrongWay) {
            // Example: with 3 laps, on lap 1, a totalDistance of 1000 and 400 left on this lap,
            // RacerDistance is 400 + (3 - 1) * 1000 = 2400. While the car is wrong way, both
            // values keep their last figures.
            float dist = CalculateRemainingDistance();
            racer.lapDistance = dist;

            dist += (RaceManager.Instance.laps - lap) * RaceManager.Instance.totalDistance;
            racer.RacerDistance = dist;
        }

        // Bots skip wrong-way detection and its events entirely.
        if (racer.driver.mode == VehicleMode.bot)
            return;

        // check if vehicle is going wrong way
        float vehicleWrongwayAngle = Mathf.Abs(GetClosestDP().angle - transform.eulerAngles.y);

        // This is the absolute difference between the nearest data point's angle and the car's
        // yaw. For example, 90 against 270 gives 180, which falls inside the 120 to 230 band. The
        // car must also be faster than 10, so a slow car facing backwards is not flagged.
        if (vehicleWrongwayAngle <= 230f && vehicleWrongwayAngle >= 120f) {
            if(MPH > 10f) {
                isWrongWay = true;

                if (racer.driver.mode == VehicleMode.player) {
                    OnPlayerFacingWrongWay();
                }

                // player has 6 seconds to return to correct driving direction
                if (!isDQtimerRunning && !racer.DQ && GameManager.Instance.raceMode == RaceMode.multiplayer) {
                    // The coroutine is started by name so that it can be stopped by name here and
                    // in OnDestroy. It only runs in multiplayer.
                    StartCoroutine("DQtimer");
                }
            }
        } else if (isWrongWay) {
            isWrongWay = false;

            if (racer.driver.mode == VehicleMode.player) {
                OnPlayerFacingRightWay();
            }

            if(isDQtimerRunning) {
                StopCoroutine("DQtimer");
                isDQtimerRunning = false;
            }
        }
    }

    /// <summary>
    /// The result is the track length minus the cumulative distance of the target point, plus the
    /// straight-line gap from GamerDistanceChecker to that point. Example: a total of 1000 and a
    /// target at 300 that is 20 away gives 720. A finished racer always gets 0.
    /// </summary>
    float CalculateRemainingDistance() {

        if (IsRacerFinished) {
            return 0f;
        }

        //get distance to current datapoint to determine if player has passed or not
        Vector3 relativeposition = new Vector3(DPs[currentDPindex].pos.x ,transform.position.y, DPs[currentDPindex].pos.z);
        float localZ = transform.InverseTransformPoint(relativeposition).z;

        // if facing wrong way, localZ will always be negative, so only count DPs as they get closer
        if (localZ <= 1 && currentDPindex >= prevDPindex) {
            prevDPindex = currentDPindex;
            if (currentDPindex == GetClosestDP().index) {
                currentDPindex++;
                currentDPindex = Mathf.Clamp(currentDPindex, 0, (this.numDPs) - 1);
            }
        }

        // calculate DP - Distance to next datapoint
        remainingDist = RaceManager.Instance.totalDistance - DPs[currentDPindex].distance;
        remainingDist += Vector3.Distance(GamerDistanceChecker.position, DPs[currentDPindex].pos);

        return remainingDist;
    }

    /// <summary>
    /// Scans every data point by squared distance, which gives the same order without a square
    /// root. Ties keep the lower index because the comparison is strict. With no data points it
    /// returns a default DPdata.
    /// </summary>
    public RaceManager.DPdata GetClosestDP() {
        RaceManager.DPdata closestDP = new RaceManager.DPdata();
        float closestSqrMagnitude = Mathf.Infinity;

        for (int i = 0; i < this.numDPs; i++) {
            float sqrMagnitude = (DPs[i].pos - GamerDistanceChecker.position).sqrMagnitude;
            if (sqrMagnitude < closestSqrMagnitude) {
                closestDP = DPs[i];
                closestSqrMagnitude = sqrMagnitude;
            }
        }
        return closestDP;
    }

    /// <summary>
    /// Each entry can advance at most one gate. Triggers entered out of order are ignored, and
    /// triggers are matched by reference against the race manager's colliders.
    /// </summary>
    void OnTriggerEnter(Collider trigger) {
        // lap must start at the starting line
        // only needed for the first lap

        if (pastOneThirdPoint) {
            if (pastMidpoint) {
                if(trigger == RaceManager.Instance.FinishPoint) {
                    CompleteLap();
                }
            } else {
                pastMidpoint |= (trigger == RaceManager.Instance.Midpoint);
            }
            return;
        } else {
            pastOneThirdPoint |= (trigger == RaceManager.Instance.onethridpoint);
            return;
        }
    }

    /// <summary>
    /// In any other mode CompleteLap never marks the racer finished, so laps keep counting.
    /// </summary>
    static bool raceModeHasLimitedLaps {
        get { return GameManager.Instance.raceMode == RaceMode.multiplayer || 
                    GameManager.Instance.raceMode == RaceMode.champ ||  
                    GameManager.Instance.raceMode == RaceMode.singleplayer; }
    }

    void CompleteLap() {
        pastMidpoint = false;
        pastOneThirdPoint = false;

        // Resetting the indexes lets distance tracking restart from the first data point on the
        // next lap.
        currentDPindex = 0;
        prevDPindex = 0;

        float time = Time.time;

        // Once finished, further line crossings record no times and leave lap unchanged.
        if(!IsRacerFinished) {
            // Example: start at 5, now 70, previous total 30. The lap time is (70 - 5) - 30 = 35,
            // and the total becomes 65.
            racer.RacerLapTimes.Add((time - RaceManager.Instance.raceStartTime) - racer.totalRaceTime);
            racer.totalRaceTime = time - RaceManager.Instance.raceStartTime;
            lap++;
        }

        // With 3 laps, the third completed crossing makes lap 4 and finishes the racer.
        if(raceModeHasLimitedLaps && lap > RaceManager.Instance.laps) {
            IsRacerFinished = true;
            racer.RacerFinished = true;
        }

        // A standing is appended on every crossing, including those after the finish.
        racer.lapStandings.Add(racer.standing);

        if(racer.driver.mode == VehicleMode.player) {
            float lastTime = racer.GetLastLaptime();
            RaceManager.Instance.TimePlayerLast = lastTime;

            // A negative best time means that none has been recorded yet.
            if (racer.RacerBestTime < 0) {
                racer.RacerBestTime = lastTime;
            } else if (lastTime < racer.RacerBestTime) {
                racer.RacerBestTime = lastTime;
            }

            RaceManager.Instance.TimePlayerBest = racer.RacerBestTime;

            if (!IsRacerFinished) {
                RaceManager.Instance.RaceActiveLap++;
            }

            if (OnPlayerCompletedLap != null) { 
                OnPlayerCompletedLap(racer);
            }
        } else {
            // This branch covers bots and remote players alike.
            GameManager.Instance.header.OnOpponentCompletedLap(racer);
        }

        // hasRegisteredFinish makes the finish events fire once, even though later crossings come
        // through here again.
        if(IsRacerFinished && !hasRegisteredFinish) {

            hasRegisteredFinish = true;

            if(OnDriverFinished != null) {
                OnDriverFinished(racer);
            }

            if(racer.driver.mode == VehicleMode.player) {
                if(OnPlayerFinished != null) {
                    OnPlayerFinished(racer);
                }
            }
        }
    }

    /// <summary>
    /// Needs rb and botInput from Init and the model from LoadVehicle. Collisions stay off for a
    /// random 10 to 15 seconds before race power is applied.
    /// </summary>
    public IEnumerator botBeginSequence(float startPower, float racePower, float mass, float drag, float steerFactor) {
        rb.mass = mass;
        rb.drag = drag;
        drivetrain.maxPower = startPower;
        botInput.steerFactor = steerFactor;

        DisableCollisions();
        yield return new WaitForSeconds(Random.Range(10f, 15f));
        EnableCollisions();

        drivetrain.maxPower = racePower;
    }

    /// <summary>
    /// The player's rolling start: the car rolls to the line under AI with collisions off, then the
    /// green flag hands it to the player and starts the clock; collisions and damage come back a
    /// few seconds later.
    /// </summary>
    public IEnumerator playerBeginSequence() {
        DisableCollisions();
        SwitchControlToAI();

        yield return Yielders.Get(2F);

        AudioController.Stop("start and idle");
        GameManager.Instance.raceLoading.Close(0, null);

        yield return Yielders.Get(2F);
        AudioController.Play("GREENGREENGREEN");

        GameManager.Instance.HUD.SetFlag(flagType.green);
        SwitchControlToPlayer();

        RaceManager.Instance.StartGame();

        // The collision delay is drawn per car, between 7 and 9 seconds.
        yield return new WaitForSeconds(Random.Range(7F, 9F));
        EnableCollisions();

        yield return Yielders.Get(2F);
        EnableDamage();
    }

    /// <summary>
    /// data.hoodStickerId indexes the sticker database's hood list directly, so it must be in
    /// range. Reading Renderer.material gives each part its own material instance.
    /// </summary>
    public void ApplyCosmetics(CosmeticData data) {

        Color c = data.bodyColor;

        for(int i = 0; i < model.liveryParts.Length; i++) {
            model.liveryParts[i].GetComponent<Renderer>().material.SetColor("_BaseColor", c);
        }

        Texture2D t = StickerDatabase.Instance.hoods[data.hoodStickerId].LoadTexture();
        model.hoodSponsorPart.GetComponent<Renderer>().material.SetTexture("_Decal", t);

        numRenderer.Apply(data.number);

        Resources.UnloadUnusedAssets();
    }

    public void ApplyTextures(Texture2D texture, Texture2D normalmap) {
        for (int i = 0; i < model.liveryParts.Length; i++) {
            Renderer r = model.liveryParts[i].GetComponent<Renderer>();
            r.material.SetTexture("_Decal", texture);
            r.material.SetTexture("_Normalmap", normalmap);
        }
    }

    public void SetGlossLevel(float level) {
        for (int i = 0; i < model.liveryParts.Length; i++) {
            Renderer r = model.liveryParts[i].GetComponent<Renderer>();
            r.material.SetFloat("_Reflectivity", level);
        }
    }

    public void EnableDamage() {
        if(damageController != null) {
            damageController.isActive = true;
        }
    }

    public void DisableDamage() {
        if (damageController != null) {
            damageController.isActive = false;
        }
    }

    /// <summary>
    /// Refused for disqualified racers, so a hidden car stays out of collisions. Otherwise it turns
    /// AI racer detection back on if an AI is present and returns every model collider to
    /// baseLayer.
    /// </summary>
    public void EnableCollisions() {
        if (!racer.DQ) { // can't enable racer detection for someone who is DQ'd
            if (AI != null) {
                AI.activateRacerDetection();
            }

            foreach (GameObject col in model.colliders) {
                col.layer = baseLayer;
            }
        }  else {
            Debug.LogWarning("Ingoring request to enable inter-car collisions for " + gameObject.name + " becuase it is disqualified!");
        }
    }

    /// <summary>
    /// Moves every collider to layer 19. Unlike enabling, this is not gated on DQ, so Disqualify
    /// can use it.
    /// </summary>
    public void DisableCollisions() {
        if (AI != null) {
            AI.deactivateRacerDetection();
        }

        foreach (GameObject col in model.colliders) {
            col.layer = 19;
        }
    }

    /// <summary>
    /// All three components must be present here, because there are no null checks.
    /// </summary>
    public void SwitchControlToAI() {
        AI.enabled = true;
        botInput.enabled = true;
        playerInput.enabled = false;
    }

    public void SwitchControlToPlayer() {
        AI.enabled = false;
        botInput.enabled = false;
        playerInput.enabled = true;
    }

    /// <summary>
    /// Only the visuals are hidden, and colliders are untouched. Disqualify pairs this call with
    /// DisableCollisions.
    /// </summary>
    public void HideCar() {
        model.bodyMesh.SetActive(false);
        foreach(GameObject s in wheelMeshes) {
            s.SetActive(false);
        }

        if (marker != null) {
            marker.gameObject.SetActive(false);
        }
    }

    public void EmitSparks(float magnitude, Collision collision) {
        // dont emit sparks for bots, clients, or local players
        if(mode != VehicleMode.player) {
            return;
        }

        int layer = collision.gameObject.layer;
        // Hits on layer-13 objects are scaled to 30%. For example, a magnitude of 3 becomes 0.9,
        // which the next check rejects.
        if (layer == 13) {
            magnitude *= 0.3f;
        }

        if (magnitude < 1f) {
            return;
        }

        // The contact point is moved into car space, its height is clamped to 0.1 to 0.4, and the
        // point is turned back into world space.
        Vector3 locCol = transform.InverseTransformPoint(collision.contacts[0].point);
        locCol = new Vector3(locCol.x, Mathf.Clamp(locCol.y, 0.1f, 0.4f), locCol.z);

        Vector3 worldpoint = transform.TransformPoint(locCol);
        float startSize = sparks.startSize;
        float startLifetime = sparks.startLifetime;
        Color startColor = sparks.startColor;
        // Example: an emission rate of 10 and a magnitude of 5 give 50 particles. The clamp keeps
        // the count between 20 and 100, and a fractional count rounds up through the loop test.
        float emissionRate = sparks.emissionRate * magnitude;

        emissionRate = Mathf.Clamp(emissionRate, 20f, 100f);

        for (int i = 0; i < emissionRate; i++) {

            // Each particle's velocity is the base speed along the diagonal plus a random
            // direction scaled by magnitude, capped at a length of 20.
            Vector3 velocity = (Vector3.one * sparks.startSpeed) + Random.onUnitSphere * (magnitude);
            velocity = Vector3.ClampMagnitude(velocity, 20f);

            Vector3 worldpos = worldpoint + Random.insideUnitSphere * 0.1f;
            // The 500-particle cap is checked before each emit, so a burst can stop partway.
            if (sparks.particleCount < 500) {
                sparks.Emit(worldpos, velocity, startSize, startLifetime, startColor);
            }
        }
    }

    void OnDestroy () {
        StopCoroutine("DQtimer");
    }

    /// <summary>
    /// After 6 seconds it disqualifies only if the car is still wrong way, not finished, above 15
    /// and in remotePlayer mode. In every case it then clears the running flag.
    /// </summary>
    IEnumerator DQtimer () {
        isDQtimerRunning = true;
        yield return Yielders.Get(6f);

        if(isWrongWay && !racer.RacerFinished && MPH > 15f && mode == VehicleMode.remotePlayer) {
            Disqualify();
        }

        isDQtimerRunning = false;
    }

    /// <summary>
    /// Setting DQ blocks later EnableCollisions calls and new timers started from Update.
    /// </summary>
    void Disqualify() {
        Debug.Log(racer.driver.name + " has been disqualified!");
        DisableCollisions();
        racer.DQ = true;
        HideCar();
    }
}
