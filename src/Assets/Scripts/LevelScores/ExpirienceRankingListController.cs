/*
 * Saves the player's total experience to the ranking database and then fills a short list of
 * ranking rows from the result. AddScore subscribes to the database's OnScoreSaved event and
 * starts the save. OnScoresSaved then asks the database to reload the two longer lists, and those
 * results reach ExpirienceRankList through its own events. It also draws the short list, sets the
 * rank in the top bar and hides the loading indicator.
 */
using Assets.Scripts.LevelScores;
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.LevelScores
{
    public class ExpirienceRankingListController : MonoBehaviour 
    {
        public ExpirienceScoreRowGui[] Rows;
        public ExpirienceDatabase Db;
        public Color ScoresLabelColor;
        public Color CurrentScoreLabelColor;
        public GameObject Loading;
        public TopBarInfo TopBarInfo;
        public ExpirienceRankList TopRankings;
        public ExpirienceRankList TopRankingsAlone;
        public ExpirienceRankList PlayerRankings;

        public void RefreshRankings()
        {
            // The experience sent is the saved total plus the points from the last round.
            var player = new PlayerRankingRow
            {
                Nick = PlayerSkillsPrefs.Nick,
                ExpiriencePoints = (PlayerSkillsPrefs.ExperiencePoints + PlayerStatsPrefs.CalculateLastRoundExpiriencePoints()),
                UniqueGuid = PlayerSkillsPrefs.UniqueGuid,
                InstalledGameVersion = GameInfo.InstalledGameVersion
            };

            AddScore(player);
        }

        public void AddScore(PlayerRankingRow rec)
        {
            // The loading indicator is hidden only in UpdateRankingListView, after the save event
            // arrives.
            Loading.SetActive(true);
            // Removing the handler before adding it keeps a single subscription, so repeated saves
            // don't run OnScoresSaved more than once per event.
            Db.OnScoreSaved -= OnScoresSaved;
            Db.OnScoreSaved += OnScoresSaved;

            // Exceptions thrown by the save are caught and logged, so the caller carries on.
            try
            {
                Db.SaveCurrentExpiriencePoints(rec);
            }
            catch(System.Exception ex)
            {
                Debug.Log("<color=red> Save Score Failed</color>" + ex.Message);
                //Error saving the score
            }
        }

        /// <summary>
        /// Sets every row to the normal label color, then highlights the player's row when its
        /// index falls in range.
        /// </summary>
        private void ColorLabels(int currentRecordIndex)
        {
            foreach(var row in Rows)
            {
                row.SetColor(ScoresLabelColor);    
            }

            // Only indexes 0 to 4 are highlighted; -1 (player not in the list) and 5 and higher keep
            // the normal color.
            if(currentRecordIndex >= 0 && currentRecordIndex < 5)
            {
                Rows[currentRecordIndex].SetColor(CurrentScoreLabelColor);
            }
        }

        private void OnScoresSaved(List<PlayerRankingRow> scoreList, int currentRecordIndex)
        {
            // These calls start the database's top-player and player-surroundings queries, which
            // the ExpirienceRankList components listen for.
            Db.GetPlayerSourandings();
            Db.GetTopPlayers();
            UpdateRankingListView(scoreList, currentRecordIndex);
        }

        private void UpdateRankingListView(List<PlayerRankingRow> scoreList, int currentRecordIndex)
        {
            Debug.Log("<color=blue> UPDATE SHORT LIST </color>");
            // The index is -1 when the current player is not in the returned list.
            if (currentRecordIndex >= 0)
                TopBarInfo.SetRankLabel(scoreList[currentRecordIndex].Ranking);

            // When the player's index is below 6, rows past the returned scores are hidden. For
            // example, 4 scores and 6 rows fill rows 0 to 3 and disable rows 4 and 5.
            if(currentRecordIndex < 6)
            {
                for (int i = 0; i < scoreList.Count; i++)
                {
                    Rows[i].EnableRow();
                    Rows[i].SetScoreRow(scoreList[i]);
                }

                for (int i = scoreList.Count; i < Rows.Length; i++)
                {
                    Rows[i].DisableRow();
                }
            }
            else
            {
                // Here only the returned scores are written, and rows past them keep whatever
                // state they had before.
                for (int i = 0; i < scoreList.Count; i++)
                {
                     Rows[i].EnableRow();
                     Rows[i].SetScoreRow(scoreList[i]);
                }
            }

            ColorLabels(currentRecordIndex);
            Loading.SetActive(false);
        }
    }
}
