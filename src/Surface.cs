/// <summary>
/// A track's tyre grip profile for the physics wheels (one for the player, one for bots); null
/// leaves the wheels as they are.
/// </summary>
[System.Serializable]
public class Surface {

    public float forwardGripFactor = 1f;
    public float sidewaysGripFactor = 1f;
    public float rollingFrictionFactor = 1f;
}
