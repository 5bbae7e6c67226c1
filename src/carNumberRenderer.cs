using UnityEngine;

/// <summary>
/// Paints the race number on the car model's number meshes: the three digits (10 = no digit) and
/// the fill, inner and outer colours.
/// </summary>
public class carNumberRenderer : MonoBehaviour {

    /// <summary>
    /// The number as shown, e.g. "47".
    /// </summary>
    [HideInInspector]
    public string text = string.Empty;

    public void Apply(RaceNumber number) {
        text = number.GetText();

        VehicleController vc = GetComponent<VehicleController>();
        foreach (GameObject numberMesh in vc.model.raceNumMesh) {
            Renderer r = numberMesh.GetComponent<Renderer>();
            r.material.SetFloat("_DigitA", number.aNum);
            r.material.SetFloat("_DigitB", number.bNum);
            r.material.SetFloat("_DigitC", number.cNum);
            r.material.SetColor("_FillColor", number.fillColor);
            r.material.SetColor("_InnerColor", number.innerColor);
            r.material.SetColor("_OuterColor", number.outerColor);
        }
    }
}
