/*
 * Tints the colour swatch sprite; the border sprite is left unchanged here.
 */
using UnityEngine;

public class UIcolorButton : MonoBehaviour {

	public UISprite colorSprite;
	public UISprite borderSprite;

	public void setColor(Color color) {
		colorSprite.color = color;
	}
}
