/*
 * Turns fields that an AI sets through ApplyInput, EngageReverse and StopCar into driving input.
 */
using UnityEngine;

public class arenaBotInputController : VehicleInput {

	public float AISteer = 0; 
	public float AIBrake = 0;
	public int AIGear = 0;
	public bool isReversing = false;
	public bool isFlipped = false;

	public ArenaBotAI AI;

	protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear) 
	{
		
		brakeInput = AIBrake;
		handbrakeInput = 0;
		clutchInput = 0;
		startEngineInput = false;
		
		if (isFlipped) throttleInput = 0;
		else throttleInput = 1;
		
		// While reversing, steering is zeroed and the gear comes from AIGear, which EngageReverse
		// sets to 0 while also turning off automatic shifting; otherwise the brake is released and
		// the drivetrain keeps its own gear.
		if (isReversing) {
			steerInput = 0;
			targetGear = AIGear;
		} else {
			AIBrake = 0;
			targetGear = drivetrain.gear;
			steerInput = AISteer;
		}

	}
	
	public void ApplyInput(float Steer, bool reverse, bool flipped) {

		AISteer = Steer;
		isReversing = reverse;
		isFlipped = flipped;
	}
	
	public void EngageReverse() {
		drivetrain.automatic = false;
		AIBrake = 0;
		AIGear = 0;
	}
	
	public void StopCar() {
		AIGear = 1;
		AIBrake = 1;
		drivetrain.automatic = true;
	}

}
