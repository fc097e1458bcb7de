// Plain stand-in for the Unity Ads package (UnityEngine.Advertisements): no ad is ever ready, unless a
// test's own call makes a placement ready with the result that Show hands back.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        static readonly Dictionary<string, ShowResult> ready = new Dictionary<string, ShowResult>();
        internal static void MakeReady(string placementId, ShowResult result) => ready[placementId] = result;
        public static bool IsReady(string placementId) => ready.ContainsKey(placementId);
        public static void Show(string placementId, ShowOptions options)
        {
            if (ready.Remove(placementId, out ShowResult result)) options.resultCallback?.Invoke(result);
        }
    }
}
