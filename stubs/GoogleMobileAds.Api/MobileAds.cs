// Stand-in for the Google Mobile Ads SDK's MobileAds: there is no ad service here, so it prints
// what it is asked.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            System.Console.WriteLine("Ads: mobile ads initialized with " + appId);
        }
    }
}
