/*
 * Toggles the paint-shop menu between menu and zoomed modes: each tap flips the mode, swaps the
 * button text, slides this object vertically over 0.3 s and zooms the menu car in or out.
 */
using UnityEngine;
using Prime31.ZestKit;

public class UItapToZoomMenu : MonoBehaviour {

    public TweenPosition leftTween;
    public TweenPosition centreTween;
    public TweenPosition rightTween;
    public TweenPosition backgroundTween;
    public TweenPosition purchaseTween;
    public UILabel buttonLabel;

    enum mode {
        menu,
        zoomed
    };

    /// <summary>
    /// Starts in menu mode, so the first tap zooms.
    /// </summary>
    mode Mode = mode.menu;

    public void onTapToZoomButton() {
        if (Mode == mode.zoomed) {
            openMenu();
        }
        else {
            zoom();
        }
    }

    public void zoom() {
        Mode = mode.zoomed;
        buttonLabel.text = "BACK";
        // Moves to local y -1600 when zoomed and back to -768 for the menu.
        TweenTo(-1600);
        GameManager.Instance.menuCar.ZoomInPaintBooth();
    }

    public void openMenu() {
        Mode = mode.menu;
        buttonLabel.text = "TAP TO ZOOM";
        TweenTo(-768);
        GameManager.Instance.menuCar.ZoomOutPaintBooth();
    }

    void TweenTo(int yPos) {
        transform.ZKlocalPositionTo(new Vector3(0, yPos, 0), 0.3f).start();
    }
}
