using UnityEngine;

/// <summary>
/// Persistent singleton that reports achievements and leaderboard scores to Google Play Games, and
/// keeps the totals they are counted from in preferences.
/// </summary>
public class GoogleManager : MonoBehaviour
{
    public static GoogleManager i;

    public bool PAID_VERSION;

    public PopupTextUtil gameTextUtil;

    private void Awake()
    {
        // The first instance becomes GoogleManager.i and survives scene loads. Later copies destroy
        // themselves.
        if (!i)
        {
            i = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void UnlockAchievement(string achievementID)
    {
        Social.ReportProgress(achievementID, 100.0f, (bool success) => { });
    }

    public void CheckLevelBasedAchievements(int level)
    {
        for (int index = 0; index < Achievements.ACHIEVEMENTS_DEFENSE.Length; index++)
        {
            if (level >= Achievements.ACHIEVEMENTS_DEFENSE_REQUIRED[index])
            {
                UnlockAchievement(Achievements.ACHIEVEMENTS_DEFENSE[index]);
            }
        }
    }

    public void IncrementTotalKills(int kills)
    {
        int totalKills = PlayerPreferences.getIntegerPlayerPref(PlayerPreferences.TOTAL_KILLS_KEY) + kills;
        PlayerPreferences.savePlayerPref(PlayerPreferences.TOTAL_KILLS_KEY, totalKills);
        Social.ReportScore(totalKills, GameIds.LEADERBOARD_MOST_KILLS, (bool success) => { });

        for (int index = 0; index < Achievements.ACHIEVEMENTS_KILLS.Length; index++)
        {
            if (totalKills >= Achievements.ACHIEVEMENTS_KILLS_REQUIRED[index])
            {
                UnlockAchievement(Achievements.ACHIEVEMENTS_KILLS[index]);
            }
        }
    }

    public void ChangeLongestDefenseIfNeeded(float time)
    {
        if (time > PlayerPreferences.getFloatPlayerPref(PlayerPreferences.LONGEST_DEFENSE_KEY))
        {
            PlayerPreferences.savePlayerPref(PlayerPreferences.LONGEST_DEFENSE_KEY, time);
            // Time leaderboards take milliseconds.
            Social.ReportScore((long)(time * 1000), GameIds.LEADERBOARD_LONGEST_DEFENSE, (bool success) => { });
        }
    }
}
