// Stand-in for Unity Ads' Advertisement: there is no ad service here; a placement is ready once
// initialized, and Show plays a pretend ad that is always watched to the end.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            System.Console.WriteLine("Ads: unity ads initialized with " + gameId + (testMode ? " in test mode" : ""));
        }

        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            System.Console.WriteLine("Ads: playing a pretend " + placementId + " ad");
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
