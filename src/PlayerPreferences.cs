/*
 * Static wrapper over Unity's PlayerPrefs, with overloads that store an int, float or string under
 * a key and typed getters to read them back. The int and float getters check HasKey first and
 * return 0 when the key is absent. The string getter has no such check and returns whatever
 * PlayerPrefs.GetString gives. Unity writes Set values to disk on PlayerPrefs.Save or on a normal
 * application exit.
 */
using UnityEngine;

public class PlayerPreferences
{
    public static readonly string TOTAL_KILLS_KEY = "TotalKills";
    public static readonly string LONGEST_DEFENSE_KEY = "LongestDefense";
    public static readonly string KILLS_TO_FLUSH = "KillsToFlush";

    // Methods start here

    public static void savePlayerPref(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void savePlayerPref(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static void savePlayerPref(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static int getIntegerPlayerPref(string key)
    {
        // A stored 0 and a missing key both return 0; use HasKey to tell them apart.
        int result = 0;
        if (PlayerPrefs.HasKey(key))
        {
            result = PlayerPrefs.GetInt(key);
        }
        return result;
    }

    public static float getFloatPlayerPref(string key)
    {
        float result = 0;
        if (PlayerPrefs.HasKey(key))
        {
            result = PlayerPrefs.GetFloat(key);
        }
        return result;
    }

    public static string getStringPlayerPref(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
}
