using UnityEngine;

/// <summary>
/// One physics wheel (the game's copy of UnityCar's Wheel): its radius and steering lock. Wheel
/// physics is not simulated here, so the track's surface (Setup) changes nothing.
/// </summary>
public class Wheel : MonoBehaviour {

    public float radius = 0.34f;
    public float maxSteeringAngle = 33f;

    public void Setup(Surface surface) {
    }
}
