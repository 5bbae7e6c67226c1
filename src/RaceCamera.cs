/*
 * Drives the race camera: spawn events hand it the player's car, from which it records four anchor
 * transforms and their local poses, and changeCamTo picks one of seven views (0–6) by showing one
 * anchor and setting mode, distance and height. LateUpdate then either follows behind the target
 * with damped yaw and height (third person) or, parented beside the anchor, damps only its local
 * yaw (first person). Update changes the field of view with speed through ProcessFoV. The HUD's
 * camID is shared state: nextCam cycles it through 0–5 and the spawn handlers restore it, while
 * the wreck event forces view 6.
 */
using UnityEngine;

public class RaceCamera : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; if several cameras wake, the last one to do so is the one referenced.
	/// </summary>
	public static RaceCamera Instance;

    public int LockFPSTo = 30;

    public enum modetype
    {
        thirdperson = -1,
        firstperson = 0
    }

    public modetype mode = modetype.thirdperson;

	public Transform target;
    private Camera CameraComponent;
    public bool DisableTargetChange;
	public float Distance = 9.0f;
    public float Height = 3.0f;
	public float HeightDamping = 3.5f;
	public float RotationDamping = 2.0f;
    /// <summary>
    /// Yaw offset in degrees added to the target's heading in both modes; the peek methods set it
    /// to 90, −90 or 180 and resetPeek returns it to 0.
    /// </summary>
    public float CameraAngle;

    /// <summary>
    /// Speed-to-FOV mapping read by ProcessFoV: speeds from StartSpeed upward are divided by
    /// MaxSpeed, passed through ActionFovEffectCurve, and the result blends between MinFov and
    /// MaxFov.
    /// </summary>
    [System.Serializable]
    public class DynamicFoVSettings
    {
        public AnimationCurve ActionFovEffectCurve;

        public bool Enabled = true;

        public float StartSpeed = 20.0f;
        public float MaxSpeed = 250.0f;
        public float MinFov = 60.0f;
        public float MaxFov = 70.0f;
    }
    public DynamicFoVSettings DynamicFOVSettings;

    private float fovCurveValue;
    private float FovDif;
    private float ActualFov;

    /// <summary>
    /// Cached camera transform, null until a spawn handler runs; LateUpdate dereferences it as soon
    /// as target is non-null, so a spawn has to come first.
    /// </summary>
    private Transform t;
    private Transform Car;
    private Transform lookAt_thirdperson;
    /// <summary>
    /// Local pose of each anchor as captured at spawn; changeCamTo writes these back so every view
    /// change starts from the same anchor placement.
    /// </summary>
    private Vector3 thirdperson_base_pos;
    private Quaternion thirdperson_base_rot;

    private Transform lookAt_bonnet;
    private Vector3 bonnet_base_pos;
    private Quaternion bonnet_base_rot;

    private Transform lookAt_roof;
    private Vector3 roof_base_pos;
    private Quaternion roof_base_rot;

    private Transform lookAt_driver;
    private Vector3 driver_base_pos;
    private Quaternion driver_base_rot;

    /// <summary>
    /// Vehicle whose camLookAts supply the anchors and whose MPH drives ProcessFoV.
    /// </summary>
    private VehicleController vc;

    /// <summary>
    /// Subscribes to the static spawn and wreck events; OnDisable removes the same handlers so the
    /// static events stop calling into a disabled or destroyed camera.
    /// </summary>
    void OnEnable()
    {
        VehicleFactory.OnLocalPlayerSpawned += onLocalPlayerSpawned;
        ArenaManager.OnArenaPlayerCarSpawn += OnArenaCarSpawned;
        ArenaCarController.OnPlayerLost += OnPlayerWrecked;
    }
    void OnDisable()
    {
        VehicleFactory.OnLocalPlayerSpawned -= onLocalPlayerSpawned;
        ArenaManager.OnArenaPlayerCarSpawn -= OnArenaCarSpawned;
        ArenaCarController.OnPlayerLost -= OnPlayerWrecked;
    }

    void Awake()
    {
        Instance = this;
    }

	/// <summary>
	/// In demo race mode the camera destroys its own GameObject, which also runs OnDisable and
	/// unsubscribes its handlers.
	/// </summary>
	void Start() {
        if (GameManager.Instance.raceMode == RaceMode.demo)
        {
            Destroy(gameObject);
        }
    }

	/// <summary>
	/// Points the camera at the wreck, then switches to view 6; once a car has been set up, view 6
	/// replaces target with the third-person anchor, so the wreck stays the target only while Car
	/// is null.
	/// </summary>
	void OnPlayerWrecked(GameObject wreck) {
		target = wreck.transform;
        this.changeCamTo(6);
	}

    /// <summary>
    /// Caches the camera component, registers with the HUD and captures the anchors and their local
    /// poses before any view change, because changeCamTo resets the anchors to those poses; it ends
    /// by restoring the view stored in HUD.camID.
    /// </summary>
    void onLocalPlayerSpawned(Transform car)
    {
        t = transform;
        CameraComponent = (Camera)t.GetComponent(typeof(Camera));

        GameManager.Instance.HUD.cam = this;
        Car = car;
        vc = car.GetComponent<VehicleController>();

        // camLookAts needs at least four entries, read in the order third-person, bonnet, roof,
        // driver.
        lookAt_thirdperson = vc.camLookAts[0];
        lookAt_bonnet = vc.camLookAts[1];
        lookAt_roof = vc.camLookAts[2];
        lookAt_driver = vc.camLookAts[3];

        //thirdperson
        thirdperson_base_pos = lookAt_thirdperson.localPosition;
        thirdperson_base_rot = lookAt_thirdperson.localRotation;

        //bonnet
        bonnet_base_pos = lookAt_bonnet.localPosition;
        bonnet_base_rot = lookAt_bonnet.localRotation;

        //roof
        roof_base_pos = lookAt_roof.localPosition;
        roof_base_rot = lookAt_roof.localRotation;

        //driver
        driver_base_pos = lookAt_driver.localPosition;
        driver_base_rot = lookAt_driver.localRotation;

        changeCamTo(GameManager.Instance.HUD.camID);
    }

    /// <summary>
    /// Same steps as onLocalPlayerSpawned for an arena car.
    /// </summary>
    void OnArenaCarSpawned(Transform car)
    {
        t = transform;
        CameraComponent = (Camera)t.GetComponent(typeof(Camera));

        GameManager.Instance.HUD.cam = this;
        Car = car;
        vc = car.GetComponent<VehicleController>();

        lookAt_thirdperson = vc.camLookAts[0];
        lookAt_bonnet = vc.camLookAts[1];
        lookAt_roof = vc.camLookAts[2];
        lookAt_driver = vc.camLookAts[3];

        //thirdperson
        thirdperson_base_pos = lookAt_thirdperson.localPosition;
        thirdperson_base_rot = lookAt_thirdperson.localRotation;

        //bonnet
        bonnet_base_pos = lookAt_bonnet.localPosition;
        bonnet_base_rot = lookAt_bonnet.localRotation;

        //roof
        roof_base_pos = lookAt_roof.localPosition;
        roof_base_rot = lookAt_roof.localRotation;

        //driver
        driver_base_pos = lookAt_driver.localPosition;
        driver_base_rot = lookAt_driver.localRotation;

        changeCamTo(GameManager.Instance.HUD.camID);
    }

    void Update()
    {
        if (target == null)
            return;

        // When enabled, ProcessFoV overwrites fieldOfView every frame, including the 80 that
        // first-person views set.
        if (DynamicFOVSettings.Enabled)
        {
            ProcessFoV();
        }
    }

	/// <summary>
	/// LateUpdate runs after every Update, so the follow logic works from the target's pose for the
	/// current frame.
	/// </summary>
	void LateUpdate ()
	{	
        if (target == null)
            return;

        // Third-person views orbit behind the target: yaw and height are damped toward the
        // target's values while horizontal position is rebuilt from scratch each frame.
        if (mode == modetype.thirdperson)
        {
            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y + CameraAngle;
            // Damping example: with RotationDamping 2 at 30 fps the lerp factor is 2 × 1/30 ≈
            // 0.067, so the camera closes about 7% of the yaw gap per frame; HeightDamping 20
            // gives ≈ 0.67, and since Lerp clamps the factor to 1, below 20 fps the height snaps
            // straight to the wanted value.
            float wantedHeight = target.position.y + Height;
                
            // LerpAngle takes the shorter way round, so going from 350° to 10° passes through 0°
            // rather than through 180°.
            float currentRotationAngle = t.eulerAngles.y;
            float currentHeight = t.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, RotationDamping * Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, HeightDamping * Time.deltaTime);

            // Convert the angle into a rotation
            Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            Vector3 p = target.position - currentRotation * Vector3.forward * Distance;
            // Only y comes from the damped height; x and z sit exactly Distance behind the damped
            // yaw, e.g. yaw 0 and Distance 3.8 put the camera 3.8 units along negative z from the
            // target.
            p.y = currentHeight;
            t.position = p;
            // Always look at the target
            t.LookAt(target);
        }

        // In first person the camera shares the anchor's parent, so the local angles of camera and
        // target are in the same space; only yaw is damped, pitch and roll are copied each frame,
        // and Height and Distance are not read.
        if (mode == modetype.firstperson)
        {
            float wantedRotationAngle = UnityEngine.Mathf.LerpAngle(t.localEulerAngles.y, target.localEulerAngles.y + CameraAngle, RotationDamping * UnityEngine.Time.deltaTime);
            t.localRotation = Quaternion.Euler(target.localEulerAngles.x, wantedRotationAngle, target.localEulerAngles.z);
        }
    }

    /// <summary>
    /// Maps vehicle speed to field of view; it needs vc and CameraComponent, which the spawn
    /// handlers set.
    /// </summary>
    void ProcessFoV()
    {
       // StartSpeed is raised to at least 1 in the settings object itself, so the change persists.
       if (DynamicFOVSettings.StartSpeed < 1.0f)
       {
            DynamicFOVSettings.StartSpeed = 1.0f;
       }
        FovDif = DynamicFOVSettings.MaxFov - DynamicFOVSettings.MinFov;
       if (vc.MPH >= DynamicFOVSettings.StartSpeed)
       {
            // Example with the defaults: StartSpeed 20, MaxSpeed 250 and 145 MPH sample the curve
            // at (145 − 20) / 250 = 0.5; a curve value of 0.5 then gives 60 + 10 × 0.5 = 65.
            fovCurveValue = DynamicFOVSettings.ActionFovEffectCurve.Evaluate((vc.MPH - DynamicFOVSettings.StartSpeed) / DynamicFOVSettings.MaxSpeed);

            ActualFov = DynamicFOVSettings.MinFov + (FovDif * fovCurveValue);
            CameraComponent.fieldOfView = ActualFov;
       }
       else
       {
            // Below StartSpeed the FOV is held at MinFov.
            CameraComponent.fieldOfView = DynamicFOVSettings.MinFov;
       }
    }

    /// <summary>
    /// Returns early until a spawn handler has set Car, since the anchors are null before then.
    /// Otherwise every anchor is hidden and reset to its spawn pose before one is shown and made
    /// the target; an ID outside 0–6 leaves all anchors hidden and keeps mode and target unchanged.
    /// </summary>
    void changeCamTo(int ID)
    {
        if (Car == null)
            return;

        //disable all look ats
        lookAt_thirdperson.gameObject.SetActive(false);
        lookAt_bonnet.gameObject.SetActive(false);
        lookAt_roof.gameObject.SetActive(false);
        lookAt_driver.gameObject.SetActive(false);

        lookAt_thirdperson.localPosition = thirdperson_base_pos;
        lookAt_thirdperson.localRotation = thirdperson_base_rot;
        lookAt_bonnet.localPosition = bonnet_base_pos;
        lookAt_bonnet.localRotation = bonnet_base_rot;
        lookAt_roof.localPosition = roof_base_pos;
        lookAt_roof.localRotation = roof_base_rot;
        lookAt_driver.localPosition = driver_base_pos;
        lookAt_driver.localRotation = driver_base_rot;

        switch (ID)
        {
            // Views 0–2 are chase views differing in Distance (3.8, 5, 6.5) and Height; arena
            // races use a height of 0.2 for all three.
            case 0:
                {
                    mode = modetype.thirdperson;
                    Distance = 3.8f;

                    if(GameManager.Instance.raceMode == RaceMode.arena) {
                        Height = 0.2f;
                    } else {
                        Height = 0.4f;
                    }

                    //set parent to wor
                    transform.parent = null;

                    HeightDamping = 20;

                    lookAt_thirdperson.gameObject.SetActive(true);
                    target = lookAt_thirdperson;

                    break;
                }
            case 1:
                {
                    mode = modetype.thirdperson;
                    Distance = 5.0f;

                    if (GameManager.Instance.raceMode == RaceMode.arena)
                    {
                        Height = 0.2f;
                    }
                    else
                    {
                        Height = 0.6f;
                    }

                    //set parent to wor
                    transform.parent = null;

                    HeightDamping = 20;

                    lookAt_thirdperson.gameObject.SetActive(true);
                    target = lookAt_thirdperson;

                    break;
                }
            case 2:
                {
                    mode = modetype.thirdperson;
                    Distance = 6.5f;

                    if (GameManager.Instance.raceMode == RaceMode.arena)
                    {
                        Height = 0.2f;
                    }
                    else
                    {
                        Height = 0.8f;
                    }

                    //set parent to wor
                    transform.parent = null;

                    HeightDamping = 20;

                    lookAt_thirdperson.gameObject.SetActive(true);
                    target = lookAt_thirdperson;

                    break;
                }
            // Views 3–5 parent the camera to the anchor's parent and snap it onto the anchor, so
            // it moves with the car and LateUpdate only damps yaw; the Height set here is not read
            // in first-person mode.
            case 3:
                {
                    mode = modetype.firstperson;
                    CameraComponent.fieldOfView = 80;
                    Height = 0.8f;
                    HeightDamping = 20;

                    lookAt_bonnet.gameObject.SetActive(true);
                    target = lookAt_bonnet;

                    //set parent to target
                    transform.parent = target.parent;
                    transform.position = target.position;
                    transform.rotation = target.rotation;

                    break;
                }
            case 4:
                {
                    mode = modetype.firstperson;
                    CameraComponent.fieldOfView = 80;
                    Height = 0.8f;
                    HeightDamping = 20;

                    lookAt_roof.gameObject.SetActive(true);
                    target = lookAt_roof;

                    //set parent to target
                    transform.parent = target.parent;
                    transform.position = target.position;
                    transform.rotation = target.rotation;

                    break;
                }
            case 5:
                {
                    mode = modetype.firstperson;
                    CameraComponent.fieldOfView = 80;
                    Height = 0.8f;
                    HeightDamping = 20;

                    lookAt_driver.gameObject.SetActive(true);
                    target = lookAt_driver;

                    //set parent to target
                    transform.parent = target.parent;
                    transform.position = target.position;
                    transform.rotation = target.rotation;

                    break;
                }
            // View 6 cannot be reached through nextCam, which wraps after 5; the wreck handler
            // selects it, and it sits higher at Height 3.
            case 6:
                {
                    mode = modetype.thirdperson;
                    Distance = 5.0f;
                    Height = 3.0f;

                    transform.parent = null;

                    HeightDamping = 20;

                    lookAt_thirdperson.gameObject.SetActive(true);
                    target = lookAt_thirdperson;

                    break;
                }

        }

    }

    /// <summary>
    /// Advances the shared HUD.camID, wrapping from 5 back to 0, then applies it; the spawn
    /// handlers restore this same stored ID.
    /// </summary>
    public void nextCam()
    {
        GameManager.Instance.HUD.camID++;

        if (GameManager.Instance.HUD.camID > 5)
        {
            GameManager.Instance.HUD.camID = 0;
        }

        changeCamTo(GameManager.Instance.HUD.camID);
    }

    /// <summary>
    /// Peek offsets take effect gradually through the RotationDamping lerp in LateUpdate; in third
    /// person an offset of 180 swings the camera round in front of the target, facing it.
    /// </summary>
    public void peekRight()
    {
        CameraAngle = 90.0f;
    }

    public void peekLeft()
    {
        CameraAngle = -90.0f;
    }

    public void peekBack()
    {
        CameraAngle = 180.0f;
    }

    public void resetPeek()
    {
        CameraAngle = 0.0f;
    }
}
