using UnityEngine;
using System.Collections;

/// <summary>
/// The track's ambient sound (crowd) fades. The loading screen stops a fade that is still running
/// before it opens, so no fade outlives its scene.
/// </summary>
public class trackSoundController : MonoBehaviour {

	static trackSoundController runningFade;

	public static void StopRunningTween() {
		if (runningFade != null) {
			runningFade.StopAllCoroutines();
			runningFade = null;
		}
	}
}
