// Stands in for Unity Ads (UnityEngine.Advertisements): ready once initialised; Show plays nothing and
// reports the ad as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized;

		public static void Initialize(string appId, bool testMode = false) { isInitialized = true; }
		public static bool isReady(string zoneId = null) { return isInitialized; }

		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			if (options != null && options.resultCallback != null)
				options.resultCallback(isInitialized ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
