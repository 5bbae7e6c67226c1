/// <summary>
/// Who drives a car: the local player, a bot, a remote player, nobody (a car shown in the menus),
/// or the local player in the destruction arena. Its name also names the car object
/// ("player vehicle").
/// </summary>
public enum VehicleMode {
    player,
    bot,
    remotePlayer,
    menus,
    arenaPlayer
}
