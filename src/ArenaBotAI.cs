using UnityEngine;

/// <summary>
/// The arena bots' driver, which is not enabled; only the type is named.
/// </summary>
public class ArenaBotAI : MonoBehaviour
{
}
