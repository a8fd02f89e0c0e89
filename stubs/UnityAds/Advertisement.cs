// Stand-in for the Unity Ads SDK, namespace UnityEngine.Advertisements (not its code): ads are
// supported, ready once initialized, and a shown ad is watched to the end, so it ends Finished
// through ShowOptions.resultCallback.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported
		{
			get { return true; }
		}

		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Debug.Log(":: UnityAds :: Initialize :: " + gameId + " test mode " + testMode);
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		/// <summary> A null placement id shows the default placement. </summary>
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log(":: UnityAds :: Show :: " + (placementId ?? "default placement"));
			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(ShowResult.Finished);
			}
		}
	}
}
