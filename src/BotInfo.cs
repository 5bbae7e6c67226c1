/*
 * Extends DriverInfo with the id of a bot's default vehicle.
 */
using UnityEngine;

[System.Serializable]
public class BotInfo : DriverInfo 
{
    public int defaultVehicleId;
}
