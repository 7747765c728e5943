/*
 * Keeps per-round kill statistics in PlayerStatsPrefs. Start zeroes the round counters, and each
 * reported kill raises the total and possibly a melee or headshot count. The fifth kill also shows
 * a warning and resets the player's maximum and current hit points.
 */
using Assets;
using UnityEngine;
using UnityEngine.UI;

public class RoundStatsController : MonoBehaviour
{
    [SerializeField] private FPSPlayer _fpsPlayer;

    void Start()
    {
        PlayerStatsPrefs.ZombiesKilledInRound = 0;
        PlayerStatsPrefs.MelleKillsInRound = 0;
        PlayerStatsPrefs.HeadshotsScoredInRound = 0;
        PlayerStatsPrefs.RoundsQuestExp = 0;
    }

    public void RegisterZombieKilled(DeathInfo deathInfo)
    {
        PlayerStatsPrefs.ZombiesKilledInRound++;

        // Equality fires only on the fifth kill, not on later kills.
        if(PlayerStatsPrefs.ZombiesKilledInRound == 5)
        {
            Game.MessageWindow.ShowMessage("ZOMBIES ARE GETTING STRONGER!", false);

            _fpsPlayer.maximumHitPoints = 50 + Assets.Scripts.PlayerSkillsPrefs.AttackResistance;
            _fpsPlayer.hitPoints = 50 + Assets.Scripts.PlayerSkillsPrefs.AttackResistance;
        }

        // Because of the else, a melee headshot counts as melee only.
        if(deathInfo.WeaponType == Assets.STORE.WeaponType.Axe || deathInfo.WeaponType == Assets.STORE.WeaponType.Katana)
        {
            PlayerStatsPrefs.MelleKillsInRound++;
        }
        else if (deathInfo.WasHeadShot)
        {
            PlayerStatsPrefs.HeadshotsScoredInRound++;
        }
    }

    /// <summary>
    /// Car kills skip the fifth-kill check and the category counters.
    /// </summary>
    public void RegisterZombieKilledWithCar()
    {
        PlayerStatsPrefs.ZombiesKilledInRound++;
    }
}
