// Stand-in for Unity Ads: every ad is ready once initialized, and each shown ad reports that it finished.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool initialized;
		public static bool allowPrecache;
		public static bool isSupported { get { return true; } }

		public static void Initialize(string appId, bool testMode) { initialized = true; }
		internal static void Clear() { initialized = false; }

		public static bool isReady() { return initialized; }

		public static void Show(string zoneId, ShowOptions options) {
			Console.WriteLine("ad: " + zoneId);
			if(options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
