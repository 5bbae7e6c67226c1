// Stand-in for UnityCar's Wing, written for this project: holds the aerodynamic settings the game sets; no simulation.
using UnityEngine;

public class Wing : MonoBehaviour
{
	public float dragCoefficient;
	public float area;
	public float downForce;
}
