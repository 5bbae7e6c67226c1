/*
 * Follows one target from a list at a fixed world offset while looking at it, and jumps to a
 * random target every secondsPerCar seconds; LateUpdate does nothing until Init sets a target.
 */
using UnityEngine;
using System.Collections.Generic;

public class DemoCamera : MonoBehaviour {

	public float height;
	public float dist;
	public float sideways;
	public float secondsPerCar;
	
	List<GameObject> targets;
	GameObject target;
	float timer;
	
	public void Init(List<GameObject> _targets) {
		targets = _targets;
		
		// Starts on index 3, or on the last car when fewer than four are given.
		int i = Mathf.Clamp (3, 0, targets.Count - 1);
		SetTargetByIndex (i);

		gameObject.SetActive(true);
	}
	
	void SelectRandomTarget() {
		SetTargetByIndex (Random.Range (0, targets.Count));
	}

	void SetTargetByIndex(int index) {
		target = targets [index];
		transform.SetParent (target.transform);
		// Flipping dist on each switch puts the camera on the opposite side of the next car.
		dist*=-1;		
	}	
	
	void LateUpdate () {
		
		if (target == null) { return; }
		
		timer += Time.deltaTime;
		
		if (timer > secondsPerCar) {
			timer = 0;
			SelectRandomTarget ();
		}
		
		transform.position = target.transform.position + (Vector3.up * height) + (Vector3.right * dist) + (Vector3.forward * sideways);	
		
		transform.LookAt(target.transform.position);

	}
}
