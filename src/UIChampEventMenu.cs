/*
 * On each enable, dims the five event rows and highlights the current round's row, e.g. round 3
 * lights items[2].
 */
using UnityEngine;

public class UIChampEventMenu : MonoBehaviour {
	public UIChampEventItem[] items;

    void OnEnable()
    {
        items[0].Darken();
        items[1].Darken();
        items[2].Darken();
        items[3].Darken();
        items[4].Darken();
        items[GameManager.Instance.championship.round - 1].Highlight();
    }
}
