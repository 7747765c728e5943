/*
 * Fills the end-of-round summary: kill counts, the experience each kind of kill earned, quest
 * experience, the experience total and the money earned. The round's money is added to the store
 * inventory at once. After 0.2 seconds the round's counts are folded into the lifetime stats and
 * the top bar money is refreshed. The experience total goes to PlayerSkillsView to animate level
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;

public class RoundStats : MonoBehaviour
{


	public Text ZombieKilledText;
	public Text HeadShotsText;
	public Text MelleKillsText;
    public int MoneyEarnedMultiplier;
	public Text ZombieKilledExp;
	public Text HeadShotsExp;
	public Text MelleKillsExp;
    public Text QuestsExpText;
    public Text MoneyEarnedText;
    public Text ExpSum;
    
	public int ZombieKilled;
	public int HeadShots;
	public int MelleKills;
    public int QuestsExp;

    [SerializeField]
	private PlayerSkillsView _playerSkills;
    [SerializeField]
	private PlayerStatsView _playerStats;

    public TopBarInfo TopBarInfo;

    /// <summary>
    /// When true, the round counts come from `PlayerStatsPrefs`. Otherwise the serialized field
    /// values are used.
    /// </summary>
    public bool FromPrefs = true;
    // Use this for initialization
    void Start()
    {
        ShowRoundStats();
    }

    private void ShowRoundStats()
    {
        if(FromPrefs)
        {
            ZombieKilled = PlayerStatsPrefs.ZombiesKilledInRound;
            HeadShots = PlayerStatsPrefs.HeadshotsScoredInRound;
            MelleKills = PlayerStatsPrefs.MelleKillsInRound;
            QuestsExp = PlayerStatsPrefs.RoundsQuestExp;
        }

        // `RoundsPlayed` is still 0 here during the first round, because the delayed
        // UpdatePlayerStats is what increments it.
        if(PlayerStatsPrefs.RoundsPlayed == 0)
        {
           UnityAnalytics.CustomEvent("Z killed in 1 round", new Dictionary<string, object>
                   {        { "ZombieKilled", ZombieKilled }
                   });
        }
        
        // Invoke finds the method by its name string, so renaming UpdatePlayerStats would stop it
        // from running.
        Invoke("UpdatePlayerStats", 0.2f);
        ZombieKilledText.text = ZombieKilled.ToString();
        HeadShotsText.text = HeadShots.ToString();
        MelleKillsText.text = MelleKills.ToString();
        // These use the stored round counts regardless of FromPrefs: 8 xp per kill, 2 per headshot
        // and 4 per melee kill.
        ZombieKilledExp.text = (PlayerStatsPrefs.ZombiesKilledInRound * 8) + " xp";
        HeadShotsExp.text = (PlayerStatsPrefs.HeadshotsScoredInRound * 2) + " xp";
        MelleKillsExp.text = (PlayerStatsPrefs.MelleKillsInRound * 4) + " xp";
        QuestsExpText.text = QuestsExp + " xp";

        int expSum = PlayerStatsPrefs.CalculateLastRoundExpiriencePoints();
        ExpSum.text = expSum + " xp";

        // Money depends only on zombie kills. For example, 12 kills with a multiplier of 5 give
        // 60.
        int moneyEarned = ZombieKilled * MoneyEarnedMultiplier;
        MoneyEarnedText.text = moneyEarned + " $";
        Assets.STORE.Inventory.Money += moneyEarned;
        _playerSkills.UpdateLevelProgressBar(expSum);
    }

    

    private void UpdatePlayerStats()
    { 
        _playerStats.AddToStatsZombieKilled(ZombieKilled);
        _playerStats.AddToStatsHeadShot(HeadShots); 
        _playerStats.AddToStatsMelleKills(MelleKills);
        _playerStats.AddToStatsRoundPlayed();
        TopBarInfo.RefreshMoney();
    }
}
