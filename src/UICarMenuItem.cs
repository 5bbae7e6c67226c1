/*
 * Shows one car entry in a menu. Init stores the vehicle, Refresh copies its name, description,
 * icon, purchase state and category icon into the widgets, and OnBtn reports the entry to the cars
 * menu.
 */
using UnityEngine;

public class UICarMenuItem : MonoBehaviour {

    public UILabel buttonLabel;
    public UILabel subheadingLabel;
    public UISprite graphicSprite;
    public UISprite purchasedSprite;
    public UISprite categorySprite;

    [System.NonSerialized]
    public VehicleData vehicle;


    public void Init(VehicleData _vehicle) {
        vehicle = _vehicle;
    }

    public void Refresh() {

        // If Refresh is called before Init, it only logs a message and leaves the widgets
        // unchanged.
        if (vehicle == null) {
            Debug.Log("no vehicle data cached!");
            return;
        }

        buttonLabel.text = vehicle.name;
        subheadingLabel.text = vehicle.description.ToUpper();
        graphicSprite.spriteName = vehicle.iconName;
        // A purchased car shows the purchased sprite at alpha 1, and an unpurchased car hides it
        // at alpha 0.
        purchasedSprite.alpha = (vehicle.purchased) ? 1 : 0;

        categorySprite.spriteName = vehicle.category.iconSpriteName;

    }

    public void OnBtn() {
        GameManager.Instance.carsMenu.SelectItem(this);
    }
}
