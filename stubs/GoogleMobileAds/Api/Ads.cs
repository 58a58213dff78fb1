// Stand-in for the Google Mobile Ads Unity plug-in: no network; it keeps the banner's state and says on the screen what it does.
using System;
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
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdClosed;
        // The stand-in's ad always arrives, so a failure handler is never kept or raised.
        public event EventHandler<EventArgs> OnAdFailedToLoad { add { } remove { } }

        public InterstitialAd(string adUnitId)
        {
        }

        /// <summary>The ad arrives in the background, at the start of the next frame.</summary>
        public void LoadAd(AdRequest request)
        {
            Engine.Show("interstitial requested");
            Engine.background.Add(() => {
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        /// <summary>Nobody watches the stand-in's ad, so it closes as soon as it is shown.</summary>
        public void Show()
        {
            Engine.Show("interstitial shown");
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }
}
