// Stand-in for Prime31 ZestKit's tween interface, written for this project: the chainable calls the game makes on a tween.
using System;

namespace Prime31.ZestKit
{
	public interface ITween<T> where T : struct
	{
		/// <summary>Hands the tween to ZestKit, which runs it on the frame loop.</summary>
		void start();
		ITween<T> setEaseType(EaseType easeType);
		ITween<T> setDelay(float delay);
		ITween<T> setIsTimeScaleIndependent();
		ITween<T> setCompletionHandler(Action<ITween<T>> completionHandler);
	}
}
