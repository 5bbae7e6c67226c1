/*
 * One entry in the tracks list; it shows its track's name, icon and purchase tick and reports taps
 * to the list.
 */
using UnityEngine;

public class UIModeMenuTrackItem : MonoBehaviour {
    [System.NonSerialized]
    public trackClass track;
    public UILabel headingLabel;
    public UISprite graphicSprite;
    public GameObject purchasedTick;
    public Transform selectedScaleOffset;
    public UISprite selectedBorder;
    public Color unselectedColor;
    public Color selectedColor;

    public void Init(trackClass _track)
    {
        track = _track;
    }

    public void Select()
    {

    }

    public void Deselect()
    {

    }

    public void Refresh()
    {
        if (track != null)
        {
            headingLabel.text = track.name;
            graphicSprite.spriteName = track.iconName;
            purchasedTick.SetActive(track.purchased);
        }
    }

    /// <summary>
    /// Goes through the list rather than the mode menu, so the selector and item states update
    /// before the panel redraws.
    /// </summary>
    public void OnBtn()
    {
        GameManager.Instance.modeMenu.tracksMenu.SelectItem(this);
    }
}
