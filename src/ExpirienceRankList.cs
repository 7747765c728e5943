/*
 * Shows one of the longer ranking lists, chosen by IsTopRanks: the top players or the players
 * around the current one. Start subscribes UpdatePlayerRecords to the matching database event.
 * RefreshRankings asks the database for that list, and the records the event delivers are drawn
 * into the rows. Setting IsFuckedUp turns off all three steps.
 */
using UnityEngine;
using System;
using Assets.Scripts.LevelScores;
using System.Linq;
using Assets.Scripts;
using System.Collections.Generic;

public class ExpirienceRankList : MonoBehaviour 
{
    public ExpirienceScoreRowGui[] PlayerRankRows;
    public bool IsTopRanks = false;
    public ExpirienceDatabase Database;
    public MoreRankingsController MoreRankingsController;
    public bool IsFuckedUp = false;

	public void Start()
	{
	    if(!this.IsFuckedUp)
	    {
            if(IsTopRanks)
            {
                 this.Database.OnGetTopRankPlayersFinnished +=  UpdatePlayerRecords;
            }
            else
            {
                this.Database.OnGetPlayerSourandingFinnished += UpdatePlayerRecords;
            }
	    }
	}

    public void UpdateCurrentPlayerNameOnList()
    {
        // The player's row is found by matching its rank label text against the stored rank, so
        // this works only after rows have been filled.
        var currentPlayer = this.PlayerRankRows.FirstOrDefault(row => row.Ranking.text == PlayerSkillsPrefs.Rank.ToString());

        if (currentPlayer != null)
        {
            currentPlayer.Name.text = PlayerSkillsPrefs.Nick;
        }
    }

    public void RefreshRankings()
    {
        if (!this.IsFuckedUp)
        {
            if (IsTopRanks)
            {
                this.Database.GetTopPlayers();
                Debug.Log("REFRESH TOP PLAYERS");
            }
            else
            {
                this.Database.GetPlayerSourandings();
                Debug.Log("REFRESH PLAYER SOURANDINGS");
            }
        }
    }

    public void UpdatePlayerRecords(List<PlayerRankingRow> playerRecords)
    {
        if (!this.IsFuckedUp)
        {
            Debug.Log("<color=blue> UPDATE LONG LIST </color>" + transform.name);
            MoreRankingsController.SetLayoutForRankings();

            // All rows are hidden first, then at most as many records as there are rows are shown.
            // For example, 12 records and 10 rows show only the first 10.
            foreach (var row in PlayerRankRows)
            {
                row.DisableRow();
            }

            for (int i = 0; i < Mathf.Min(playerRecords.Count, PlayerRankRows.Length); i++)
            {
                PlayerRankRows[i].EnableRow();
                PlayerRankRows[i].SetScoreRow(playerRecords[i]);
            }
        }
    }
}
