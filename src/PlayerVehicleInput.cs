using UnityEngine;

/// <summary>
/// The local player's input: throttle, brake and steering from the race HUD's buttons (UIHUD), or
/// steering from the tilt sensor, as the settings choose. With the gas pedal on AUTO the car
/// accelerates unless braking.
/// </summary>
public class PlayerVehicleInput : VehicleInput {

    /// <summary>
    /// Brake applied in proportion to steering, scrubbing speed in the turns (from the track).
    /// </summary>
    public float scrubbingBrakePower;
    public float tiltSensitivity = 1f;
    public float touchSensitivity = 1f;

    protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear) {
        UIHUD hud = GameManager.Instance.HUD;
        UISettingsMenu settings = GameManager.Instance.settingsMenu;

        brakeInput = hud.brakeInput;

        if (settings.gasPedalActive) {
            throttleInput = hud.throttleInput;
        } else {
            throttleInput = brakeInput > 0f ? 0f : 1f;
        }

        if (settings.controlScheme == controlscheme.tiltSteering) {
            steerInput = Input.acceleration.x * tiltSensitivity;
        } else {
            steerInput = hud.steerInput * touchSensitivity;
        }
        steerInput = Mathf.Clamp(steerInput, -1f, 1f);

        brakeInput = Mathf.Max(brakeInput, Mathf.Abs(steerInput) * scrubbingBrakePower);

        handbrakeInput = 0f;
        clutchInput = 0f;
        startEngineInput = false;
        targetGear = drivetrain.gear;
    }
}
