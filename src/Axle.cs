/// <summary>
/// One axle's wheels and settings (UnityCar's Axle).
/// </summary>
[System.Serializable]
public class Axle {

    /// <summary>
    /// GameStartup's vehicle base fills these from the controller's wheels: indices 0 and 1 go to
    /// the front axle, 2 and 3 to the rear, left before right.
    /// </summary>
    public Wheel leftWheel;
    public Wheel rightWheel;

    public float suspensionTravel = 0.2f;
    public float suspensionRate = 20000f;
    public float bumpRate = 4000f;
    public float reboundRate = 4000f;
    public float fastBumpFactor = 0.3f;
    public float fastReboundFactor = 0.3f;
    public float antiRollBarRate = 10000f;
    public float brakeFrictionTorque = 1500f;
    public float forwardGripFactor = 1f;
    public float sidewaysGripFactor = 1f;
    /// <summary>
    /// Has no initializer, so it stays 0 until set.
    /// </summary>
    public float optimalTiresPressure;
}
