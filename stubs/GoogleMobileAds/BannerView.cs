// Stand-in for the Google Mobile Ads banner: LoadAd raises OnAdLoaded on the next frame; Show records the banner as shown (StandIn.Host.AdsShown), Hide and Destroy only change its state.
using System;
using UnityEngine;
using StandIn;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class AdSize
    {
        public AdSize(int width, int height) { Width = width; Height = height; }

        public int Width { get; }
        public int Height { get; }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdSize size;
        readonly AdPosition position;
        internal bool loaded, visible, destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            size = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            AdsStandIn.NextFrame(() =>
            {
                if (destroyed) return;
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Show()
        {
            if (destroyed) return;
            visible = true;
            AdsStandIn.Shown("banner", adUnitId);
        }

        public void Hide() => visible = false;

        public void Destroy()
        {
            destroyed = true;
            visible = false;
            loaded = false;
        }

        // The size is in density-independent pixels; the screen's density turns it into pixels.
        public float GetHeightInPixels() => size.Height * (Screen.dpi > 0 ? Screen.dpi / 160f : 1f);
    }
}
