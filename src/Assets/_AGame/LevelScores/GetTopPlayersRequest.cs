/*
 * Carries the game name and amount of a top players query.
 */
namespace Assets._AGame.LevelScores
{
    class GetTopPlayersRequest
    {
        public string GameName { get; set; }
        public int Amount { get; set; }
    }
}
