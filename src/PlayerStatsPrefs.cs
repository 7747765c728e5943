/*
 * Keeps the game's kill counters in PlayerPrefs, each property reading and writing its own key,
 * with the in-round counters set apart from the lifetime totals; ResetRoundStats clears the round
 * set and the XP formula reads it back.
 */
using UnityEngine;

/// <summary>
/// The counters of the last round and the lifetime totals, each saved under its own name.
/// </summary>
public static class PlayerStatsPrefs
{
    /// <summary>
    /// A key never set reads as 0, PlayerPrefs.GetInt's default, so every counter starts at zero
    /// before its first write.
    /// </summary>
    public static int ZombiesKilledInRound
    {
        get { return PlayerPrefs.GetInt("ZombiesKilledInRound"); }
        set { PlayerPrefs.SetInt("ZombiesKilledInRound", value); }
    }

    public static int HeadshotsScoredInRound
    {
        get { return PlayerPrefs.GetInt("HeadshotsScoredInRound"); }
        set { PlayerPrefs.SetInt("HeadshotsScoredInRound", value); }
    }

    public static int MelleKillsInRound
    {
        get { return PlayerPrefs.GetInt("MelleKillsInRound"); }
        set { PlayerPrefs.SetInt("MelleKillsInRound", value); }
    }

    public static int RoundsQuestExp
    {
        get { return PlayerPrefs.GetInt("RoundsQuestExp"); }
        set { PlayerPrefs.SetInt("RoundsQuestExp", value); }
    }

    public static int ZombiesKilled
    {
        get { return PlayerPrefs.GetInt("ZombiesKilled"); }
        set { PlayerPrefs.SetInt("ZombiesKilled", value); }
    }

    public static int HeadshotsScored
    {
        get { return PlayerPrefs.GetInt("HeadshotsScored"); }
        set { PlayerPrefs.SetInt("HeadshotsScored", value); }
    }

    public static int MelleKills
    {
        get { return PlayerPrefs.GetInt("MelleKills"); }
        set { PlayerPrefs.SetInt("MelleKills", value); }
    }

    public static int RoundsPlayed
    {
        get { return PlayerPrefs.GetInt("RoundsPlayed"); }
        set { PlayerPrefs.SetInt("RoundsPlayed", value); }
    }

    /// <summary>
    /// Clears only the four in-round counters; lifetime totals such as ZombiesKilled and
    /// RoundsPlayed keep their values.
    /// </summary>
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
        // Example: 5 kills, 2 headshots, 1 melee kill and 10 quest xp give 40 + 4 + 4 + 10 = 58.
        return ZombiesKilledInRound * 8 + HeadshotsScoredInRound * 2 + MelleKillsInRound * 4 + RoundsQuestExp;
    }
}
