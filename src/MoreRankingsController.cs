/*
 * Picks the ranking layout from the stored rank. A rank of 15 or better, including 0 or below,
 * shows the top list alone; a higher number shows the top list beside the player's own ranks. The
 * loading view is hidden in both cases.
 */
using UnityEngine;

public class MoreRankingsController : MonoBehaviour
{
    [SerializeField]
    private GameObject TopRanks;
    [SerializeField]
    private GameObject PlayerRanks;
    [SerializeField]
    private GameObject TopRanksAlone;
    [SerializeField]
    private GameObject Loading;

    public void SetLayoutForRankings()
    {
        if (Assets.Scripts.PlayerSkillsPrefs.Rank <= 15)
        {
            TopRanksAlone.SetActive(true);
            TopRanks.SetActive(false);
            PlayerRanks.SetActive(false);
        }
        else
        {
            TopRanks.SetActive(true);
            PlayerRanks.SetActive(true);
            TopRanksAlone.SetActive(false);
        }
        Loading.SetActive(false);
    }
}
