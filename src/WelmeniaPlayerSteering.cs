using UnityEngine;

/// <summary>
/// Speed-sensitive steering for the player: the front wheels' steering lock goes from
/// SlowMaxSteering when still to FastMaxSteering at fastSpeed MPH and above.
/// </summary>
public class WelmeniaPlayerSteering : MonoBehaviour {

    public float FastMaxSteering = 10f;
    public float SlowMaxSteering = 40f;
    public float fastSpeed = 100f;

    VehicleController vc;
    Axles axles;

    void Update() {
        if (vc == null) {
            vc = GetComponent<VehicleController>();
            axles = GetComponent<Axles>();
        }

        float lockAngle = Mathf.Lerp(SlowMaxSteering, FastMaxSteering, vc.MPH / fastSpeed);
        axles.frontAxle.leftWheel.maxSteeringAngle = lockAngle;
        axles.frontAxle.rightWheel.maxSteeringAngle = lockAngle;
    }
}
