using UnityEngine;

/// <summary>
/// Puts a race car that has stayed upside down or on its side for recoverDelay seconds back on
/// the racing line at the nearest data point, facing along the track.
/// </summary>
public class Recoverer : MonoBehaviour {

    public float recoverDelay = 3f;
    public float recoverHeight = 0.5f;

    float flippedTime;

    void Update() {
        if (transform.up.y > 0.3f) {
            flippedTime = 0f;
            return;
        }

        flippedTime += Time.deltaTime;
        if (flippedTime >= recoverDelay) {
            flippedTime = 0f;
            Recover();
        }
    }

    void Recover() {
        VehicleController vc = GetComponent<VehicleController>();
        RaceManager.DPdata dp = vc.GetClosestDP();
        transform.position = dp.pos + Vector3.up * recoverHeight;
        transform.rotation = Quaternion.Euler(0f, dp.angle, 0f);

        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}
