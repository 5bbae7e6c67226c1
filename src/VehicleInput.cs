using UnityEngine;

/// <summary>
/// Base of every car input (the game's copy of UnityCar's CarController): each frame it asks the
/// subclass for its inputs and keeps them for the drivetrain and wheels. Car physics is not
/// simulated here, so the inputs are only held; a manual gearbox takes the target gear.
/// </summary>
public abstract class VehicleInput : MonoBehaviour {

    /// <summary>
    /// Eases steering towards the requested value instead of jumping to it.
    /// </summary>
    public bool smoothInput = true;
    /// <summary>
    /// Steering change per second while smoothing, in full locks.
    /// </summary>
    public float steerSpeed = 4f;

    /// <summary>
    /// The model's steering wheel, set when the model loads.
    /// </summary>
    [HideInInspector]
    public Transform SteeringWheel;

    // the last inputs, 0 to 1 (steering -1 to 1)
    [HideInInspector]
    public float throttle, brake, steering;

    protected Drivetrain drivetrain;

    protected void Awake() {
        drivetrain = GetComponent<Drivetrain>();
    }

    protected void Update() {
        float throttleInput, brakeInput, steerInput, handbrakeInput, clutchInput;
        bool startEngineInput;
        int gear;
        GetInput(out throttleInput, out brakeInput, out steerInput, out handbrakeInput, out clutchInput, out startEngineInput, out gear);

        throttle = Mathf.Clamp01(throttleInput);
        brake = Mathf.Clamp01(brakeInput);

        steerInput = Mathf.Clamp(steerInput, -1f, 1f);
        if (smoothInput) {
            steering = Mathf.MoveTowards(steering, steerInput, steerSpeed * Time.deltaTime);
        } else {
            steering = steerInput;
        }

        if (!drivetrain.automatic) {
            drivetrain.gear = gear;
        } else if (throttle > 0f && drivetrain.gear < 2) {
            // the automatic gearbox pulls away in first gear (0 is reverse, 1 neutral)
            drivetrain.gear = 2;
        }
    }

    protected abstract void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear);
}
