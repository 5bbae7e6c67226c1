// Stand-in for NGUI's UICenterOnChild, written for this project: centres its panel on one of its children and reports it through onCenter.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	[System.NonSerialized] public OnCenterCallback onCenter;

	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	/// <summary>What NGUI does when a drag ends: centres on the active child nearest the panel's centre.</summary>
	public void Recenter()
	{
		UIPanel panel = FindPanel();
		if (panel == null) return;
		Transform best = null;
		float bestDist = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeInHierarchy) continue;
			float dist = (LocalOffset(panel, child)).sqrMagnitude;
			if (dist < bestDist)
			{
				bestDist = dist;
				best = child;
			}
		}
		if (best != null) CenterOn(best);
	}

	/// <summary>Springs the panel so the target sits at the centre of its clipped area, then reports the target.</summary>
	public void CenterOn(Transform target)
	{
		UIPanel panel = FindPanel();
		if (panel == null || target == null) return;
		mCenteredObject = target.gameObject;
		Vector3 offset = LocalOffset(panel, target);
		offset.z = 0f;
		SpringPanel.Begin(panel.gameObject, panel.transform.localPosition - offset, springStrength);
		if (onCenter != null) onCenter(mCenteredObject);
	}

	UIPanel FindPanel()
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			UIPanel panel = t.GetComponent<UIPanel>();
			if (panel != null) return panel;
		}
		return null;
	}

	/// <summary>The target's place in the panel's space, relative to the centre of the clipped area (the clip offset).</summary>
	static Vector3 LocalOffset(UIPanel panel, Transform target)
	{
		Vector3 p = panel.transform.InverseTransformPoint(target.position);
		Vector2 clip = panel.clipOffset;
		return new Vector3(p.x - clip.x, p.y - clip.y, p.z);
	}
}
