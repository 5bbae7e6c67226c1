/*
 * Toggles a purchase button: disable greys the price and turns off the collider so it takes no
 * clicks, and enable restores white and the collider.
 */
using UnityEngine;

public class UIpurchaseButton : MonoBehaviour
{
    public UISprite sprite;
    public UILabel price;
    public Color disabledColor;

    public void disable()
    {
        price.color = disabledColor;
        // Requires a Collider component on this GameObject.
        GetComponent<Collider>().enabled = false;
    }

    public void enable( int newPrice)
    {
        price.color = Color.white;
        GetComponent<Collider>().enabled = true;
    }
}
