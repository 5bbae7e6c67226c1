using UnityEngine;

/// <summary>
/// The player's input in the destruction arena, which is not enabled; only the type is named.
/// </summary>
public class ArenaInputController : MonoBehaviour
{
}
