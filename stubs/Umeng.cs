// Stand-in for the Umeng analytics SDK (Umeng.Analytics): each call prints "[umeng] Method(args)".
using System;

namespace Umeng
{
    /// <summary>
    /// Nothing is stored or uploaded, unlike the real SDK.
    /// </summary>
    public static class Analytics
    {
        static void Print(string method, params object[] args)
        {
            Console.WriteLine("[umeng] " + method + "(" + string.Join(", ", args) + ")");
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Print("StartWithAppKeyAndChannelId", appKey, channelId); }
        public static void SetLogEnabled(bool value) { Print("SetLogEnabled", value); }
        public static void Event(string eventId) { Print("Event", eventId); }
        public static void onPause() { Print("onPause"); }
        public static void onResume() { Print("onResume"); }
        public static void onKillProcess() { Print("onKillProcess"); }
    }
}
