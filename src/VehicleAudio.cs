using UnityEngine;

/// <summary>
/// The local player's engine sound, played through AudioController: it starts with the car, stops
/// while the race is paused, and FadeOutAll silences it for good at the end of a race.
/// </summary>
public class VehicleAudio : MonoBehaviour {

    public string engineSound = "engine";
    /// <summary>
    /// How much the throttle raises the engine pitch.
    /// </summary>
    public float engineThrottlePitchFactor = 1f;

    bool isPlaying;
    bool isFadedOut;

    void Start() {
        VehicleController vc = GetComponent<VehicleController>();
        // Only the local player's car is heard; other cars stay silent.
        if (vc.mode == VehicleMode.player) {
            Play();
        }
    }

    void OnEnable() {
        GameManager.OnRacePause += OnRacePause;
    }

    void OnDisable() {
        GameManager.OnRacePause -= OnRacePause;
    }

    void OnDestroy() {
        Stop();
    }

    void OnRacePause(bool paused) {
        if (paused) {
            Stop();
        } else {
            VehicleController vc = GetComponent<VehicleController>();
            if (vc.mode == VehicleMode.player) {
                Play();
            }
        }
    }

    /// <summary>
    /// Silences every sound of this car; it stays silent afterwards.
    /// </summary>
    public void FadeOutAll() {
        isFadedOut = true;
        Stop();
    }

    void Play() {
        if (!isPlaying && !isFadedOut) {
            AudioController.Play(engineSound);
            isPlaying = true;
        }
    }

    void Stop() {
        if (isPlaying) {
            AudioController.Stop(engineSound);
            isPlaying = false;
        }
    }
}
