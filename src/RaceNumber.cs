/*
 * Serializable race-number design: up to three digits plus three colour ids, which are resolved
 * through ColorSwatchDatabase each time a colour property is read.
 */
using UnityEngine;

[System.Serializable]
public class RaceNumber  {

    public int aNum;
    public int bNum;
    public int cNum;

    public int fillId;
    public int innerId;
    public int outerId;

    public string GetText()
    {
        var a = aNum.ToString("0");
        var b = bNum.ToString("0");
        var c = cNum.ToString("0");
        // A digit value of 10 leaves its position blank, e.g. digits 1, 10 and 7 give "17".
        if (aNum == 10)
        {
            a = string.Empty;
        }
        if (bNum == 10)
        {
            b = string.Empty;
        }
        if (cNum == 10)
        {
            c = string.Empty;
        }
        return a + b + c;
    }

    public Color fillColor {
        get { return ColorSwatchDatabase.Instance.GetColorFromId(fillId); }
    }

    public Color innerColor
    {
        get { return ColorSwatchDatabase.Instance.GetColorFromId(innerId); }
    }

    public Color outerColor
    {
        get { return ColorSwatchDatabase.Instance.GetColorFromId(outerId); }
    }

    /// <summary>
    /// Copies all six int fields into a new instance, so editing the clone leaves the original
    /// unchanged.
    /// </summary>
    public RaceNumber Clone()
    {
        RaceNumber clone = new RaceNumber();

        clone.aNum = this.aNum;
        clone.bNum = this.bNum;
        clone.cNum = this.cNum;
        clone.fillId = this.fillId;
        clone.innerId = this.innerId;
        clone.outerId = this.outerId;

        return clone;
    }
}
