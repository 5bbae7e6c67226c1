using UnityEngine;

/// <summary>
/// One physics wheel (the game's copy of UnityCar's Wheel): its radius, steering lock and the
/// track's grip profile. Wheel physics is not simulated here.
/// </summary>
public class Wheel : MonoBehaviour {

    public float radius = 0.34f;
    public float maxSteeringAngle = 33f;

    /// <summary>
    /// The track surface set by Setup; null keeps the wheel's own grip.
    /// </summary>
    [System.NonSerialized]
    public Surface surface;

    public void Setup(Surface surface) {
        this.surface = surface;
    }
}
