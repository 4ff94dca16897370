// Stand-in for Unity's ad service (UnityEngine.Advertisements), not the service: no ad is shown.
// Show prints the placement and reports the ad as watched to the end.
using System;

namespace UnityEngine.Advertisements;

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
    public static void Show(string placementId, ShowOptions options = null)
    {
        Debug.Log("[ad] " + placementId);
        if (options != null)
        {
            options.resultCallback(ShowResult.Finished);
        }
    }
}
