// Stand-in for NGUI's UIWidget, written for this project: holds the colour, size and depth set on it.
using UnityEngine;

public class UIWidget : UIRect
{
	[SerializeField] Color mColor = Color.white;
	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;
	[SerializeField] int mDepth;

	public Color color { get { return mColor; } set { mColor = value; } }

	/// <summary>As in NGUI, the colour's alpha.</summary>
	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }

	/// <summary>Centre of the widget in its own space; widgets here keep NGUI's default centre pivot.</summary>
	public Vector3 localCenter { get { return Vector3.zero; } }
}
