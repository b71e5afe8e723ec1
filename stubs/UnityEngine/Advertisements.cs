// Stand-in for UnityEngine.Advertisements (Unity Ads): ready once initialized, and Show reports
// Finished to its resultCallback. Every call is logged.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        [Flags]
        public enum DebugLevel { NONE = 0, ERROR = 1, WARNING = 2, INFO = 4, DEBUG = 8 }

        public static DebugLevel debugLevel;
        public static bool isInitialized { get; private set; }
        public static bool isShowing { get { return false; } }

        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("Advertisement.Initialize " + gameId + " testMode=" + testMode);
            isInitialized = true;
        }

        public static bool isReady(string placementId = null) { return isInitialized; }

        /// <summary>Not initialized again, for a new start of the player.</summary>
        public static void Reset() { isInitialized = false; }

        public static void Show() { Show(null, null); }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("Advertisement.Show " + zoneId);
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}
