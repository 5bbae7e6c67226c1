using UnityEngine;

/// <summary>
/// Bools in PlayerPrefs, stored as 1 or 0. A missing key reads as false.
/// </summary>
public static class PlayerPrefsPlus
{
    public static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
