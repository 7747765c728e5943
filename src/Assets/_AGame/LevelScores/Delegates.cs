/*
 * Callback signatures for ranking calls: rows with the current record's index, rows alone, or
 * whether an account deletion succeeded.
 */
using System.Collections.Generic;

namespace Assets._AGame.LevelScores
{
    public delegate void OnScoresSavedAndDownloadedDelegate(List<PlayerRankingRow> scoreList, int currentRecordIndex);

    public delegate void OnGetTopPlayersFinnishedDelegate(List<PlayerRankingRow> scoreList);

    public delegate void OnGetPlayerSourandingsFinnishedDelegate(List<PlayerRankingRow> scoreList);

    public delegate void OnAccountDeletedDelegate(bool success);
}
