/*
 * Checks what the game reports to outside services: GoogleManager's kill, level, money and
 * longest-defense reports as they reach PlayerPrefs and the Social achievements and scores;
 * AdManager's banners and interstitials by platform and paid flag; EventManager's saving of
 * upgrade counts; and TimeManager's time-scale fade. Managers are reached through their static i
 * instances or the found GameManager, and Thread.Sleep lets real time pass where frames alone are
 * not enough for the ad timing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using Xunit;

public class ServiceTests : Play
{
    [Fact]
    public void KillsLevelsMoneyAndTimeReachTheAchievementsAndLeaderboards()
    {
        GameManager game = StartGame();
        GoogleManager google = GoogleManager.i;
        // Four kills save nothing; the fifth writes a total of 5 to preferences and posts it to
        // the most-kills board.
        for (int kill = 0; kill < 4; kill++)
        {
            game.OnKill();
        }
        Assert.False(PlayerPrefs.HasKey(PlayerPreferences.TOTAL_KILLS_KEY));
        game.OnKill();
        Assert.Equal(5, PlayerPrefs.GetInt(PlayerPreferences.TOTAL_KILLS_KEY));
        Assert.Equal(new KeyValuePair<string, long>(GameIds.LEADERBOARD_MOST_KILLS, 5), Social.scores.Last());
        Assert.DoesNotContain(Achievements.ACHIEVEMENT_WARRIOR_ID, Social.achievements.Keys);
        // Another 5, for a total of 10, unlocks warrior at 100% but not robot-killer.
        google.IncrementTotalKills(5);
        Assert.Equal(100, Social.achievements[Achievements.ACHIEVEMENT_WARRIOR_ID]);
        Assert.DoesNotContain(Achievements.ACHIEVEMENT_ROBOTKILLER_ID, Social.achievements.Keys);

        // Level 9 unlocks no defender; level 15 unlocks shield but not guardian angel.
        google.CheckLevelBasedAchievements(9);
        Assert.DoesNotContain(Achievements.ACHIEVEMENT_DEFENDER_ID, Social.achievements.Keys);
        google.CheckLevelBasedAchievements(15);
        Assert.Contains(Achievements.ACHIEVEMENT_SHIELD_ID, Social.achievements.Keys);
        Assert.DoesNotContain(Achievements.ACHIEVEMENT_GUARDIAN_ANGEL_ID, Social.achievements.Keys);

        // Money goes from 2500 plus 7500 to 10000, which is not enough; one more unit, 10001,
        // unlocks moneymaker, so the bar lies above 10000.
        game.ChangeMoney(7500);
        Assert.DoesNotContain(Achievements.ACHIEVEMENT_MONEYMAKER_ID, Social.achievements.Keys);
        game.ChangeMoney(1);
        Assert.Contains(Achievements.ACHIEVEMENT_MONEYMAKER_ID, Social.achievements.Keys);

        // A shorter time leaves the 30 in place, and the board receives it once, multiplied by
        // 1000 to 30000.
        google.ChangeLongestDefenseIfNeeded(30);
        google.ChangeLongestDefenseIfNeeded(20);
        Assert.Equal(30f, PlayerPrefs.GetFloat(PlayerPreferences.LONGEST_DEFENSE_KEY));
        Assert.Equal(new[] { 30000L }, Social.scores.Where(s => s.Key == GameIds.LEADERBOARD_LONGEST_DEFENSE).Select(s => s.Value));

        Click("QuitButton");
        Click("QuitYesButton");
        // The menu buttons print the achievement and leaderboard views, captured here; most kills
        // reads 10, from 5 kills plus the increment of 5.
        string views = Printed(() =>
        {
            Click("AchievementsButton");
            Click("LeaderboardsButton");
        });
        Assert.Contains(Achievements.ACHIEVEMENT_SHIELD_ID + " 100%", views);
        Assert.DoesNotContain(Achievements.ACHIEVEMENT_GUARDIAN_ANGEL_ID, views);
        Assert.Contains(GameIds.LEADERBOARD_LONGEST_DEFENSE + " 30000", views);
        Assert.Contains(GameIds.LEADERBOARD_MOST_KILLS + " 10", views);
    }

    [Fact]
    public void BannersShowOnceLoadedUntilACountedAdVisitHidesThemForTheSleepTime()
    {
        // A fresh start prints that both banners are shown, and the before-game interstitial is
        // already loaded.
        Assert.Contains("  ads: home banner, game banner\n", Start());
        AdManager ads = AdManager.i;
        Assert.Equal(GameIds.BANNER_AD_HOME_ID_ANDROID, ads.homeBannerView.AdUnitId);
        Assert.True(ads.beforeGameInterstitial.IsLoaded());
        GameManager game = StartGame();
        Assert.True(RunUntil(() => !game.normalSpawner.active, 7));

        // A quick open and close does not count as a visit, so both banners stay.
        ads.gameBannerView.Open();
        ads.gameBannerView.Close();
        Assert.True(ads.homeBannerView.Shown && ads.gameBannerView.Shown);

        // A visit of just over 2 s hides both banners, and they stay hidden into level 2.
        ads.gameBannerView.Open();
        Thread.Sleep(2050);
        ads.gameBannerView.Close();
        Assert.False(ads.homeBannerView.Shown || ads.gameBannerView.Shown);
        Assert.True(RunUntil(() => game.currentLevel == 2, 3));
        Assert.False(ads.gameBannerView.Shown);
        // Once the sleep time has passed, level 3 brings back the game banner but not the home
        // banner; each open is logged as adClicked, counted or not.
        Thread.Sleep(400);
        Assert.True(RunUntil(() => game.currentLevel == 3, 9));
        Assert.True(ads.gameBannerView.Shown);
        Assert.False(ads.homeBannerView.Shown);
        Assert.Equal(2, Analytics.events.Count(e => e.Key == "adClicked"));

        // Showing the loaded interstitial marks it shown and logs showInterstitial.
        ads.showInterstitialAd(ads.beforeGameInterstitial);
        Assert.True(ads.beforeGameInterstitial.Shown);
        Assert.Contains(Analytics.events, e => e.Key == "showInterstitial");
    }

    [Fact]
    public void OnIOSTheTimeAwayFromTheAppIsTheVisit()
    {
        // On iOS the iOS ad units are used, and a visit is the time spent away from the app, which
        // the next frame measures.
        Open("en_US.UTF-8", RuntimePlatform.IPhonePlayer);
        AdManager ads = AdManager.i;
        Assert.Equal(GameIds.BANNER_AD_GAME_ID_IOS, ads.gameBannerView.AdUnitId);
        StartGame();
        // 600 ms away is too short: the flag clears and the banner stays.
        ads.gameBannerView.LeaveApplication();
        Engine.Frame();
        Assert.True(ads.adOpenedOnIOS);
        Thread.Sleep(600);
        Engine.Frame();
        Assert.False(ads.adOpenedOnIOS);
        Assert.True(ads.gameBannerView.Shown);

        // 1100 ms away hides the banner; 1300 ms later showBanner shows it again.
        ads.gameBannerView.LeaveApplication();
        Thread.Sleep(1100);
        Engine.Frame();
        Assert.False(ads.gameBannerView.Shown);
        Thread.Sleep(1300);
        ads.showBanner(ads.gameBannerView);
        Assert.True(ads.gameBannerView.Shown);
    }

    [Fact]
    public void ThePaidVersionMakesNoAds()
    {
        // The menu is registered by hand so that PAID_VERSION is set as the scene is built.
        Engine.Reset();
        SceneManager.AddScene("Menu", () =>
        {
            Scenes.Menu();
            Find<GoogleManager>().PAID_VERSION = true;
        });
        SceneManager.LoadScene("Menu");
        StartGame();
        // Even an explicit interstitial load leaves no ad objects in the paid version.
        AdManager.i.loadInterstitial();
        Assert.Null(AdManager.i.homeBannerView);
        Assert.Null(AdManager.i.gameBannerView);
        Assert.Null(AdManager.i.beforeGameInterstitial);
    }

    [Fact]
    public void UpgradeCountsAreSavedToPreferencesWithTheirMarkersAndLoadedBack()
    {
        StartGame();
        // Two speed upgrades and one damage upgrade of the bow are saved under their event names,
        // the names go to SavedEvent_0 and SavedEvent_1 in that order, and no third key is
        // written.
        Click("UpgradeSpeedButton");
        Click("UpgradeSpeedButton");
        Click("UpgradeDamageButton");
        EventManager.i.saveToPreferences();
        string speed = Events.weaponSpeedUpgradeEvents[Weapons.Bow], damage = Events.weaponDamageUpgradeEvents[Weapons.Bow];
        Assert.Equal(2, PlayerPrefs.GetInt(speed));
        Assert.Equal(1, PlayerPrefs.GetInt(damage));
        Assert.Equal(speed, PlayerPrefs.GetString("SavedEvent_0"));
        Assert.Equal(damage, PlayerPrefs.GetString("SavedEvent_1"));
        Assert.False(PlayerPrefs.HasKey("SavedEvent_2"));

        // After one more untracked speed event and dropping damage from memory, loading gives
        // speed 3 and brings damage back at 1.
        EventManager.i.saveUntrackedEvent(speed);
        EventManager.i.eventsToFlush.Remove(damage);
        EventManager.i.loadFromPreferences();
        Assert.Equal(3, EventManager.i.eventsToFlush[speed]);
        Assert.Equal(1, EventManager.i.eventsToFlush[damage]);
    }

    [Fact]
    public void ManipulateTimeFadesTheTimeScaleToTheValue()
    {
        StartGame();
        // After 0.1 s the scale lies between 1 and 0.2, it reaches exactly 0.2 within a second,
        // and deltaTime is then the frame time times 0.2.
        Find<TimeManager>().ManipulateTime(0.2f, 1f);
        Engine.Run(0.1f);
        Assert.InRange(Time.timeScale, 0.21f, 0.99f);
        Assert.True(RunUntil(() => Time.timeScale == 0.2f, 1));
        Engine.Frame();
        Assert.Equal(Engine.frameTime * 0.2f, Time.deltaTime);
    }
}
