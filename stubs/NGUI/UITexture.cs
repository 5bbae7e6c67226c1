// Stand-in for NGUI's UITexture, written for this project: holds the texture it shows.
using UnityEngine;

public class UITexture : UIWidget
{
	Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}
