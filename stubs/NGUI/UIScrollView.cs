// Stand-in for NGUI's UIScrollView, written for this project: a scrolled panel that can stop its spring and go back to where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	bool mHasStart;
	Vector3 mStartPosition;
	Vector2 mStartClipOffset;

	void Awake()
	{
		RememberStart();
	}

	void RememberStart()
	{
		if (mHasStart) return;
		mHasStart = true;
		mStartPosition = transform.localPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) mStartClipOffset = panel.clipOffset;
	}

	/// <summary>Scrolls back to the start: the position and clip offset the view had when it woke.</summary>
	public void ResetPosition()
	{
		RememberStart();
		DisableSpring();
		transform.localPosition = mStartPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset = mStartClipOffset;
	}

	/// <summary>Stops a SpringPanel moving this view.</summary>
	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}
}
