// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), not its code: there is no ad
// network. LoadAd loads at once and says so, and a banner shows once loaded, as the plug-in's do;
// Show, Hide and Destroy change what the ad reports.
// Open, Close and LeaveApplication are the host's own: they play the user who taps the ad.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class AdRequest
    {
        public readonly List<string> TestDevices;

        private AdRequest(List<string> testDevices)
        {
            TestDevices = testDevices;
        }

        public class Builder
        {
            private readonly List<string> testDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(testDevices);
            }
        }
    }

    public abstract class Ad
    {
        public readonly string AdUnitId;
        public bool Loaded { get; private set; }
        public bool Shown { get; protected set; }

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;

        protected Ad(string adUnitId)
        {
            AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Loaded = true;
            Shown = this is BannerView;
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            Shown = Loaded;
        }

        public void Destroy()
        {
            Loaded = Shown = false;
        }

        public void Open()
        {
            AdOpened?.Invoke(this, EventArgs.Empty);
        }

        public void Close()
        {
            AdClosing?.Invoke(this, EventArgs.Empty);
            AdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void LeaveApplication()
        {
            AdLeftApplication?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId)
        {
        }

        public void Hide()
        {
            Shown = false;
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId)
        {
        }

        public bool IsLoaded()
        {
            return Loaded;
        }
    }
}
