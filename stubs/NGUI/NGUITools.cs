// Stand-in for NGUI's NGUITools, written for this project: NGUI's way of switching objects on and off.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Switches the object on or off. As in NGUI, switching on an object whose children are all off
	/// switches them on too (the older nested active scheme NGUI stays compatible with).
	/// </summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform, true);
		else go.SetActive(false);
	}

	/// <summary>Switches every child of the object on or off; the object itself is left as it is.</summary>
	public static void SetActiveChildren(GameObject go, bool state)
	{
		if (go == null) return;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (state) Activate(child, false);
			else child.gameObject.SetActive(false);
		}
	}

	static void Activate(Transform t, bool compatibilityMode)
	{
		t.gameObject.SetActive(true);
		if (!compatibilityMode) return;
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; i++)
			Activate(t.GetChild(i), true);
	}
}
