// Stand-in for NGUI's UITweener, written for this project: plays a tween once, forward or back, over its duration on the frame loop.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	float mFactor;
	bool mForward = true;

	/// <summary>Starts (or resumes) playing towards the end (forward) or the beginning.</summary>
	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
		Advance(0f);
	}

	/// <summary>Goes back to the start of the current direction.</summary>
	public void ResetToBeginning()
	{
		mFactor = mForward ? 0f : 1f;
		OnUpdate(mFactor);
	}

	/// <summary>As in NGUI's default, tweens run on unscaled time.</summary>
	void Update()
	{
		Advance(Time.unscaledDeltaTime);
	}

	void Advance(float delta)
	{
		float step = duration > 0f ? delta / duration : 1f;
		mFactor = Mathf.Clamp01(mFactor + (mForward ? step : -step));
		OnUpdate(mFactor);
		// Plays once: at the end it holds the end value and stops.
		if (mFactor == (mForward ? 1f : 0f)) enabled = false;
	}

	/// <summary>Applies the tweened value at factor 0 (start) .. 1 (end).</summary>
	protected abstract void OnUpdate(float factor);
}
