using UnityEngine;

/// <summary>
/// Drives a car along the track's racing line: steers towards the data point lookAheadPoints ahead
/// of the nearest one, and, while racer detection is on, steers away from a racer in front of it.
/// BotVehicleInput feeds the result to the car.
/// </summary>
public class BotVehicleAI : MonoBehaviour {

    /// <summary>
    /// Seconds between two looks for racers ahead.
    /// </summary>
    public float DedectionFrequency = 0.2f;
    /// <summary>
    /// A racer within this angle either side of straight ahead is avoided.
    /// </summary>
    public float CollisionAvoidAngle = 30f;
    /// <summary>
    /// Steering added away from a racer ahead.
    /// </summary>
    public float CollisionAvoidFactor = 0.1f;
    /// <summary>
    /// Layers of the racers to avoid (10 other cars, 18 the player); an empty mask turns detection
    /// off.
    /// </summary>
    public LayerMask racerDetectLayer = RacerLayers();
    public float detectionRange = 20f;
    /// <summary>
    /// How many data points ahead of the nearest one the car aims at.
    /// </summary>
    public int lookAheadPoints = 2;
    /// <summary>
    /// Angle off the aim point that gives full steering lock.
    /// </summary>
    public float fullLockAngle = 30f;

    // the inputs the AI asks for
    [HideInInspector]
    public float throttle, brake, steer;

    float avoidSteer;

    static LayerMask RacerLayers() {
        LayerMask mask = new LayerMask();
        mask.value = (1 << 10) | (1 << 18);
        return mask;
    }

    void Update() {
        RaceManager.DPdata[] DPs = RaceManager.Instance.DPs;
        int closest = 0;
        float best = Mathf.Infinity;
        for (int i = 0; i < DPs.Length; i++) {
            float d = (DPs[i].pos - transform.position).sqrMagnitude;
            if (d < best) {
                best = d;
                closest = i;
            }
        }

        Vector3 target = DPs[(closest + lookAheadPoints) % DPs.Length].pos;
        Vector3 local = transform.InverseTransformPoint(target);
        float angle = Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg;

        steer = Mathf.Clamp(angle / fullLockAngle + avoidSteer, -1f, 1f);
        throttle = 1f;
        brake = 0f;
    }

    public void activateRacerDetection() {
        CancelInvoke("DetectRacers");
        if (racerDetectLayer.value == 0) {
            return;
        }
        InvokeRepeating("DetectRacers", DedectionFrequency, DedectionFrequency);
    }

    public void deactivateRacerDetection() {
        CancelInvoke("DetectRacers");
        avoidSteer = 0f;
    }

    /// <summary>
    /// Looks for the nearest racer ahead within CollisionAvoidAngle and range, and steers away from
    /// its side.
    /// </summary>
    void DetectRacers() {
        avoidSteer = 0f;

        float nearest = detectionRange;
        foreach (RacerInfo racer in RaceManager.Instance.RegisteredRacers) {
            if (racer.vehicle == null || racer.vehicle == gameObject || racer.DQ || !OnDetectedLayer(racer.vehicle)) {
                continue;
            }

            Vector3 local = transform.InverseTransformPoint(racer.vehicle.transform.position);
            float distance = local.magnitude;
            float angle = Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg;
            if (local.z > 0f && distance < nearest && Mathf.Abs(angle) < CollisionAvoidAngle) {
                nearest = distance;
                avoidSteer = local.x >= 0f ? -CollisionAvoidFactor : CollisionAvoidFactor;
            }
        }
    }

    /// <summary>
    /// Whether the car's colliders are on a layer of racerDetectLayer (cars with collisions off
    /// are on layer 19).
    /// </summary>
    bool OnDetectedLayer(GameObject car) {
        VehicleController vc = car.GetComponent<VehicleController>();
        return (racerDetectLayer.value & (1 << vc.model.colliders[0].layer)) != 0;
    }
}
