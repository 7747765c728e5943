/*
 * Performs the same four ranking operations as the WWW-based repository, but through BestHTTP
 * requests with completion callbacks instead of coroutines, and with no added delay. Each public
 * method posts the UTF-8 JSON input with a JSON content type and returns at once. The named
 * callback then parses the reply and raises the matching event. A null response marks a failed
 * request: saving then reports an empty list and -1, the two ranking queries raise nothing, and
 * deletion reports false, as it also does for a non-success status.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Assets._AGame.LevelScores.Helpers;
using Assets.Scripts.LevelScores;
using BestHTTP;
using UnityEngine;

namespace Assets._AGame.LevelScores
{
    public class ExpirienceScoresRepositoryForIos : MonoBehaviour
    {
        public event OnScoresSavedAndDownloadedDelegate OnScoresSavedAndDownloaded;
        public event OnGetTopPlayersFinnishedDelegate OnGetTopPlayersFromRepositoryFinnished;
        public event OnGetPlayerSourandingsFinnishedDelegate OnGetPlayerSourandingsFinnished;
        public event OnAccountDeletedDelegate OnAccountDeletedFromRepository;

        public void SaveAndDownloadForIos(string endpoint, string input)
        {
            // The third argument is the callback BestHTTP calls when the request ends, and it
            // receives a null response when the request failed.
            var request = new HTTPRequest(new Uri(endpoint), HTTPMethods.Post, OnSaveAndDownloadResponseRecived);
            request.SetHeader("Content-Type", "application/json; charset=UTF-8");
            request.RawData = Encoding.UTF8.GetBytes(input);
            request.Send();
        }

        /// <summary>
        /// A null response means the request failed. The failure is logged and reported as an empty
        /// list without the current player.
        /// </summary>
        public void OnSaveAndDownloadResponseRecived(HTTPRequest originalRequest, HTTPResponse response)
        {
            if (response == null)
            {
                Debug.Log(originalRequest.Exception.Message);
                Debug.Log("SaveAndDownload Response Was Empty");
                if (OnScoresSavedAndDownloaded != null) OnScoresSavedAndDownloaded(new List<PlayerRankingRow>(), -1);
                return;
            }
            // IsSuccess is not checked here, so any reply that arrives is parsed as ranking data,
            // whatever its status code.
            string jsonString = response.DataAsText;
            ExpirienceRankingsInfo scoreInfo = ShortRankingListHelper.JsonToScoreInfo(jsonString);
            List<PlayerRankingRow> scoreList = ShortRankingListHelper.BuildScoreList(scoreInfo);
            // The result is -1 when the current player is missing from the reply or the list.
            int currentRecordIndex = scoreList.FindIndex(x => scoreInfo.CurrentPlayer != null && x.Id == scoreInfo.CurrentPlayer.Id);

            if (OnScoresSavedAndDownloaded != null)
            {
                OnScoresSavedAndDownloaded(scoreList, currentRecordIndex);
            }
        }

        public void GetTopPlayers(string endpoint, string input)
        {
            var request = new HTTPRequest(new Uri(endpoint), HTTPMethods.Post, OnGetTopPlayersResponseRecived);
            request.SetHeader("Content-Type", "application/json; charset=UTF-8");
            request.RawData = Encoding.UTF8.GetBytes(input);
            Debug.Log("Send request GetTopPlayers");
            request.Send();
        }

        /// <summary>
        /// This callback is private, unlike the others, but BestHTTP still reaches it through the
        /// delegate passed in GetTopPlayers.
        /// </summary>
        void OnGetTopPlayersResponseRecived(HTTPRequest originalRequest, HTTPResponse response)
        {
            if (response == null)
            {
                Debug.Log(originalRequest.Exception.Message);
                Debug.Log("empty response");
                return;
            }
            var jsonResponse = response.DataAsText;
            Debug.Log("GetTopPlayers Respons was : " + jsonResponse);
            // Each array element becomes a row, or null when it lacks exactly five fields. Null
            // entries stay in the list passed to subscribers.
            var players = ScoresJsonConverter.GetPlayersRanksFromResponse(jsonResponse);

            if (OnGetTopPlayersFromRepositoryFinnished != null)
                OnGetTopPlayersFromRepositoryFinnished(players);

        }

        /// <summary>
        /// This builds the same request shape as GetTopPlayers; only the callback and the event it
        /// leads to differ.
        /// </summary>
        public void GetPlayerSourandings(string endpoint, string input)
        {
            var request = new HTTPRequest(new Uri(endpoint), HTTPMethods.Post, OnGetPlayerSourandingsResponseRecieved);
            request.SetHeader("Content-Type", "application/json; charset=UTF-8");
            request.RawData = Encoding.UTF8.GetBytes(input);
            Debug.Log("Send request GetTopPlayers");
            request.Send();
        }


        public void OnGetPlayerSourandingsResponseRecieved(HTTPRequest originalRequest, HTTPResponse response)
        {
            if (response == null)
            {
                Debug.Log(originalRequest.Exception.Message);
                Debug.Log("empty response");
                return;
            }
            var jsonResponse = response.DataAsText;
            Debug.Log("GetSourandingsPlayers Respons was : " + jsonResponse);
            var players = ScoresJsonConverter.GetPlayersRanksFromResponse(jsonResponse);

            if (OnGetPlayerSourandingsFinnished != null)
                OnGetPlayerSourandingsFinnished(players);

        }

        public void DeleteAccount(string endpoint, string input)
        {
            var request = new HTTPRequest(new Uri(endpoint), HTTPMethods.Post, OnAccountDeletedResponseRecived);
            request.SetHeader("Content-Type", "application/json; charset=UTF-8");
            request.RawData = Encoding.UTF8.GetBytes(input);
            request.Send();
        }


        public void OnAccountDeletedResponseRecived(HTTPRequest originalRequest, HTTPResponse response)
        {
            // A transport failure and an HTTP error status are both reported as false, so
            // subscribers cannot tell them apart from a refused deletion.
            if (response == null || !response.IsSuccess)
            {
                Debug.Log("Error during deletion");
                OnAccountDeletedFromRepository(false);
            }
            else
            {
                bool deleted;
                // bool.TryParse ignores case and surrounding whitespace. Any other body, such as
                // "1" or a JSON object, reports false.
                if (bool.TryParse(response.DataAsText, out deleted))
                {
                    OnAccountDeletedFromRepository(deleted);
                }
                else
                {
                    OnAccountDeletedFromRepository(false);
                }
            }
        }
    }
}
