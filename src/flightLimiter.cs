using UnityEngine;

/// <summary>
/// Keeps a race car from taking off: its upward speed is capped at maxRiseSpeed.
/// </summary>
public class flightLimiter : MonoBehaviour {

    public float maxRiseSpeed = 2f;

    Rigidbody body;

    void Awake() {
        body = GetComponent<Rigidbody>();
    }

    void Update() {
        Vector3 velocity = body.velocity;
        if (velocity.y > maxRiseSpeed) {
            velocity.y = maxRiseSpeed;
            body.velocity = velocity;
        }
    }
}
