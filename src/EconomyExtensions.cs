/// <summary>
/// Price checks against the player's credits.
/// </summary>
public static class EconomyExtensions
{
    /// <summary>
    /// True when the player's credits cover the price.
    /// </summary>
    public static bool isAffordable(this int price)
    {
        return GameManager.credits >= price;
    }
}
