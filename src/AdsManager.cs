/*
 * Shows a top banner through Google Mobile Ads and rewarded video through Unity Ads. Unity Ads is
 * initialized in Awake with test mode on. AdMob is initialized in Start, which then requests a
 * banner. A rewarded video that plays to the end resumes play through GameManager.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : Singleton<AdsManager>
{
    private string appID = "YOUR_ADS_APP_ID";
    private string adMobID = "YOUR_ADMOB_BANNER_ID";
    private string testAdMobID = "YOUR_TEST_ADMOB_BANNER_ID";
    private BannerView bannerView;

    private void Awake()
    {
        Advertisement.Initialize(appID, true);
    }

    private void Start()
    {
        MobileAds.Initialize(adMobID);
        RequestBanner();
    }

    private void RequestBanner()
    {
        // A new banner object replaces the field on each call; Start calls this once.
        bannerView = new BannerView(adMobID, AdSize.Banner, AdPosition.Top);

        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowRewardedAd()
    {
        // When the placement isn't ready, nothing is shown and no result callback follows.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a fully watched ad grants the reward; skips and failures just log.
            case ShowResult.Finished:
                {
                    Debug.Log("The ad was successfully shown.");
                    Singleton<GameManager>.instance.Play(true);
                    break;
                }
            case ShowResult.Skipped:
                {
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;
                }
            case ShowResult.Failed:
                {
                    Debug.LogError("The ad failed to be shown.");
                    break;
                }
        }
    }
}
