using UnityEngine;

/// <summary>
/// Network sync of a car's rigidbody for multiplayer: a remote car is drawn
/// m_InterpolationBackTime seconds in the past and extrapolated up to m_ExtrapolationLimit seconds
/// when updates stop. The local player's own car disables it. The network stand-in carries no
/// remote car states, so it only holds its settings.
/// </summary>
public class NetworkRigidbody : MonoBehaviour {

    public double m_InterpolationBackTime = 0.1;
    public double m_ExtrapolationLimit = 0.5;
}
