/*
 * Carries the amount, game name and player guid of a surroundings query as plain properties.
 */
namespace Assets._AGame.LevelScores
{
    internal class GetPlayerSourandingsRequest
    {
        public int Amount { get; set; }
        public string GameName { get; set; }
        public string UniqueGuid { get; set; }
    }
}
