// Stand-in of the Unity Ads service: no ad is fetched or played. It records the game id and test
// mode, counts the ads shown and reports a result to the caller's callback. A test may set the
// next result or make no ad ready.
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
        public static string gameId;
        public static bool testMode;
        public static bool isInitialized;
        public static bool isShowing;
        public static bool adAvailable = true;
        public static ShowResult nextResult = ShowResult.Finished;
        public static int shown;

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
            Advertisement.testMode = testMode;
            isInitialized = true;
        }

        public static bool IsReady(string placementId = null) => isInitialized && adAvailable;

        public static void Show()
        {
            shown++;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            shown++;
            ShowResult result = nextResult;
            nextResult = ShowResult.Finished;
            options.resultCallback?.Invoke(result);
        }

        internal static void Reset()
        {
            gameId = null;
            testMode = isInitialized = false;
            adAvailable = true;
            nextResult = ShowResult.Finished;
            shown = 0;
        }
    }
}
