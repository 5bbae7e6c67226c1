/*
 * One row of the championship event list: on Start it sizes its four labels by screen type, and
 * Darken or Highlight set the alpha of all six widgets together.
 */
using UnityEngine;

public class UIChampEventItem : MonoBehaviour {
	public GameManager gm;
	public UILabel raceLabel;
	public UILabel eventNameLabel;
	public UILabel eventTypeLabel;
	public UILabel placingLabel;
	public UISprite bgSprite;
	public UISprite iconSprite;

	public void Start()
	{
		// The initial 100 is always replaced: wide iPhone screens keep 100, iphone gets 85 and
		// every other screen type 75.
		int fontSize = 100;
		//slightly smaller font for smaller screens
		if(Device.screenType == ScreenType.iphoneWide)
		{
			fontSize = 100;
		}
		else if(Device.screenType == ScreenType.iphone)
		{
			fontSize = 85;
		}
		else
		{
			fontSize = 75;
		}
        raceLabel.fontSize = fontSize;
		eventNameLabel.fontSize = fontSize;
		eventTypeLabel.fontSize = fontSize;
		placingLabel.fontSize = fontSize;
	}

	/// <summary>
	/// Darkened rows use 0.4 alpha; Highlight restores full opacity.
	/// </summary>
	public void Darken()
	{
		var darkAlpha = 0.4f;
		raceLabel.alpha = darkAlpha;
		eventNameLabel.alpha = darkAlpha;
		eventTypeLabel.alpha = darkAlpha;
		placingLabel.alpha = darkAlpha;
		bgSprite.alpha = darkAlpha;
		iconSprite.alpha = darkAlpha;
	}

	public void Highlight()
	{
		raceLabel.alpha = 1f;
		eventNameLabel.alpha = 1f;
		eventTypeLabel.alpha = 1f;
		placingLabel.alpha = 1f;
		bgSprite.alpha = 1f;
		iconSprite.alpha = 1f;
	}
}
