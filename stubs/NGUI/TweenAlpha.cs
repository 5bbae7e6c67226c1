// Stand-in for NGUI's TweenAlpha, written for this project: tweens the alpha of the widget or panel on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float mAlpha = 1f;

	/// <summary>The alpha of the UIRect on this object; held here when there is none.</summary>
	public float value
	{
		get
		{
			UIRect rect = GetComponent<UIRect>();
			return rect != null ? rect.alpha : mAlpha;
		}
		set
		{
			UIRect rect = GetComponent<UIRect>();
			if (rect != null) rect.alpha = value;
			mAlpha = value;
		}
	}

	protected override void OnUpdate(float factor)
	{
		value = Mathf.Lerp(from, to, factor);
	}
}
