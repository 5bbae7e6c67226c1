using UnityEngine;

/// <summary>
/// The car's body dynamics (the game's copy of UnityCar's CarDynamics): centre of mass from the
/// model, and the tyre level from the tyre upgrade. The tyre model itself is not simulated here,
/// so the level is kept for it.
/// </summary>
public class VehicleDynamics : MonoBehaviour {

    [HideInInspector]
    public Transform centreOfMass;
    [HideInInspector]
    public int tireLevel;

    public void SetCenterOfMass(Transform centre) {
        centreOfMass = centre;

        Rigidbody body = GetComponent<Rigidbody>();
        if (body != null && centre != null) {
            body.centerOfMass = transform.InverseTransformPoint(centre.position);
        }
    }

    public void LoadTireUpgrades(int level) {
        tireLevel = level;
    }
}
