/*
 * Keeps one persistent ad component that, outside paid builds, loads a home banner, a game banner
 * and a before-game interstitial with platform-specific IDs, then shows or hides them on request.
 * Every ad shares the same event handlers. Opening an ad stamps the click time. Closing it, or
 * returning on iOS through AfterAdClickedOnIOS, sets waitedForAd once the user was away long
 * enough, and that also hides both banners. showBanner displays a banner only while waitedForAd is
 * set and adSleepModeInMinutes have passed since the last click. GoogleManager.i must already
 * exist when Awake runs, because init reads its PAID_VERSION flag.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class AdManager : MonoBehaviour {
	
	/// <summary>
	/// Set by init; any later copy destroys itself in Awake, so this always points at the first
	/// instance.
	/// </summary>
	public static AdManager i;

	/// <summary>
	/// Minimum time away after an iOS ad leaves the app before AfterAdClickedOnIOS counts the visit
	/// as waited.
	/// </summary>
	public float secondsToWaitForAd;
	/// <summary>
	/// Window after the last ad click during which shouldShowAd keeps returning false.
	/// </summary>
	public float adSleepModeInMinutes;

	/// <summary>
	/// Stamped by HandleAdLeftApplication on iOS; AfterAdClickedOnIOS measures time away from it
	/// and clears adOpenedOnIOS.
	/// </summary>
	public DateTime adOpenedOnIOSTime;
	public bool adOpenedOnIOS = false;

	public InterstitialAd beforeGameInterstitial;

	public BannerView gameBannerView;
	public BannerView homeBannerView;

	public PopupTextUtil debugText;

	private string gameBannerID;
	private string homeBannerID;
	private string beforeGameInterstitialID;

	/// <summary>
	/// Holds DateTime.MinValue until the first click, so the minutes elapsed in shouldShowAd are
	/// huge and the sleep check passes on its own.
	/// </summary>
	private DateTime lastTimeAdClicked;

	/// <summary>
	/// Stays false until an ad closes at least 2 seconds after opening, or an iOS return lasts
	/// secondsToWaitForAd; shouldShowAd requires it.
	/// </summary>
	private bool waitedForAd = false;

	private GameObject gameDebugText;

    private void Awake()
    {
        // Unity's bool conversion on the reference treats a destroyed instance as absent too.
        if (!i)
        {
            init();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void init()
    {
        i = this;
        DontDestroyOnLoad(gameObject);

        // On any other platform the three ID fields remain null.
        if (Application.platform == RuntimePlatform.Android)
        {
            gameBannerID = GameIds.BANNER_AD_GAME_ID_ANDROID;
            homeBannerID = GameIds.BANNER_AD_HOME_ID_ANDROID;
            beforeGameInterstitialID = GameIds.INTERSTITIAL_AD_ID_ANDROID;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            gameBannerID = GameIds.BANNER_AD_GAME_ID_IOS;
            homeBannerID = GameIds.BANNER_AD_HOME_ID_IOS;
            beforeGameInterstitialID = GameIds.INTERSTITIAL_AD_ID_IOS;
        }

        // Paid builds create no ads, so both banner fields and the interstitial stay null; the
        // null checks in the show and hide methods cover that case.
        if (!GoogleManager.i.PAID_VERSION)
        {
            gameBannerView = RequestBanner(gameBannerID);
            homeBannerView = RequestBanner(homeBannerID);
            loadInterstitial();
        }
    }

    private void Start()
    {
        // On a fresh instance waitedForAd is still false, so this call returns without calling
        // Show.
        showBanner(homeBannerView);
    }

    public void loadInterstitial()
    {
        if (GoogleManager.i.PAID_VERSION)
            return;

        // Overwrites the field with a newly loading interstitial; the previous object is not
        // destroyed here, only hideInterstitialAd does that.
        beforeGameInterstitial = RequestInterstitial(beforeGameInterstitialID);
    }

    public InterstitialAd RequestInterstitial(string interstitialID)
    {
        InterstitialAd interstitial = new InterstitialAd(interstitialID);

        // Handlers are attached before LoadAd so the load result events reach them.
        setInterstitialAdCallbacks(interstitial);

        AdRequest request = getAdRequest();

        interstitial.LoadAd(request);

        return interstitial;
    }

    public void showInterstitialAd(InterstitialAd interstitial)
    {
        if (interstitial != null)
        {
            // If loading has not finished, the call does nothing and no analytics event is sent.
            if (interstitial.IsLoaded())
            {
                Analytics.CustomEvent("showInterstitial", new Dictionary<string, object> { });
				interstitial.Show();
            }
        }
    }

    public void hideInterstitialAd(InterstitialAd interstitial)
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
    }

    private bool shouldShowAd()
    {
        // Example: with adSleepModeInMinutes 5, a click 3 minutes ago gives false and one 6
        // minutes ago gives true, provided waitedForAd is set.
        return waitedForAd && DateTime.Now.Subtract(lastTimeAdClicked).TotalMinutes >= adSleepModeInMinutes;
    }

    public BannerView RequestBanner(string bannerID)
    {
        // Standard banner size, anchored to the top of the screen.
        BannerView banner = new BannerView(bannerID, AdSize.Banner, AdPosition.Top);

        setBannerViewCallbacks(banner);

        AdRequest request = getAdRequest();

        banner.LoadAd(request);

        return banner;
    }
    
    

    public void showBanner(BannerView banner)
    {
        if (banner == null)
            return;

        if (!shouldShowAd())
            return;

        banner.Show();
    }

    public void hideBanner(BannerView banner)
    {
        if (banner != null) {
			// Hide only hides the view; the same BannerView can be shown again by showBanner.
			banner.Hide();
		}

    }

    private AdRequest getAdRequest()
    {
        // Always the plain release request; getDebugAdRequest is the variant that registers a test
        // device.
        return getReleaseAdRequest();
    }

    private AdRequest getReleaseAdRequest()
    {
        return new AdRequest.Builder()
            .Build();
    }

    private AdRequest getDebugAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice(getAndroidDeviceID())
            .Build();
    }

    /// <summary>
    /// Banners and the interstitial share these handlers, so click time and waitedForAd are global
    /// rather than per ad.
    /// </summary>
    private void setBannerViewCallbacks(BannerView banner)
    {
        // Called when an ad request has successfully loaded.
        banner.AdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        banner.AdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        banner.AdOpened += HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        banner.AdClosing += HandleAdClosing;
        // Called when the user returned from the app after an ad click.
        banner.AdClosed += HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        banner.AdLeftApplication += HandleAdLeftApplication;
    }

    private void setInterstitialAdCallbacks(InterstitialAd interstitial)
    {
        // Called when an ad request has successfully loaded.
        interstitial.AdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        interstitial.AdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        interstitial.AdOpened += HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        interstitial.AdClosing += HandleAdClosing;
        // Called when the user returned from the app after an ad click.
        interstitial.AdClosed += HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.AdLeftApplication += HandleAdLeftApplication;
    }

    //Banner callbacks
    void HandleAdLoaded(object sender, EventArgs args)
    {

    }

    void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    /// <summary>
    /// Any ad opening counts as a click and restarts the sleep window used by shouldShowAd.
    /// </summary>
    void HandleAdOpened(object sender, EventArgs args)
    {
       
        Analytics.CustomEvent("adClicked", new Dictionary<string, object> { });

        lastTimeAdClicked = DateTime.Now;
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
    }

    void HandleAdClosed(object sender, EventArgs args)
    {
        // Example: closed 1.5 s after opening gives waitedForAd false; closed 3 s after gives true
        // and hides both banners.
        TimeSpan timeSinceAdClicked = DateTime.Now.Subtract(lastTimeAdClicked);
        if (timeSinceAdClicked.TotalSeconds >= 2)
        {
            waitedForAd = true;
            hideBanner(gameBannerView);
            hideBanner(homeBannerView);
        }
        else
        {
            waitedForAd = false;
        }
    }

    void HandleAdLeftApplication(object sender, EventArgs args)
    {
        // Only iOS records the departure; the time away is judged later in AfterAdClickedOnIOS.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            adOpenedOnIOSTime = DateTime.Now;
            adOpenedOnIOS = true;
            lastTimeAdClicked = DateTime.Now;
        }
    }

    public void AfterAdClickedOnIOS()
    {
        // Example with secondsToWaitForAd 10: back after 0.3 s returns early; after 4 s the flag
        // clears and waitedForAd is unchanged; after 12 s waitedForAd becomes true and both
        // banners hide.
        TimeSpan timeAway = DateTime.Now.Subtract(adOpenedOnIOSTime);

        // An early return keeps adOpenedOnIOS set, so a later call can still judge the visit.
        if (timeAway.TotalMilliseconds < 500)
            return;

        adOpenedOnIOS = false;

        if (timeAway.TotalSeconds >= secondsToWaitForAd)
        {
            waitedForAd = true;
            hideBanner(gameBannerView);
            hideBanner(homeBannerView);
        }
    }

    private string getAndroidDeviceID()
    {
        return "asd";
    }
}
