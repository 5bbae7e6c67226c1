// Stand-in for NGUI's UITweener, written for this project: plays a tween once, forward or back, over its duration on the frame loop.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	/// <summary>As in NGUI, tweens run on unscaled time unless told otherwise.</summary>
	public bool ignoreTimeScale = true;

	float mFactor;
	bool mForward = true;
	bool mStarted;
	float mDelayLeft;

	/// <summary>Starts (or resumes) playing towards the end (forward) or the beginning.</summary>
	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
		Advance(0f);
	}

	/// <summary>Goes back to the start of the current direction, waiting for the delay again.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mForward ? 0f : 1f;
		OnUpdate(mFactor);
	}

	void Update()
	{
		Advance(ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
	}

	void Advance(float delta)
	{
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) return;
			delta = -mDelayLeft;
			mDelayLeft = 0f;
		}
		float step = duration > 0f ? delta / duration : 1f;
		mFactor = Mathf.Clamp01(mFactor + (mForward ? step : -step));
		OnUpdate(mFactor);
		// Plays once: at the end it holds the end value and stops.
		if (mFactor == (mForward ? 1f : 0f)) enabled = false;
	}

	/// <summary>Applies the tweened value at factor 0 (start) .. 1 (end).</summary>
	protected abstract void OnUpdate(float factor);
}
