// Stand-in for the Google Mobile Ads Unity plug-in: no network; it keeps the banner's state and says on the screen what it does.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        public bool shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Engine.Show("banner loaded");
        }

        public void Show()
        {
            if (!shown) Engine.Show("banner shown");
            shown = true;
        }

        public void Hide()
        {
            if (shown) Engine.Show("banner hidden");
            shown = false;
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Engine.Show("interstitial requested");
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Engine.Show("interstitial shown");
        }
    }
}
