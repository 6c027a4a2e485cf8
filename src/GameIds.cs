/*
 * String constants naming two leaderboards and the ad units, with home and in-game banner IDs and
 * one interstitial ID, each given once for iOS and once for Android.
 */
using UnityEngine;

public class GameIds
{
    public static readonly string LEADERBOARD_LONGEST_DEFENSE = "YOUR_LEADERBOARD_ID_LONGEST_DEFENSE";
    public static readonly string LEADERBOARD_MOST_KILLS = "YOUR_LEADERBOARD_ID_MOST_KILLS";

    public static readonly string BANNER_AD_HOME_ID_IOS = "YOUR_AD_UNIT_ID_BANNER_HOME_IOS";
    public static readonly string BANNER_AD_HOME_ID_ANDROID = "YOUR_AD_UNIT_ID_BANNER_HOME_ANDROID";
    public static readonly string BANNER_AD_GAME_ID_IOS = "YOUR_AD_UNIT_ID_BANNER_GAME_IOS";
    public static readonly string BANNER_AD_GAME_ID_ANDROID = "YOUR_AD_UNIT_ID_BANNER_GAME_ANDROID";

    public static readonly string INTERSTITIAL_AD_ID_IOS = "YOUR_AD_UNIT_ID_INTERSTITIAL_IOS";
    public static readonly string INTERSTITIAL_AD_ID_ANDROID = "YOUR_AD_UNIT_ID_INTERSTITIAL_ANDROID";
}
