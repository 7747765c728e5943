/*
 * Converts JSONObject nodes from ranking replies into PlayerRankingRow objects.
 * GetPlayersRanksFromResponse parses the whole reply and converts every element of its list with
 * GetScoreRecordFromJson, keeping rejected elements as nulls.
 */
using System.Collections.Generic;

namespace Assets._AGame.LevelScores.Helpers
{
    public static class ScoresJsonConverter
    {
        public static PlayerRankingRow GetScoreRecordFromJson(JSONObject jsonObject)
        {
            // Exactly five fields are required, though only four are read. Numbers are cast to
            // int, so 12.9 becomes 12.
            if (jsonObject != null && jsonObject.Count == 5)
                return new PlayerRankingRow
                {
                    ExpiriencePoints = (int)jsonObject["ExpiriencePoints"].n,
                    Nick = jsonObject["Nick"].str,
                    Ranking = (int) jsonObject["Ranking"].n,
                    Id = (int) jsonObject["Id"].n
                };
            return null;
        }

        public static List<PlayerRankingRow> GetPlayersRanksFromResponse(string jsonResponse)
        {
            var json = new JSONObject(jsonResponse);
            var scores = json.list;
            var resp = new List<PlayerRankingRow>();
            foreach (var score in scores)
            {
                resp.Add(GetScoreRecordFromJson(score));
            }
            return resp;
        }
    }
}
