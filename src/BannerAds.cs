using UnityEngine;

/// <summary>
/// The banner ad shown under the header in the menus. No banner network is built in here, so a
/// banner is only the state the header lays itself out by, and each change prints a log line.
/// </summary>
public static class BannerAds
{
    /// <summary>
    /// Height of the banner on screen: none when no banner shows, extraHigh for the tall tablet
    /// banner, standard for the phone banner.
    /// </summary>
    public enum Type
    {
        none,
        standard,
        extraHigh
    }

    public static Type heightType = Type.none;

    // Set by the remove-ads and unlock-everything purchases; no banner shows afterwards.
    static bool deactivated;

    public static void Init()
    {
    }

    /// <summary>
    /// Shows a banner unless one already shows or ads were switched off.
    /// </summary>
    public static void ShowBannerAd()
    {
        if (deactivated || heightType != Type.none)
        {
            return;
        }

        heightType = (Device.screenType == ScreenType.ipad) ? Type.extraHigh : Type.standard;
        Debug.Log("BannerAds: showing banner (" + heightType + ")");
    }

    public static void DestroyBannerAd()
    {
        if (heightType == Type.none)
        {
            return;
        }

        heightType = Type.none;
        Debug.Log("BannerAds: banner removed");
    }

    /// <summary>
    /// Removes the banner for good (until the next start). Rewarded videos stay available.
    /// </summary>
    public static void DeactivateAllAdvertisements()
    {
        deactivated = true;
        DestroyBannerAd();
    }
}
