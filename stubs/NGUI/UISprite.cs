// Stand-in for NGUI's UISprite, written for this project: holds the name of the atlas sprite it shows.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName = "";

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
}
