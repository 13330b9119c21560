// Stand-ins for the ad, analytics and store services that IntegrationManager hands work to.
// No service is reached: each prints what it was asked.
using System;
using System.Collections.Generic;

namespace Services
{
    public static class RewardedVideo
    {
        // Ready unless a test says otherwise.
        public static bool ready = true;
        public static bool IsReady() => ready;

        // Plays the video at once and calls back when it ends.
        public static void Show(Action onCompleted)
        {
            Console.WriteLine("[Video] rewarded video plays");
            onCompleted?.Invoke();
        }
    }

    public static class Analytics
    {
        public static readonly List<string> events = new List<string>();
        public static void LogEvent(string eventName, int value)
        {
            events.Add(eventName + " " + value);
            Console.WriteLine("[Analytics] " + events[events.Count - 1]);
        }
    }

    public static class Store
    {
        // Every purchase answers unpaid.
        public static void Purchase(string productID, Action<bool, string> onResult)
        {
            Console.WriteLine("[Store] " + productID + " asked: unpaid");
            onResult(false, productID);
        }
    }
}
