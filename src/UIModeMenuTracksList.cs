/*
 * Builds and manages the row of entries in the mode menu. On the first Open it instantiates one
 * item per game track, with a class events entry before them and a championship entry after, and
 * selects the item for the current track. Later opens reselect the remembered item. Selecting an
 * item moves the selector under it and forwards its track to UIModeMenu.SelectItem, which redraws
 * the mode panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIModeMenuTracksList : MonoBehaviour {
    public Transform selector;
    public GameObject itemPrefab;
    public float spacing;
    public Vector3 offset;

    List<UIModeMenuTrackItem> items = new List<UIModeMenuTrackItem>();

    UIModeMenuTrackItem selectedItem;

    /// <summary>
    /// This entry and the championship one are not in GameManager's track list, so
    /// UIModeMenu.SelectItem leaves the track id and settings unchanged for them. They are marked
    /// purchased so they don't show as locked.
    /// </summary>
    trackClass classEventsDummyTrack = new trackClass() 
    { 
        name = "CLASS EVENTS",
        iconName = "class events",
        purchased = true, 
        selectedMode = RaceMode.singleplayer, 
        spSelectedMode = SinglePlayerManager.Mode.classEvents
    };

    trackClass championshipDummyTrack = new trackClass()
    {
        name = "CHAMPIONSHIP",
        iconName = "championship",
        purchased = true,
        selectedMode = RaceMode.champ,
    };

    public void Open()
    {
        // Items are built only once, on the first Open.
        if (items.Count == 0)
        {
            items.Add(CreateItem(0, classEventsDummyTrack));

            List<trackClass> tracks = GameManager.Instance.tracks;
            // Item index i holds GameManager track i-1, leaving 0 for class events. For example,
            // with 5 tracks items 1 to 5 are tracks and item 6 is the championship.
            for (int i = 1; i != tracks.Count+1; ++i)
            {
                items.Add(CreateItem(i, tracks[i-1]));
            }
            items.Add(CreateItem(tracks.Count+1, championshipDummyTrack));

            // Starts on the item whose track is GameManager's current track.
            SelectItem(items.Find(i => i.track == GameManager.Instance.track));
        }
        else
        {
            SelectItem(selectedItem);
        }

        Refresh();

        gameObject.SetActive(true);
    }

    public void Refresh()
    {
        foreach (UIModeMenuTrackItem item in items)
        {
            item.Refresh();
        }
    }

    public void SelectItem(UIModeMenuTrackItem _selectedItem)
    {
        selectedItem = _selectedItem;

        foreach (UIModeMenuTrackItem item in items)
        {
            item.Refresh();

            if (item == selectedItem)
            {
                item.Select();
            }
            else
            {
                item.Deselect();
            }
        }

        if (!selector.gameObject.activeSelf)
        {
            selector.gameObject.SetActive(true);
        }

        // The selector is reparented and its local transform reset so it sits exactly on the
        // selected item.
        selector.parent = selectedItem.transform;
        selector.localPosition = Vector3.zero;
        selector.localRotation = Quaternion.identity;
        selector.localScale = Vector3.one;

        GameManager.Instance.modeMenu.SelectItem(selectedItem.track);
	}

    UIModeMenuTrackItem CreateItem(int itemId, trackClass track)
    {
        GameObject itemObj = GameObject.Instantiate(itemPrefab);
        itemObj.name = itemId + " - " + track.name;
        itemObj.transform.parent = transform;
        itemObj.transform.localScale = Vector3.one;
        itemObj.transform.localRotation = Quaternion.identity;
        // Items run left to right at itemId * spacing along x, plus offset. For example, spacing
        // 200 and id 3 give x 600 before the offset.
        itemObj.transform.localPosition = Vector3.right * itemId * spacing;
        itemObj.transform.localPosition += offset;
        itemObj.SetActive(true);

        var itemObjScript = itemObj.GetComponent<UIModeMenuTrackItem>();
        itemObjScript.Init(track);

        return itemObjScript;
    }
}
