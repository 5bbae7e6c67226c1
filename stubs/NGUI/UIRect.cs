// Stand-in for NGUI's UIRect, written for this project: the base of widgets and panels (alpha, the right anchor's offset).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	/// <summary>One side's anchor: the pixel offset from what it is anchored to.</summary>
	[System.Serializable]
	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint rightAnchor = new AnchorPoint();

	public abstract float alpha { get; set; }

	/// <summary>Tells the rect its parent changed; nothing here is cached from the parent.</summary>
	public void ParentHasChanged() { }
}
