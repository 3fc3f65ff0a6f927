// Stand-in for Unity Ads. There is no ad network here: an ad is always ready and answers at once
// with the result a test sets, Finished (watched to the end) unless it sets another.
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
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("ad " + placementId + ": " + result);
            options.resultCallback(result);
        }
    }
}
