using Assets;
using Assets.Scripts.BadgesAndQuests;
using UnityEngine;

/// <summary>
/// Counts quest parts in the game scene; a completed quest adds its xp to the round.
/// </summary>
public class QuestController : MonoBehaviour
{
    public QuestInfo[] Quests;

    public void RegisterQuestEvent(QuestType questType, int part)
    {
        foreach (var quest in Quests)
        {
            if (quest.QuestType == questType && quest.RegisterPart(part))
                CompleteQuest(quest);
        }
    }

    public void RegisterQuestEvent(DeathInfo deathInfo)
    {
        foreach (var quest in Quests)
        {
            if (quest.RegisterKill(deathInfo))
                CompleteQuest(quest);
        }
    }

    private void CompleteQuest(QuestInfo quest)
    {
        PlayerStatsPrefs.RoundsQuestExp += quest.Exp;
        Game.MessageWindow.ShowMessage("QUEST COMPLETED! +" + quest.Exp + " xp", false);
    }
}
