// Stand-in for Unity Ads' ShowOptions and ShowResult (UnityEngine.Advertisements), written for this project: how a shown video reports its end.
using System;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public enum ShowResult
	{
		Finished
	}
}
