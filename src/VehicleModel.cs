/*
 * Holds the references for one car model that VehicleFactory copies onto the controller. The
 * wheels and wheelSizes arrays need four entries, and camLookAts needs at least four. DamagePanel
 * pairs a trigger with its intact part and its damaged part.
 */
using UnityEngine;
using System.Collections.Generic;

public class VehicleModel : MonoBehaviour {

	[System.Serializable]
	public class DamagePanel {
		public Collider trigger;
		public GameObject normalPart;
		public GameObject damagedPart;
	}
	
	public GameObject[]	liveryParts;
	public GameObject[]	colliders;
	public GameObject[]	wheels;								// wheel mesh
	public float[] 		wheelSizes = new float[4];			// size of wheels in unity units.
	public Transform[]	camLookAts;	
	public GameObject	hoodSponsorPart;
	public GameObject[]	raceNumMesh;
	public GameObject 	bodyMesh;	

	public Transform centreOfMass;
	public List<DamagePanel> damagePanels;
	public Transform rearviewCamNull;
	public Transform steeringWheel;
}
