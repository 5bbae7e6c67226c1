/*
 * Drives the in-race HUD slot, which shows one panel at a time: minimap, rear-view mirror,
 * standings or an empty placeholder, plus separate qualifying, hot-lap and arena layouts. open
 * hides every panel, initialises the minimap, then shows the panel stored in widget. Each press of
 * the switch button moves that field on through nextWidget, which then calls switchTo. The
 * qualifying, hot-lap and arena entry points hide the regular panels and the button instead. close
 * clears icons on the minimap and both standings displays before hiding the HUD.
 */
using UnityEngine;
using System.Collections;

public class UIHUDWidgets : MonoBehaviour
{
	public GameManager gm;
	public TweenAlpha tweener;
	public widgetType widget;
	public minimapWidget minimap;
	public UIStandingsWidget standings;
	public UIwidgetMirror rearViewMirror;
	public GameObject empty;
	public UIwidgetQualifying qualifying;
	public UIwidgetHotLap hotLap;

	public UIWidget_arenaStandings arenaStandings;
	public UIwidgetMirror arenaRearViewMirror;


	public GameObject button;

	
	public UIPanel panel;

	/// <summary>
	/// nextWidget wraps when the index reaches this count, so the wrap is correct only while
	/// widgetType values run 0, 1, 2 and so on without gaps.
	/// </summary>
	private int numberOfWidgets = System.Enum.GetValues (typeof(widgetType)).Length;


	/// <summary>
	/// Every panel is deactivated first so nothing from a previous mode stays visible, and
	/// minimap.Init runs before this object is activated.
	/// </summary>
	public void open()
	{
		button.SetActive(false);
		empty.gameObject.SetActive(false);
		qualifying.gameObject.SetActive(false);
		arenaRearViewMirror.gameObject.SetActive(false);
		hotLap.gameObject.SetActive(false);
		standings.gameObject.SetActive(false);
		minimap.gameObject.SetActive(false);
		rearViewMirror.gameObject.SetActive(false);
		arenaStandings.gameObject.SetActive(false);

		minimap.Init();

		this.gameObject.SetActive(true);
		// The stored selection is shown again, so the panel the player last chose carries over to
		// the next open.
		switchTo(widget);
	}

	/// <summary>
	/// Hides the regular panels and the switch button, so the player cannot cycle during
	/// qualifying; qualifying.Open handles showing its own panel.
	/// </summary>
	public void OpenQualifying()
	{
		this.gameObject.SetActive(true);
		button.SetActive(false);
		NGUITools.SetActive(minimap.gameObject, false);
		NGUITools.SetActive(rearViewMirror.gameObject, false);
		NGUITools.SetActive(standings.gameObject, false);
		NGUITools.SetActive(empty.gameObject, false);
		NGUITools.SetActive(arenaStandings.gameObject, false);
		NGUITools.SetActive(arenaRearViewMirror.gameObject, false);
		NGUITools.SetActive(hotLap.gameObject, false);
		
		qualifying.Open();
	}

	/// <summary>
	/// Same as OpenQualifying, but leaves the hot-lap panel to hotLap.Open.
	/// </summary>
	public void OpenHotLap()
	{
		this.gameObject.SetActive(true);
		button.SetActive(false);
		NGUITools.SetActive(minimap.gameObject, false);
		NGUITools.SetActive(rearViewMirror.gameObject, false);
		NGUITools.SetActive(standings.gameObject, false);
		NGUITools.SetActive(empty.gameObject, false);
		NGUITools.SetActive(arenaStandings.gameObject, false);
		NGUITools.SetActive(arenaRearViewMirror.gameObject, false);
		NGUITools.SetActive(qualifying.gameObject, false);
		
		hotLap.Open();
	}

	public void OpenPractice()
	{
		
	}

	/// <summary>
	/// This is an iterator, so its body runs only when started through StartCoroutine.
	/// </summary>
	public IEnumerator OpenArena()
	{
		this.gameObject.SetActive(true);
		button.SetActive(false);
		NGUITools.SetActive(minimap.gameObject, false);
		NGUITools.SetActive(rearViewMirror.gameObject, false);
		NGUITools.SetActive(standings.gameObject, false);
		NGUITools.SetActive(empty.gameObject, false);
		NGUITools.SetActive(qualifying.gameObject, false);
		NGUITools.SetActive(hotLap.gameObject, false);
		
		// The arena panels change one frame later, starting with standings visible and the mirror
		// hidden.
		yield return null;
		
		NGUITools.SetActive(arenaRearViewMirror.gameObject, false);
		NGUITools.SetActive(arenaStandings.gameObject, true);
		NGUITools.SetActiveChildren(arenaStandings.gameObject, true);

	}

	/// <summary>
	/// Swaps the arena standings for the arena mirror; SetActiveChildren also toggles each panel's
	/// descendants.
	/// </summary>
	private void OnSwitchToArenaMirror()
	{
		NGUITools.SetActive(arenaStandings.gameObject, false);
		NGUITools.SetActiveChildren(arenaStandings.gameObject, false);
		
		NGUITools.SetActive(arenaRearViewMirror.gameObject, true);
		NGUITools.SetActiveChildren(arenaRearViewMirror.gameObject, true);
	}
	
	/// <summary>
	/// The reverse of OnSwitchToArenaMirror.
	/// </summary>
	private void OnSwitchToArenaStandings()
	{
		NGUITools.SetActive(arenaRearViewMirror.gameObject, false);
		NGUITools.SetActiveChildren(arenaRearViewMirror.gameObject, false);
		
		NGUITools.SetActive(arenaStandings.gameObject, true);
		NGUITools.SetActiveChildren(arenaStandings.gameObject, true);
	}

	
	/// <summary>
	/// Icons are cleared before the HUD object is deactivated.
	/// </summary>
	public void close()
	{
		minimap.ClearIcons();
		standings.ClearIcons();
		arenaStandings.ClearIcons();
		NGUITools.SetActive(this.gameObject, false);
	}
	
	/// <summary>
	/// The press is ignored unless the current race mode is multiplayer, champ or singleplayer.
	/// </summary>
	public void OnSwitchButton()
	{
		if(GameManager.Instance.raceMode == RaceMode.multiplayer ||
		   GameManager.Instance.raceMode == RaceMode.champ ||
		   GameManager.Instance.raceMode == RaceMode.singleplayer)
		{
			nextWidget();
		}
	}
	
	
	/// <summary>
	/// With N enum values, the last index N-1 plus one equals N, so the selection wraps back to
	/// minimap.
	/// </summary>
	private void nextWidget()
	{
		widget = (widgetType)((int)widget +1);
		if((int)widget == numberOfWidgets)
		{
			widget = widgetType.minimap;
		}
		
		switchTo(widget);
	}
	
	
	/// <summary>
	/// Hides all eight panels and shows the button, then activates only the chosen panel with its
	/// children. A value outside the four cases leaves every panel hidden but the button showing.
	/// </summary>
	private void switchTo(widgetType selection)
	{
		NGUITools.SetActive(minimap.gameObject, false);
		NGUITools.SetActive(rearViewMirror.gameObject, false);
		NGUITools.SetActive(standings.gameObject, false);
		NGUITools.SetActive(empty.gameObject, false);
		NGUITools.SetActive(qualifying.gameObject, false);
		NGUITools.SetActive(hotLap.gameObject, false);
		NGUITools.SetActive(arenaStandings.gameObject, false);
		NGUITools.SetActive(arenaRearViewMirror.gameObject, false);
		button.SetActive(true);
		
		
		switch(selection)
		{
		case widgetType.minimap:
				NGUITools.SetActive(minimap.gameObject, true);
				NGUITools.SetActiveChildren(minimap.gameObject, true);
			break;
		case widgetType.rearViewMirror:
				NGUITools.SetActive(rearViewMirror.gameObject, true);
				NGUITools.SetActiveChildren(rearViewMirror.gameObject, true);
			break;
		case widgetType.standings:
				NGUITools.SetActive(standings.gameObject, true);
				NGUITools.SetActiveChildren(standings.gameObject, true);
			break;
		case widgetType.empty:
				NGUITools.SetActive(empty.gameObject, true);
				NGUITools.SetActiveChildren(empty.gameObject, true);
			break;
		}
	}

}
