// Stand-ins for services that are not rebuilt: Unity Ads (an ad is always ready and reports that it was watched),
// Unity Analytics (an event is logged), and UnityEngine.Video (a renderer's: the clip "plays" for its length, then
// reports its end).
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
    public class ShowOptions { public Action<ShowResult> resultCallback { get; set; } }
    public static class Advertisement
    {
        /// <summary>Placements shown so far, newest last.</summary>
        public static readonly List<string> shown = new List<string>();
        public static bool IsReady(string placementId) => true;
        public static void Show(string placementId) => Show(placementId, null);
        public static void Show(string placementId, ShowOptions showOptions)
        {
            shown.Add(placementId);
            Debug.Log("Ad shown: " + placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }
    public static class Analytics
    {
        /// <summary>Events sent so far, newest last.</summary>
        public static readonly List<string> events = new List<string>();
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            events.Add(customEventName);
            Debug.Log("Analytics: " + customEventName);
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object { }
    public class VideoPlayer : MonoBehaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        /// <summary>The clip's length in seconds.</summary>
        public float length = 5;
        [NonSerialized] float time = -1;
        public void Play() => time = 0;
        public void Stop() => time = -1;
        void Update()
        {
            if (time < 0) return;
            time += Time.deltaTime;
            if (time >= length) { time = -1; loopPointReached?.Invoke(this); }
        }
    }
}
