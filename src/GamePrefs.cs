using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// PlayerPrefs under the same keys, so values may be read through either. Dates are kept as
/// round-trip strings.
/// </summary>
public static class GamePrefs
{
    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    public static void SaveTimeToPrefs(string key, DateTime time)
    {
        SetString(key, time.ToString("o", CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Throws when no time was saved under the key.
    /// </summary>
    public static DateTime GetTimeFromPrefs(string key)
    {
        return DateTime.Parse(GetString(key), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
    }
}
