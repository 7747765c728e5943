using System.Numerics;
using Assets;
using Assets.Scripts.BadgesAndQuests;
using Assets.STORE;
using UnityEngine;

/// <summary>
/// A quest or badge of one or more parts. Its progress is saved under the object's name, so every
/// scene's copy of the same quest shares it.
/// </summary>
public class QuestInfo : MonoBehaviour
{
    public QuestType QuestType;
    public int Parts = 1;
    public int Exp;

    public bool IsCompleted
    {
        get { return PlayerPrefs.GetInt(name + "Completed") == 1; }
    }

    /// <summary>
    /// A part counts once. Returns true when this part completes the quest.
    /// </summary>
    public bool RegisterPart(int part)
    {
        if (IsCompleted)
            return false;
        int progress = PlayerPrefs.GetInt(name + "Progress") | (1 << part);
        PlayerPrefs.SetInt(name + "Progress", progress);
        int allParts = (1 << Parts) - 1;
        if ((progress & allParts) != allParts)
            return false;
        PlayerPrefs.SetInt(name + "Completed", 1);
        return true;
    }

    /// <summary>
    /// A kill of this quest's kind counts as its next part.
    /// </summary>
    public bool RegisterKill(DeathInfo deathInfo)
    {
        bool isMelle = deathInfo.WeaponType == WeaponType.Axe || deathInfo.WeaponType == WeaponType.Katana;
        bool counts = QuestType == QuestType.ZombieKilled
            || (QuestType == QuestType.HeadShot && deathInfo.WasHeadShot)
            || (QuestType == QuestType.MelleKill && isMelle);
        return counts && RegisterPart(BitOperations.PopCount((uint)PlayerPrefs.GetInt(name + "Progress")));
    }
}
