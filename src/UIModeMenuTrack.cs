/*
 * Holds a track map's sprite and the anchors where the mode buttons sit.
 */
using UnityEngine;

public class UIModeMenuTrack : MonoBehaviour {
    public UISprite sprite;
    public Transform[] btnPositions;

}
