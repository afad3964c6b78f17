// Stand-in for the Google Mobile Ads SDK's BannerView: prints the banner it is asked for and
// shows nothing.
namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        string adUnitId;
        AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            System.Console.WriteLine("Ads: banner " + adUnitId + " requested at the " + position);
        }
    }
}
