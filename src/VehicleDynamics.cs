using UnityEngine;

/// <summary>
/// The car's body dynamics (the game's copy of UnityCar's CarDynamics): centre of mass from the
/// model. The tyre model is not simulated here, so the tyre upgrade level changes nothing.
/// </summary>
public class VehicleDynamics : MonoBehaviour {

    public void SetCenterOfMass(Transform centre) {
        GetComponent<Rigidbody>().centerOfMass = transform.InverseTransformPoint(centre.position);
    }

    public void LoadTireUpgrades(int level) {
    }
}
