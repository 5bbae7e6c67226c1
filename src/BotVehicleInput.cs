using UnityEngine;

/// <summary>
/// A bot's input, taken from the car's BotVehicleAI. The player's car carries one too, for the
/// stretches the AI drives it (rolling start, after the finish).
/// </summary>
public class BotVehicleInput : VehicleInput {

    /// <summary>
    /// Scales the AI's steering.
    /// </summary>
    public float steerFactor = 1f;

    BotVehicleAI AI;

    protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear) {
        if (AI == null) {
            AI = GetComponent<BotVehicleAI>();
        }

        throttleInput = AI.throttle;
        brakeInput = AI.brake;
        steerInput = AI.steer * steerFactor;

        handbrakeInput = 0f;
        clutchInput = 0f;
        startEngineInput = false;
        targetGear = drivetrain.gear;
    }
}
