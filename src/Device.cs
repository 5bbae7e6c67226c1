using UnityEngine;

/// <summary>
/// What the game needs to know about the device it runs on.
/// </summary>
public static class Device
{
    // Devices with less memory than this count as low-end.
    const int SLOW_DEVICE_MEMORY_MB = 1024;

    /// <summary>
    /// A low-end device: multiplayer hides bots, the championship start is shorter, the start menu
    /// shows a compact grid and banner ads are shown.
    /// </summary>
    public static bool IsSlow
    {
        get { return SystemInfo.systemMemorySize < SLOW_DEVICE_MEMORY_MB; }
    }

    /// <summary>
    /// The screen's shape from its aspect ratio: about 4:3 is ipad, about 3:2 iphone and anything
    /// wider (16:9) iphoneWide.
    /// </summary>
    public static ScreenType screenType
    {
        get
        {
            float aspect = (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height);

            if (aspect < 1.4f)
            {
                return ScreenType.ipad;
            }
            else if (aspect < 1.6f)
            {
                return ScreenType.iphone;
            }

            return ScreenType.iphoneWide;
        }
    }
}
