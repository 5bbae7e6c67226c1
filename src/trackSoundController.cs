using UnityEngine;

/// <summary>
/// The track's ambient sound. The loading screen calls StopRunningTween before it opens; no fade
/// runs here, so there is nothing to stop.
/// </summary>
public class trackSoundController : MonoBehaviour {

	public static void StopRunningTween() {
	}
}
