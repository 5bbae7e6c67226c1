// Stand-in for NGUI's UIButton, written for this project: holds whether the button can be pressed.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	[SerializeField] bool mIsEnabled = true;

	/// <summary>False means disabled; as in NGUI a disabled component is never enabled, and the button's collider follows.</summary>
	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set
		{
			mIsEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
		}
	}
}
