using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// The counters of the last round and the lifetime totals, each saved under its own name.
/// </summary>
public static class PlayerStatsPrefs
{
    public static int ZombiesKilledInRound { get { return Get(); } set { Set(value); } }
    public static int HeadshotsScoredInRound { get { return Get(); } set { Set(value); } }
    public static int MelleKillsInRound { get { return Get(); } set { Set(value); } }
    public static int RoundsQuestExp { get { return Get(); } set { Set(value); } }

    public static int ZombiesKilled { get { return Get(); } set { Set(value); } }
    public static int HeadshotsScored { get { return Get(); } set { Set(value); } }
    public static int MelleKills { get { return Get(); } set { Set(value); } }
    public static int RoundsPlayed { get { return Get(); } set { Set(value); } }

    public static void ResetRoundStats()
    {
        ZombiesKilledInRound = 0;
        HeadshotsScoredInRound = 0;
        MelleKillsInRound = 0;
        RoundsQuestExp = 0;
    }

    /// <summary>
    /// 8 xp a kill, 2 a headshot and 4 a melee kill, plus the quests' xp, as RoundStats shows them.
    /// </summary>
    public static int CalculateLastRoundExpiriencePoints()
    {
        return ZombiesKilledInRound * 8 + HeadshotsScoredInRound * 2 + MelleKillsInRound * 4 + RoundsQuestExp;
    }

    private static int Get([CallerMemberName] string key = null)
    {
        return PlayerPrefs.GetInt(key);
    }

    private static void Set(int value, [CallerMemberName] string key = null)
    {
        PlayerPrefs.SetInt(key, value);
    }
}
