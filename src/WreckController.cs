/*
 * Pushes the parent object's Rigidbody with Unity's explosion force, using the given parameters.
 */
using UnityEngine;

public class WreckController : MonoBehaviour {

	public void ApplyExplosiveForce(Vector3 explosionPos, float radius, float power, float lift) {
		
		transform.parent.GetComponent<Rigidbody>().AddExplosionForce(power, explosionPos, radius, lift);
	}

}
