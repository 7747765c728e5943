/*
 * Sends JSON POST requests to ranking endpoints through Unity's WWW class and reports each outcome
 * through an event. Every public method only starts a coroutine and returns. The coroutine builds
 * the request with BuildWwwRequest, yields until the request finishes, then parses the reply with
 * the helper classes and raises the event. Saving waits an extra 3 seconds after the reply, and
 * the two ranking queries wait an extra 1 second, before anything is reported. Account deletion
 * instead polls the request every frame against a 60 second limit and passes the outcome to
 * InterpreteResponse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Assets._AGame.LevelScores.Helpers;
using Assets.Scripts.LevelScores;
using BestHTTP;
using UnityEngine;

namespace Assets._AGame.LevelScores
{
    public class ExpirienceScoresRepository : MonoBehaviour
    {
        public event OnScoresSavedAndDownloadedDelegate OnScoresSavedAndDownloaded;
        public event OnGetTopPlayersFinnishedDelegate OnGetTopPlayersFinnished;
        public event OnGetPlayerSourandingsFinnishedDelegate OnGetPlayerSourandingsFinnished;
        public event OnAccountDeletedDelegate OnAccountDeletedFromRepository;

        /// <summary>
        /// Callers get the outcome later through OnScoresSavedAndDownloaded, as the sorted rows
        /// plus the index of the current player in them.
        /// </summary>
        public void SaveAndDownload(string endpoint, string input)
        {
            StartCoroutine(SaveAndDownloadCoroutine(endpoint, input));
        }

        IEnumerator SaveAndDownloadCoroutine(string endpoint, string input)
        {
            WWW www = BuildWwwRequest(input, endpoint);
            yield return www;
            // This wait also applies to failed requests, so every result of this call arrives at
            // least 3 seconds after the reply.
            yield return new WaitForSeconds(3f);

            // A failed request is reported as an empty list without the current player.
            if (!string.IsNullOrEmpty(www.error))
            {
                if (OnScoresSavedAndDownloaded != null) OnScoresSavedAndDownloaded(new List<PlayerRankingRow>(), -1);
                yield break;
            }

            string jsonString = www.text;
            // The reply is an object with named player slots, and BuildScoreList turns it into a
            // list with no repeated Ids, ordered by Ranking.
            ExpirienceRankingsInfo scoreInfo = ShortRankingListHelper.JsonToScoreInfo(jsonString);
            List<PlayerRankingRow> scoreList = ShortRankingListHelper.BuildScoreList(scoreInfo);
            // FindIndex gives -1 when the reply has no current player or its Id is not in the list,
            // and subscribers must accept that value.
            int currentRecordIndex = scoreList.FindIndex(x => scoreInfo.CurrentPlayer != null && x.Id == scoreInfo.CurrentPlayer.Id);

            if (OnScoresSavedAndDownloaded != null)
            {
                OnScoresSavedAndDownloaded(scoreList, currentRecordIndex);
            }
        }


        public void GetTopPlayers(string endpoint, string input)
        {
            StartCoroutine(GetTopPlayersCoroutine(endpoint, input));
        }

        IEnumerator GetTopPlayersCoroutine(string endpoint, string input)
        {
            WWW www = BuildWwwRequest(input, endpoint);
            yield return www;
            yield return new WaitForSeconds(1f);
            if (string.IsNullOrEmpty(www.error))
            {
                Debug.Log("git top ");
                // The reply must be a JSON array. Each element becomes a row, or null when it does
                // not have exactly five fields.
                List<PlayerRankingRow> playerRanks = ScoresJsonConverter.GetPlayersRanksFromResponse(www.text);
                if (OnGetTopPlayersFinnished != null) OnGetTopPlayersFinnished(playerRanks);
            }
        }

        public void GetPlayerRankSouranding(string endpoint, string input)
        {
            try
            {
                StartCoroutine(GetSourandingsForPlayer(endpoint, input));
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
        }

        IEnumerator GetSourandingsForPlayer(string endpoint, string input)
        {
            Debug.Log("git prawie");
            WWW www = BuildWwwRequest(input, endpoint);
            yield return www;

            yield return new WaitForSeconds(1f);
            Debug.Log("git prawie 2 ");
            if (string.IsNullOrEmpty(www.error))
            {
                Debug.Log("git");

                List<PlayerRankingRow> playerRanks = ScoresJsonConverter.GetPlayersRanksFromResponse(www.text);
                if (OnGetPlayerSourandingsFinnished != null) OnGetPlayerSourandingsFinnished(playerRanks);
            }
            // This line also runs after a successful reply, logging an empty or null error.
            Debug.Log("error : " + www.error);
        }

        public  void DeleteAccount(string endpoint, string input)
        {
            StartCoroutine(DeleteAccountCoroutine(endpoint, input));
        }

        IEnumerator DeleteAccountCoroutine(string endpoint, string input)
        {
            WWW www = BuildWwwRequest(input, endpoint);
            // timer sums Time.deltaTime, which is scaled game time: with Time.timeScale at 0 the
            // timer stays at 0 and the limit is not reached.
            float timeOut = 60f;
            float timer = 0f;
            bool connectionTimeoutHappend = false;
            while (!www.isDone)
            {
                if (timer > timeOut)
                {
                    connectionTimeoutHappend = true;
                    break;
                }
                timer += Time.deltaTime;
                yield return null;
            }
            InterpreteResponse(connectionTimeoutHappend, www);


        }

        /// <summary>
        /// A timeout, a non-null error or a body that is not a boolean each report false.
        /// bool.TryParse ignores case and surrounding whitespace, so a body of " True " reports
        /// true.
        /// </summary>
        void InterpreteResponse(bool connectionTimeout, WWW www)
        {
            if (connectionTimeout)
            {
                OnAccountDeletedFromRepository(false);
                return;
            }
            // Only a null error counts as success here, so an empty error string is reported as a
            // failed deletion.
            if (www.error != null)
            {
                OnAccountDeletedFromRepository(false);
            }
            else
            {
                bool deleted;
                if (bool.TryParse(www.text, out deleted))
                {
                    OnAccountDeletedFromRepository(deleted);
                }
                else
                {
                    OnAccountDeletedFromRepository(false);
                }
            }
        }


        /// <summary>
        /// Passing a body makes WWW send a POST. The JSON text is encoded as UTF-8 exactly as
        /// given, with no check that it is valid.
        /// </summary>
        public static WWW BuildWwwRequest(string jsonInput, string url)
        {
            var headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            var body = Encoding.UTF8.GetBytes(jsonInput);
            return new WWW(url, body, headers);
        }
    }
}
