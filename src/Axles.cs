using UnityEngine;

/// <summary>
/// The car's two axles (the game's copy of UnityCar's Axles) with their suspension, tyre and
/// brake settings; the factory tunes them per driver.
/// </summary>
public class Axles : MonoBehaviour {

    public Axle frontAxle = new Axle();
    public Axle rearAxle = new Axle();
}
