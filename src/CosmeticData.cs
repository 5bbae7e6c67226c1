/*
 * Serializable paint, hood sticker and race number choices for a car; Clone returns a new object
 * whose race number is cloned as well.
 */
using UnityEngine;

[System.Serializable]
public class CosmeticData
{
    public int bodyColorId;
    public int hoodStickerId;           

    public RaceNumber number = new RaceNumber();
        
    /// <summary>
    /// Looked up in the swatch database on every read, so it follows bodyColorId.
    /// </summary>
    public Color bodyColor
    {
        get { return ColorSwatchDatabase.Instance.GetColorFromId(bodyColorId); }
    }

    public CosmeticData Clone()
    {
		CosmeticData data = new CosmeticData();
		data.bodyColorId = bodyColorId;
		data.hoodStickerId = hoodStickerId;
		data.number = number.Clone();
		
		return data;
	}
}
