// Stand-in for NGUI's UILabel, written for this project: holds the text and style set on it.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] int mFontSize = 16;

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
}
