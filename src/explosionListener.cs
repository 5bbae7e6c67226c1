/*
 * Applies explosion force to the Rigidbody on this object's grandparent.
 */
using UnityEngine;

public class explosionListener : MonoBehaviour {

	public void ApplyExplosiveForce(Vector3 explosionPos, float radius, float power, float lift) {
		
		transform.parent.parent.GetComponent<Rigidbody>().AddExplosionForce(power, explosionPos, radius, lift);
	}

}
