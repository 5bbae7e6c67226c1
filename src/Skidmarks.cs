using UnityEngine;

/// <summary>
/// The track scene's skid marks. Wheel sliding is not simulated here, so none are laid and Reset,
/// called before the scene changes, has none to clear.
/// </summary>
public class Skidmarks : MonoBehaviour {

    static Skidmarks instance;

    public static Skidmarks Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<Skidmarks>();
            }
            return instance;
        }
    }

    void Awake() {
        instance = this;
    }

    public void Reset() {
    }
}
