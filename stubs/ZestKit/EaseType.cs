// Stand-in for Prime31 ZestKit's EaseType, written for this project: the easing curves the game names, plus ZestKit's default.
using UnityEngine;

namespace Prime31.ZestKit
{
	public enum EaseType
	{
		QuadOut,
		QuartIn,
		ExpoOut
	}

	static class EaseHelper
	{
		/// <summary>Eased progress for a linear progress t in 0..1 (Penner's curves).</summary>
		public static float Ease(EaseType type, float t)
		{
			switch (type)
			{
				case EaseType.QuadOut: return t * (2f - t);
				case EaseType.QuartIn: return t * t * t * t;
				case EaseType.ExpoOut: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
				default: return t;
			}
		}
	}
}
