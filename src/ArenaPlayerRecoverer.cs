/*
 * Every 0.3 seconds, checks whether the object has dropped below y = -23 and, if so, moves it back
 * to the sp transform and zeroes its Rigidbody velocities.
 */
using UnityEngine;
using System.Collections;

public class ArenaPlayerRecoverer : MonoBehaviour {

	[HideInInspector] public Transform sp;
	bool isResetting = false;
	
	void Start() {
		StartCoroutine("CheckForStuck");
	}
	
	IEnumerator CheckForStuck() {
		while (enabled) {
			yield return new WaitForSeconds(0.3f);
			if (isFalling() && !isResetting) {
				StartCoroutine("ResetCar");
			}
		}
	}
	
	bool isFalling() {
		return transform.position.y < -23;
	}
	
	/// <summary>
	/// isResetting stays true for about 1.1 seconds, so later checks cannot start an overlapping
	/// reset.
	/// </summary>
	IEnumerator ResetCar() {
		isResetting = true;
		yield return new WaitForSeconds(0.1f);
		transform.rotation = sp.rotation;
		transform.position = sp.position;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		yield return new WaitForSeconds(1f);
		isResetting = false;
	}
}
