// Stand-in for NGUI's UIPanel, written for this project: holds the panel's alpha and clipping offset.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] Vector2 mClipOffset;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	/// <summary>Offset of the clipped area, in the panel's space; moves opposite to the panel when it scrolls.</summary>
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
}
