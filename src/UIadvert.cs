/*
 * Advert panel whose Open and Close show and hide its game object through NGUI.
 */
using UnityEngine;

public class UIadvert : UIbaseclass 
{
	public override void Open()
	{
		NGUITools.SetActive(this.gameObject, true);
	}

	public override void Close()
	{
		NGUITools.SetActive(this.gameObject, false);
	}


}
