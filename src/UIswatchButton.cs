/*
 * Colour swatch button that stores an ID and reports it to the paint shop's swatch list when
 * clicked.
 */
using UnityEngine;

public class UIswatchButton : MonoBehaviour {

    public UISprite colorSprite;

    public int ID;

    public void setColor(Color color) {
        colorSprite.color = color;
    }

    public void setID(int newID) {
        ID = newID;
    }

    void OnClick() {
        GameManager.Instance.paintshop.swatches.OnItemClicked(ID);
    }
}
