using UnityEngine;

/// <summary>
/// Catch-up help for the player: the further back the car runs, the more torque it gets, up to
/// maxTorqueBonus when last. Takes the car's torque after its upgrades as the base.
/// </summary>
public class Rubberbanding : MonoBehaviour {

    public float maxTorqueBonus;

    float baseTorque;
    bool hasBase;

    Drivetrain drivetrain;
    VehicleController vc;

    public void SetBaseEnginePower(float power) {
    }

    public void SetBaseTorquePower(float torque) {
        baseTorque = torque;
        hasBase = true;
    }

    void Update() {
        if (!hasBase) {
            return;
        }
        if (drivetrain == null) {
            drivetrain = GetComponent<Drivetrain>();
            vc = GetComponent<VehicleController>();
        }

        int racers = RaceManager.Instance.RegisteredRacers.Count;
        float behind = racers > 1 ? Mathf.Clamp01((vc.racer.standing - 1) / (float)(racers - 1)) : 0f;
        drivetrain.maxTorque = baseTorque + maxTorqueBonus * behind;
    }
}
