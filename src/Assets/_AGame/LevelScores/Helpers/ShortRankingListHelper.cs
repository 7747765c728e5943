/*
 * Reads a short ranking reply with six named player slots and flattens it into a list.
 * JsonToScoreInfo fills each slot through ScoresJsonConverter. BuildScoreList then drops empty
 * slots, removes repeated players and sorts the rest by Ranking.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets._AGame.LevelScores.Helpers
{
    public class ShortRankingListHelper
    {
        public static ExpirienceRankingsInfo JsonToScoreInfo(string json)
        {
            var resp = new ExpirienceRankingsInfo();
            var jsonObject = new JSONObject(json);

            // A slot stays null when GetScoreRecordFromJson rejects its node, for example a node
            // without exactly five fields.
            resp.FirstPlayer = ScoresJsonConverter.GetScoreRecordFromJson(jsonObject.GetField("FirstPlayer"));
            resp.SecondPlayer = ScoresJsonConverter.GetScoreRecordFromJson(jsonObject.GetField("SecondPlayer"));
            resp.ThirdPlayer = ScoresJsonConverter.GetScoreRecordFromJson(jsonObject.GetField("ThirdPlayer"));
            resp.BeforePlayer = ScoresJsonConverter.GetScoreRecordFromJson(jsonObject.GetField("BeforePlayer"));
            resp.CurrentPlayer = ScoresJsonConverter.GetScoreRecordFromJson(jsonObject.GetField("CurrentPlayer"));
            resp.AfterPlayer = ScoresJsonConverter.GetScoreRecordFromJson(jsonObject.GetField("AfterPlayer"));

            return resp;
        }

        public static List<PlayerRankingRow> BuildScoreList(ExpirienceRankingsInfo scoreInfo)
        {
            var players = new List<PlayerRankingRow>();

            if (scoreInfo.FirstPlayer != null)
                players.Add(scoreInfo.FirstPlayer);

            if (scoreInfo.SecondPlayer != null)
                players.Add(scoreInfo.SecondPlayer);

            if (scoreInfo.ThirdPlayer != null)
                players.Add(scoreInfo.ThirdPlayer);

            if (scoreInfo.BeforePlayer != null)
                players.Add(scoreInfo.BeforePlayer);

            if (scoreInfo.AfterPlayer != null)
                players.Add(scoreInfo.AfterPlayer);

            // CurrentPlayer is added last, so it only survives deduplication when no other slot
            // holds the same Id.
            if (scoreInfo.CurrentPlayer != null)
                players.Add(scoreInfo.CurrentPlayer);

            // First() keeps the earliest entry in the add order, so if the current player is also
            // ThirdPlayer, the ThirdPlayer object is kept.
            var distinctPlayers = players.GroupBy(record => record.Id)
                               .Select(grp => grp.First());

            // OrderBy is stable, so rows with equal Ranking keep their add order.
            return distinctPlayers.OrderBy(record => record.Ranking).ToList();
        }
    }
}
