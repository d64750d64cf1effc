// Stand-in of the mobile ads SDK (not the SDK): banners, interstitials and rewarded videos that load at
// once; each thing it would show is one line of output. Only the members that _ads_manager calls. See README.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, TopLeft, TopRight, BottomRight }

    public sealed class AdSize
    {
        public static readonly AdSize Banner = new AdSize("banner"), SmartBanner = new AdSize("smart banner");
        readonly string kind;
        AdSize(string kind) => this.kind = kind;
        public override string ToString() => kind;
    }

    public sealed class AdRequest
    {
        public sealed class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public sealed class BannerView
    {
        readonly AdSize size;
        readonly AdPosition position;
        bool shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            size = adSize;
            this.position = position;
        }

        /// <summary>A banner shows as soon as it has loaded.</summary>
        public void LoadAd(AdRequest request)
        {
            shown = true;
            Engine.Say($"ad: {size} {position}");
        }

        public void Hide()
        {
            if (shown) Engine.Say("ad: banner hidden");
            shown = false;
        }

        public void Destroy() => shown = false;
    }

    public sealed class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Say("ad: interstitial");
        }
    }

    public class Reward : EventArgs { }

    public sealed class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<Reward> OnAdRewarded;
        bool loaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        /// <summary>The video is watched to its end, so its reward is earned.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Say("ad: rewarded video");
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
