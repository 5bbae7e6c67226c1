using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Cached WaitForSeconds, one per duration, so coroutines don't allocate a new one per wait.
/// </summary>
public static class Yielders
{
    static Dictionary<float, WaitForSeconds> waits;

    public static WaitForSeconds Get(float seconds)
    {
        if (waits == null)
        {
            waits = new Dictionary<float, WaitForSeconds>();
        }

        WaitForSeconds wait;
        if (!waits.TryGetValue(seconds, out wait))
        {
            wait = new WaitForSeconds(seconds);
            waits.Add(seconds, wait);
        }

        return wait;
    }
}
