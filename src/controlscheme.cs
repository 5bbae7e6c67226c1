/// <summary>
/// Steering controls, saved as int; the settings button steps through them and wraps after
/// touchSteering.
/// </summary>
public enum controlscheme {
    tiltSteering,
    touchSteering
}
