using UnityEngine;

/// <summary>
/// Turns the wheel meshes of a remote player's car, which has no physics wheels, from the car's
/// speed.
/// </summary>
public class WheelsAnimation : MonoBehaviour {

    VehicleController vc;

    void Update() {
        if (vc == null) {
            vc = GetComponent<VehicleController>();
        }

        for (int i = 0; i < vc.wheelMeshes.Length && i < vc.model.wheelSizes.Length; i++) {
            GameObject wheel = vc.wheelMeshes[i];
            float radius = vc.model.wheelSizes[i];
            // distance travelled over the circumference, in degrees
            float degrees = vc.velo * Time.deltaTime / radius * Mathf.Rad2Deg;
            wheel.transform.localRotation = wheel.transform.localRotation * Quaternion.Euler(degrees, 0f, 0f);
        }
    }
}
