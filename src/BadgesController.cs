using Assets;
using UnityEngine;

/// <summary>
/// Lifetime badges, counted by kills like the kill quests.
/// </summary>
public class BadgesController : MonoBehaviour
{
    public QuestInfo[] Badges;

    public void IncreseProgressToCompletBadge(DeathInfo deathInfo)
    {
        foreach (var badge in Badges)
        {
            badge.RegisterKill(deathInfo);
        }
    }
}
