/*
 * Shows one driver's entry in the standings: vehicle sprites tinted with the body colour, the race
 * number drawn in three layered labels, and a signed time gap. Set stores the driver and gap and
 * picks the sprite names but leaves everything hidden. Refresh shows and fills the entry, and
 * Clear, which also runs on enable, hides it again.
 */
using UnityEngine;

public class UIstandings : MonoBehaviour {
    public Color plusColor;
    public Color minusColor;
    public UILabel fillLabel;
    public UILabel innerBorderLabel;
    public UILabel outerBorderLabel;
    public UISprite colorOverlaySprite;
    public UISprite baselayerSprite;
    public UILabel gapLabel;

    DriverInfo driver;
    float gap;

    void OnEnable() {
        Clear();
    }

    public void Set(DriverInfo newDriver, float newGap) {

        driver = newDriver;
        gap = newGap;

        // The vehicle id is padded to two digits, e.g. 7 gives "vehicle07 color" and "vehicle07
        // base".
        colorOverlaySprite.spriteName = "vehicle" + driver.vehicleId.ToString("00") + " color";
        baselayerSprite.spriteName = "vehicle" + driver.vehicleId.ToString("00") + " base";
    }

    public void Clear() {
        colorOverlaySprite.alpha = 0;
        baselayerSprite.alpha = 0;
        fillLabel.text = string.Empty;
        innerBorderLabel.text = string.Empty;
        outerBorderLabel.text = string.Empty;
        gapLabel.text = string.Empty;
    }

    public void Refresh() {

        // Calling Refresh before any Set only logs a warning.
        if(null==driver){
            Debug.LogWarning("UIStanding.driver == null " + gameObject.name);
            return;
        }

        colorOverlaySprite.alpha = 1;
        baselayerSprite.alpha = 1;
        colorOverlaySprite.color = driver.cosmeticInfo.bodyColor;
        fillLabel.text = driver.cosmeticInfo.number.GetText();
        innerBorderLabel.text = driver.cosmeticInfo.number.GetText();
        outerBorderLabel.text = driver.cosmeticInfo.number.GetText();
        fillLabel.color = driver.cosmeticInfo.number.fillColor;
        innerBorderLabel.effectColor = driver.cosmeticInfo.number.innerColor;
        outerBorderLabel.effectColor = driver.cosmeticInfo.number.outerColor;

        // Three decimals; a positive gap gets a plus sign and plusColor, e.g. 1.5 gives "+1.500",
        // while zero or a negative gap uses minusColor, e.g. -0.25 gives "-0.250".
        string gapText = gap.ToString("0.000");

        if (gap > 0) {
            gapText = "+" + gapText;
            gapLabel.color = plusColor;
        }
        else {
            gapLabel.color = minusColor;
        }
        gapLabel.text = gapText;
        gapLabel.transform.localScale = new Vector3(1.3f, 1f, 1f);
    }
}
