// Stand-in for UnityCar's Drivetrain, written for this project: holds the engine and gearbox settings the game sets; no simulation.
using UnityEngine;

public class Drivetrain : MonoBehaviour
{
	public float maxPower;
	public float maxTorque;
	public float drivetrainInertia;
	public float engineFrictionFactor;
	public float[] gearRatios;
	// gear index into gearRatios: 0 reverse, 1 neutral (a car at rest), 2 first...
	public int gear = 1;
	public bool automatic = true;
}
