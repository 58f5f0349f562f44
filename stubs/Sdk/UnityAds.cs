// Stand-in for Unity Ads (UnityEngine.Advertisements), used by AdsManager. No ad network is
// reached: a rewarded video is ready unless the host says otherwise, and its result (Finished,
// unless the host chose Skipped or Failed) comes on a later frame.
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
        /// <summary>Set by the host: whether a video can be had, and how it ends.</summary>
        public static bool ready = true;
        public static ShowResult answer = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            return ready;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = answer;
            Console.WriteLine("Unity Ads: showing " + placementId);
            Engine.Schedule(() => options.resultCallback?.Invoke(result));
        }

        internal static void Reset()
        {
            ready = true;
            answer = ShowResult.Finished;
        }
    }
}
