// Stand-in for Prime31 ZestKit's Tween<T>, written for this project: moves one value from start to end over its duration after its delay.
using System;
using UnityEngine;

namespace Prime31.ZestKit
{
	class Tween<T> : ITween<T>, IRunningTween where T : struct
	{
		readonly object target;
		readonly Func<T> getter;
		readonly Action<T> setter;
		readonly Func<T, T, float, T> lerp;
		readonly bool hasFrom;
		T from;
		readonly T to;
		readonly float duration;

		EaseType easeType = ZestKit.defaultEaseType;
		float delay;
		bool timeScaleIndependent;
		Action<ITween<T>> completionHandler;
		float elapsed;

		/// <summary>A tween of the value read by getter and written by setter; with no from value it starts from the value at start().</summary>
		public Tween(object target, Func<T> getter, Action<T> setter, Func<T, T, float, T> lerp, T? from, T to, float duration)
		{
			this.target = target;
			this.getter = getter;
			this.setter = setter;
			this.lerp = lerp;
			hasFrom = from.HasValue;
			if (hasFrom) this.from = from.Value;
			this.to = to;
			this.duration = duration;
		}

		public ITween<T> setEaseType(EaseType easeType) { this.easeType = easeType; return this; }
		public ITween<T> setDelay(float delay) { this.delay = delay; return this; }
		public ITween<T> setIsTimeScaleIndependent() { timeScaleIndependent = true; return this; }
		public ITween<T> setCompletionHandler(Action<ITween<T>> completionHandler) { this.completionHandler = completionHandler; return this; }

		public void start()
		{
			if (!hasFrom) from = getter();
			elapsed = 0f;
			ZestKit.instance.addTween(this);
		}

		/// <summary>The target is a destroyed Unity object.</summary>
		public bool targetIsGone()
		{
			UnityEngine.Object obj = target as UnityEngine.Object;
			return !ReferenceEquals(obj, null) && obj == null;
		}

		/// <summary>Advances one frame; true once the tween is done (its completion handler has run).</summary>
		public bool tick()
		{
			float delta = timeScaleIndependent ? Time.unscaledDeltaTime : Time.deltaTime;
			if (delay > 0f)
			{
				delay -= delta;
				if (delay > 0f) return false;
				delta = -delay;
				delay = 0f;
			}
			elapsed += delta;
			bool done = duration <= 0f || elapsed >= duration;
			float t = done ? 1f : elapsed / duration;
			setter(lerp(from, to, EaseHelper.Ease(easeType, t)));
			if (done && completionHandler != null) completionHandler(this);
			return done;
		}
	}
}
