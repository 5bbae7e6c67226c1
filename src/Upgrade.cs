using UnityEngine;

/// <summary>
/// One paid upgrade of a vehicle (engine, tyres or weight). Stage 0 is the stock part; each bought
/// stage moves to the next entry of stageSettings.
/// </summary>
[System.Serializable]
public class Upgrade
{
    public string name;
    public int stage;

    /// <summary>
    /// stagePrices[i] is the price of going from stage i to stage i + 1, so its length is the
    /// number of stages that can be bought.
    /// </summary>
    public int[] stagePrices;

    /// <summary>
    /// The physical value at each stage, from stage 0 to maxStage: engine power, tyre level or
    /// mass.
    /// </summary>
    public float[] stageSettings;

    /// <summary>
    /// How the setting is shown, e.g. "{0:0} HP".
    /// </summary>
    public string displayFormat = "{0:0}";

    public int maxStage
    {
        get { return stagePrices.Length; }
    }

    public bool isMaxed()
    {
        return stage >= maxStage;
    }

    public int nextStagePrice
    {
        get { return isMaxed() ? 0 : stagePrices[stage]; }
    }

    /// <summary>
    /// Slider value for the menus: 0 at the stock part, 1 when maxed.
    /// </summary>
    public float stageNormalized
    {
        get { return maxStage > 0 ? Mathf.Clamp01((float)stage / maxStage) : 1f; }
    }

    public float setting
    {
        get { return stageSettings[Mathf.Clamp(stage, 0, stageSettings.Length - 1)]; }
    }

    public string displaySetting
    {
        get { return string.Format(displayFormat, setting); }
    }
}
