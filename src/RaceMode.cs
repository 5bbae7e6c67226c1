/// <summary>
/// The kind of race loaded (GameManager.raceMode) or picked in the menus (menuMode); inactive when
/// no race is running.
/// </summary>
public enum RaceMode {
    inactive,
    demo,
    qualify,
    practice,
    hotLap,
    multiplayer,
    arena,
    champ,
    singleplayer
}
