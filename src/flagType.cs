/// <summary>
/// The flag the HUD shows; inactive (no flag) is the default of the serialized UIHUD.flagMode.
/// </summary>
public enum flagType {
    inactive,
    green,
    black,
    blackCross
}
