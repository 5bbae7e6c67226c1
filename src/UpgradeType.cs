/// <summary>
/// Index of an upgrade in VehicleData.upgrades: slots 0, 1 and 2 are engine, tyres and weight.
/// </summary>
public enum UpgradeType
{
    engine = 0,
    tires = 1,
    weight = 2,
}
