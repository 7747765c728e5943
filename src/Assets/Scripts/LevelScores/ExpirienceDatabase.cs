/*
 * Relays leaderboard and account requests to a repository component and re-raises its completion
 * callbacks as its own events. Each request joins an endpoint name to LevelScoresApiUrl and builds
 * the JSON body with JsonRequestsFactory, usually tagged with GameInfo.GameName. Results reach
 * listeners only after Start has subscribed to the repository events, so requests made before
 * Start runs are not relayed back.
 */
using System;
using Assets._AGame.LevelScores;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.LevelScores
{
    public class ExpirienceDatabase : MonoBehaviour
    {
        public event OnScoresSavedAndDownloadedDelegate OnScoreSaved;
        public event OnGetTopPlayersFinnishedDelegate OnGetTopRankPlayersFinnished;
        public event OnGetPlayerSourandingsFinnishedDelegate OnGetPlayerSourandingFinnished;
        public event OnAccountDeletedDelegate OnAccountDeleted;

        public string LevelScoresApiUrl;

        //MonoBehavoirs
        public ExpirienceScoresRepositoryForIos ExpirienceScoresRepositoryForIos;
        public ExpirienceScoresRepository ExpirienceScoresRepository;

        public void Start()
        {
            ExpirienceScoresRepository.OnScoresSavedAndDownloaded += ExpirienceScoresRepository_OnScoresSavedAndDownloaded;
            ExpirienceScoresRepository.OnGetTopPlayersFinnished += OnGetTopPlayersFromRepositoryFinnished;
            ExpirienceScoresRepository.OnGetPlayerSourandingsFinnished += ExpirienceScoresRepository_OnGetPlayerSourandingsFinnished;
            ExpirienceScoresRepository.OnAccountDeletedFromRepository += ExpirienceScoresRepositoryOnOnAccountDeletedFromRepository;
        }

        public void SaveCurrentExpiriencePoints(PlayerRankingRow playerRankingRow)
        {
            var json = JsonRequestsFactory.GetSaveAndDownloadRequestJson(playerRankingRow, GameInfo.GameName);
            var url = LevelScoresApiUrl + "/SaveScore";
            ExpirienceScoresRepository.SaveAndDownload(url, json);
            Debug.Log("<color=blue>Save Current Expirience Points</color>");
        }

        void ExpirienceScoresRepository_OnScoresSavedAndDownloaded(List<PlayerRankingRow> scoreList, int currentRecordIndex)
        {
            // The null check covers the case where no listener has subscribed; without it, raising
            // the event would throw.
            if (OnScoreSaved != null)
            {
                OnScoreSaved(scoreList, currentRecordIndex);
            }
        }

        public void GetTopPlayers()
        {
            // Only the two ranking queries catch exceptions, logging just the message; failures in
            // save or delete propagate to the caller.
            try
            {
                var url = LevelScoresApiUrl + "/GetTopPlayers";
                // Asks for 15 rows of the top list for this game.
                var json = JsonRequestsFactory.GetTopPlayersRequestJson(GameInfo.GameName,15);
                ExpirienceScoresRepository.GetTopPlayers(url, json);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }

        void OnGetTopPlayersFromRepositoryFinnished(List<PlayerRankingRow> scoreList)
        {
            if (OnGetTopRankPlayersFinnished != null)
                OnGetTopRankPlayersFinnished(scoreList);
        }

        public void GetPlayerSourandings()
        {
            try
            {
                var url = LevelScoresApiUrl + "/GetSourandingsForPlayer";
                // Asks for 15 rows around the player identified by the stored unique id.
                var json = JsonRequestsFactory.GetPlayerSourandingsRequestJson(GameInfo.GameName,PlayerSkillsPrefs.UniqueGuid,15);
                ExpirienceScoresRepository.GetPlayerRankSouranding(url, json);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }

        void ExpirienceScoresRepository_OnGetPlayerSourandingsFinnished(List<PlayerRankingRow> scoreList)
        {
            if (OnGetPlayerSourandingFinnished != null)
                OnGetPlayerSourandingFinnished(scoreList);
        }

        public void DeleteAccount(DeleteAccountRequest deleteAccountRequest)
        {
            var json = JsonRequestsFactory.GetDeleteAccountRequestJson(deleteAccountRequest);
            var url = LevelScoresApiUrl + "/DeleteAccount";
            ExpirienceScoresRepository.DeleteAccount(url, json);
        }

        /// <summary>
        /// Listeners receive the repository's success flag unchanged.
        /// </summary>
        void ExpirienceScoresRepositoryOnOnAccountDeletedFromRepository(bool success)
        {
            if (OnAccountDeleted != null)
                OnAccountDeleted(success);
        }
    }
}
