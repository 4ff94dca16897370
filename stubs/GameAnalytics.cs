// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK), not the service: events are printed and
// sent nowhere.
using UnityEngine;

namespace GameAnalyticsSDK;

public enum GAProgressionStatus
{
    Undefined,
    Start,
    Complete,
    Fail
}

public static class GameAnalytics
{
    public static void NewDesignEvent(string eventName)
    {
        Debug.Log("[analytics] " + eventName);
    }
    public static void NewProgressionEvent(GAProgressionStatus status, string progression01, int score)
    {
        Debug.Log("[analytics] " + status + " " + progression01 + " " + score);
    }
}
