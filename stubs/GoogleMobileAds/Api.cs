// Stand-in for the Google Mobile Ads plugin (5.x API): an ad is ready as soon as it is loaded and
// plays at once when shown; nothing is displayed.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom, Center }

    public class AdSize
    {
        public int width;
        public int height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }

            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    // What the three kinds of ad share: the events, and being ready between a load and a show.
    public abstract class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        bool _loaded;

        public bool IsLoaded() { return _loaded; }

        protected void Load()
        {
            _loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        // Opening, what happens while it plays, Closed; a shown ad is used up.
        protected void Play(Action playing)
        {
            if (!_loaded) return;
            _loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            playing?.Invoke();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { Load(); }

        public void Show() { Play(null); }
    }

    public class RewardBasedVideoAd : Ad
    {
        // One shared video ad, as in the plugin; a host may put a fresh one here for a new game.
        public static RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        // A test sets this to make the next video close unwatched (no OnAdRewarded); it then resets.
        public static bool NextEndsUnwatched;

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { Load(); }

        public void Show()
        {
            Play(() =>
            {
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                if (NextEndsUnwatched) NextEndsUnwatched = false;
                else OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            });
        }
    }

    // A banner shows when loaded, as the plugin's does; `shown` remembers Show/Hide.
    public class BannerView : Ad
    {
        public bool shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request)
        {
            Load();
            shown = true;
        }

        public void Show() { shown = true; }

        public void Hide() { shown = false; }
    }
}
