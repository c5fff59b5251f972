/*
 * Internal interfaces for a banner ad client. IGoogleMobileAdsBannerClient takes a banner view
 * from creation, with an ad unit, size and screen position, through to destruction. IAdListener
 * receives the matching ad events, and only a failed load carries a message.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// The delegate implemented by the Mobile Ads Unity plugin.
    /// </summary>
    internal interface IAdListener
    {
        void FireAdLoaded();

        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }

    /// <summary>
    /// The interface implemented by the Mobile Ads Unity plugin.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
