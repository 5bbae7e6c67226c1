// Stand-in for Prime31 ZestKit's ZestKit, written for this project: its settings, and the runner that advances every started tween each frame.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31.ZestKit
{
	/// <summary>A started tween as the runner sees it.</summary>
	interface IRunningTween
	{
		bool tick();
		bool targetIsGone();
	}

	public class ZestKit : MonoBehaviour
	{
		public static EaseType defaultEaseType = EaseType.QuartIn;
		/// <summary>When true, tweens whose target was destroyed are dropped quietly.</summary>
		public static bool enableBabysitter;

		static ZestKit _instance;

		List<IRunningTween> _activeTweens = new List<IRunningTween>();

		/// <summary>The runner, made on first use on its own object that survives level loads.</summary>
		internal static ZestKit instance
		{
			get
			{
				if (_instance == null)
				{
					GameObject go = new GameObject("ZestKit");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<ZestKit>();
				}
				return _instance;
			}
		}

		internal void addTween(IRunningTween tween)
		{
			_activeTweens.Add(tween);
		}

		void Update()
		{
			// Tweens started by a completion handler begin next frame.
			IRunningTween[] running = _activeTweens.ToArray();
			foreach (IRunningTween tween in running)
			{
				bool done = true;
				if (!enableBabysitter || !tween.targetIsGone()) done = tween.tick();
				if (done) _activeTweens.Remove(tween);
			}
		}
	}
}
