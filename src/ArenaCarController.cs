using UnityEngine;

/// <summary>
/// An arena car's state as the arena screens read it. No arena game is built on it.
/// </summary>
public class ArenaCarController : MonoBehaviour
{
    public delegate void WreckEventHandler(GameObject wreck);
    /// <summary>
    /// The player's car was wrecked; the race camera turns to the wreck.
    /// </summary>
    public static event WreckEventHandler OnPlayerLost;

    public delegate void DriverEventHandler(DriverInfo sender);
    /// <summary>
    /// A bot's car was wrecked; its standings icon hides.
    /// </summary>
    public static event DriverEventHandler OnBotWrecked;

    public DriverInfo driver;
    public VehicleMode mode;

    /// <summary>
    /// 0 to 1; exactly 1 is wrecked.
    /// </summary>
    public float damage;

    /// <summary>
    /// 1-based place among the arena cars.
    /// </summary>
    public int standing;
}
