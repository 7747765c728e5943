/*
 * Builds the JSON bodies for ranking requests by appending text to a StringBuilder, and logs three
 * of the four results. Only the nick goes through EscapeJson; the other strings are written
 * between quotes as given, and numbers are appended bare.
 */
using System.Text;
using UnityEngine;

namespace Assets._AGame.LevelScores
{
    static class JsonRequestsFactory
    {
        /// <summary>
        /// For "Game" and 10 the result is {"Amount":10,"GameName":"Game"}.
        /// </summary>
        public static string GetTopPlayersRequestJson(string gameName, int amount)
        {
            var builder = new StringBuilder();
            builder.Append("{\"Amount\":");
            builder.Append(amount);
            builder.Append(",\"GameName\":\"");
            builder.Append(gameName);
            builder.Append("\"}");
            var resp = builder.ToString();
            Debug.Log("GetTopPlayers" + resp);
            return resp;
        }
        /// <summary>
        /// For "Game", "g1" and 5 the result is {"UniqueGuid":"g1","Amount":5,"GameName":"Game"}.
        /// </summary>
        public static string GetPlayerSourandingsRequestJson(string gameName, string uniqueGuid, int amount)
        {
            var builder = new StringBuilder();
            builder.Append("{\"UniqueGuid\":\"");
            builder.Append(uniqueGuid);
            builder.Append("\",\"Amount\":");
            builder.Append(amount);
            builder.Append(",\"GameName\":\"");
            builder.Append(gameName);
            builder.Append("\"}");
            var resp = builder.ToString();
            Debug.Log("GetSourandings" + resp);
            return resp;
        }


        /// <summary>
        /// Reads Nick, UniqueGuid, InstalledGameVersion and ExpiriencePoints from the row. Id and
        /// Ranking are not sent.
        /// </summary>
        public static string GetSaveAndDownloadRequestJson(PlayerRankingRow record, string gameName)
        {
            var builder = new StringBuilder();
            builder.Append("{\"Nick\":\"");
            builder.Append(EscapeJson(record.Nick));
            builder.Append("\",\"UniqueGuid\":\"");
            builder.Append(record.UniqueGuid);
            builder.Append("\",\"InstalledGameVersion\":\"");
            builder.Append(record.InstalledGameVersion);
            builder.Append("\",\"ExpiriencePoints\":");
            builder.Append(record.ExpiriencePoints);
            builder.Append(",\"GameName\":\"");
            builder.Append(gameName);
            builder.Append("\"}");
            var resp = builder.ToString();
            Debug.Log("SaveAndDownload : " + resp);

            return resp;
        }
        /// <summary>
        /// For guid "g1" and game "Game" the result is {"UniqueGuid":"g1","GameName":"Game"}.
        /// Unlike the other results, it is not logged.
        /// </summary>
        public static string GetDeleteAccountRequestJson(DeleteAccountRequest deleteAccountRequest)
        {
            var builder = new StringBuilder();
            builder.Append("{\"UniqueGuid\":\"");
            builder.Append(deleteAccountRequest.UniqueGuid);
            builder.Append("\",\"GameName\":\"");
            builder.Append(deleteAccountRequest.GameName);
            builder.Append("\"");
            builder.Append("}");

            return builder.ToString();
        }

        /// <summary>
        /// Backslashes are doubled before quotes are escaped, so the backslashes added for quotes
        /// are not doubled again: a"b\ becomes a\"b\\. A null nick returns null, which
        /// StringBuilder.Append writes as nothing, giving "Nick":"".
        /// </summary>
        private static string EscapeJson(string value)
        {
            if (value == null)
                return null;
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
