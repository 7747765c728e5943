namespace Assets.Scripts.BadgesAndQuests
{
    /// <summary>
    /// What a quest or badge counts: a zone entered, or a kind of kill.
    /// </summary>
    public enum QuestType
    {
        EnteredVehicle,
        PlaceReached,
        ZombieKilled,
        HeadShot,
        MelleKill
    }
}
