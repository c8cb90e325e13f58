// A plain stand-in for Unity Ads, not the SDK itself: ready once initialised, and showing an ad is
// a line on standard output. No network is used.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady(string placementId) => initialized;
        public static void Show(string placementId) => Debug.Log("ad: Unity Ads interstitial " + placementId);
    }
}
