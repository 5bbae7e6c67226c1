// Stand-in for NGUI's UIProgressBar, written for this project: holds its value and runs onChange when the value changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	/// <summary>The bar whose onChange list is running; null otherwise.</summary>
	public static UIProgressBar current;

	public Transform thumb;
	public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mValue == val) return;
			mValue = val;
			// As in NGUI: only an active bar reports, and not from inside another bar's report.
			if (current == null && isActiveAndEnabled)
			{
				current = this;
				try { EventDelegate.Execute(onChange); }
				finally { current = null; }
			}
		}
	}

	/// <summary>
	/// The bar's art as a scene gives it: a collider to touch on the bar and on its thumb, and a
	/// sprite as the foreground.
	/// </summary>
	void Awake()
	{
		if (GetComponent<Collider>() == null) gameObject.AddComponent<BoxCollider>();
		if (thumb != null && thumb.GetComponent<Collider>() == null) thumb.gameObject.AddComponent<BoxCollider>();
		if (foregroundWidget != null && !(foregroundWidget is UISprite))
		{
			UISprite sprite = foregroundWidget.GetComponent<UISprite>();
			foregroundWidget = sprite != null ? sprite : foregroundWidget.gameObject.AddComponent<UISprite>();
		}
	}
}
