using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The track scene's skid marks (wheel sliding is not simulated here, so none are laid). Reset
/// clears them before the scene changes.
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

    [System.NonSerialized]
    public List<Vector3> marks = new List<Vector3>();

    void Awake() {
        instance = this;
    }

    public void Reset() {
        marks.Clear();
    }
}
