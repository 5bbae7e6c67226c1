/// <summary>
/// A track's surface for the physics wheels (one for the player, one for bots). Wheel physics is
/// not simulated here, so it holds no settings.
/// </summary>
[System.Serializable]
public class Surface {
}
