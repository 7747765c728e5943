/*
 * Tests the leaderboard screens and clients against a local server. SaveOther posts other players'
 * scores straight to the SaveScore endpoint, and LoadAs stores the current player's nick, GUID and
 * experience before loading the Menu. RunUntil then waits in real time for replies to arrive. The
 * tests check the short ranking list, the top bar's rank and arrow, the long top and surroundings
 * lists, account deletion, the iOS repository's events and the short-list JSON helper.
 */
using System.Collections.Generic;
using System.Linq;
using Assets._AGame.LevelScores;
using Assets._AGame.LevelScores.Helpers;
using Assets.Scripts;
using Assets.Scripts.LevelScores;
using UnityEngine;
using Xunit;

public class LeaderboardTests : SceneTest
{
    private static void SaveOther(string nick, int exp)
    {
        // The nick doubles as the UniqueGuid, so each distinct nick is stored as a separate
        // player.
        Post("/SaveScore", "{\"Nick\":\"" + nick + "\",\"UniqueGuid\":\"" + nick + "\",\"InstalledGameVersion\":\"1.0\",\"ExpiriencePoints\":" + exp + ",\"GameName\":\"ZombieSurvival\"}");
    }

    private static void LoadAs(string nick, int exp)
    {
        PlayerSkillsPrefs.Nick = nick;
        // The Guid prefix keeps the current player's GUID apart from any nick sent by SaveOther.
        PlayerSkillsPrefs.UniqueGuid = "Guid" + nick;
        PlayerSkillsPrefs.ExperiencePoints = exp;
        Load("Menu");
    }

    private static bool Panel(string name)
    {
        return Find<MoreRankingsController>().transform.Find(name).gameObject.activeSelf;
    }

    [Fact]
    public void M8_TheShortListShowsTheSavedPlayersWithTheCurrentOneHighlighted()
    {
        StartServer();
        SaveOther("Ann", 1000);
        LoadAs("Bob", 10);
        var shortList = Find<ExpirienceRankingListController>();
        var topBar = Find<TopBarInfo>();
        // Ann at 1000 experience ranks 1 and shows level 5. Bob at 10 ranks 2 in the highlight
        // colour, and the third row stays hidden because there are only two players.
        RunUntil(() => !shortList.Loading.activeSelf);
        Assert.Equal(new[] { "1", "Ann", "5" }, new[] { shortList.Rows[0].Ranking.text, shortList.Rows[0].Name.text, shortList.Rows[0].Level.text });
        Assert.Equal(new[] { "2", "Bob" }, new[] { shortList.Rows[1].Ranking.text, shortList.Rows[1].Name.text });
        Assert.Equal(shortList.CurrentScoreLabelColor, shortList.Rows[1].Name.color);
        Assert.Equal(shortList.ScoresLabelColor, shortList.Rows[0].Name.color);
        Assert.False(shortList.Rows[2].gameObject.activeSelf);
        Assert.Equal("2", topBar.Rank.text);
        Assert.False(topBar.RankingArrow.gameObject.activeSelf);

        var tabs = Find<MenuTabsController>();
        // With few players the top list is shown alone, with Bob in the second row and the third
        // row hidden.
        RunUntil(() => tabs.TopRankingsAlone.PlayerRankRows[1].Name.text == "Bob");
        Assert.True(Panel("TopRanksAlone"));
        Assert.False(Panel("TopRanks") || Panel("PlayerRanks"));
        Assert.False(tabs.TopRankingsAlone.PlayerRankRows[2].gameObject.activeSelf);

        // Cid at 500 pushes Bob from rank 2 to rank 3, so both the top bar and Bob's row show the
        // down arrow.
        SaveOther("Cid", 500);
        shortList.RefreshRankings();
        RunUntil(() => topBar.Rank.text == "3");
        Assert.True(topBar.RankingArrow.gameObject.activeSelf);
        Assert.Same(topBar.RankDownSprite, topBar.RankingArrow.sprite);
        Assert.Equal("Bob", shortList.Rows[2].Name.text);
        Assert.True(shortList.Rows[2].gameObject.activeSelf);
        Assert.Same(topBar.RankDownSprite, shortList.Rows[2].RankingArrow.GetComponent<UnityEngine.UI.Image>().sprite);
    }

    [Fact]
    public void M9_BelowRank15TheLongListsShowTheTopAndTheSurroundings()
    {
        StartServer();
        // Sixteen players with 100 to 1600 experience plus Bob at 10 make 17 players, which puts
        // Bob last at rank 17.
        for (int i = 1; i <= 16; i++)
            SaveOther("P" + i, 100 * i);
        LoadAs("Bob", 10);
        var tabs = Find<MenuTabsController>();
        // Past rank 15 both lists are shown. The top list covers ranks 1 to 15, led by P16, and
        // the surroundings list covers ranks 3 to 17, ending in Bob's highlighted row.
        RunUntil(() => tabs.PlayerRankings.PlayerRankRows[14].Name.text == "Bob" && tabs.TopRankings.PlayerRankRows[0].Name.text == "P16");
        Assert.True(Panel("TopRanks") && Panel("PlayerRanks"));
        Assert.False(Panel("TopRanksAlone"));
        Assert.Equal("15", tabs.TopRankings.PlayerRankRows[14].Ranking.text);
        Assert.Equal("3", tabs.PlayerRankings.PlayerRankRows[0].Ranking.text);
        Assert.Equal("17", tabs.PlayerRankings.PlayerRankRows[14].Ranking.text);
        Assert.Equal(tabs.PlayerRankings.PlayerRankRows[14].CurrentRecordColor, tabs.PlayerRankings.PlayerRankRows[14].Name.color);
    }

    [Fact]
    public void M8_WithNoServerTheShortListEndsLoadingEmpty()
    {
        LoadAs("Bob", 10);
        var shortList = Find<ExpirienceRankingListController>();
        RunUntil(() => !shortList.Loading.activeSelf);
        Assert.DoesNotContain(shortList.Rows, row => row.gameObject.activeSelf);
        Assert.Equal(string.Empty, Find<TopBarInfo>().Rank.text);
    }

    [Fact]
    public void M11_ConfirmedDeletionWipesThePrefsAndGoesBackToTheMenu()
    {
        StartServer();
        LoadAs("Bob", 10);
        var profile = Find<PlayerProfileWindowController>();
        var deleting = Find<DeleteAccountInProgressController>();
        // Waits until the score saved during the menu load has reached the server before deleting.
        RunUntil(() => Post("/GetTopPlayers", "{\"Amount\":15,\"GameName\":\"ZombieSurvival\"}").Contains("Bob"));
        profile.ShowWindow();
        profile.OnDeleteButtonClicked();
        Assert.True(profile.DeleteAccountConfirmationWidow.activeSelf);
        Assert.False(profile.gameObject.activeSelf);
        // Deletion removes the Nick key from PlayerPrefs and the player from the server's top
        // list, then offers the way back to the menu.
        profile.OnDeleteAccountConfirmed();
        Assert.True(deleting.gameObject.activeSelf);
        RunUntil(() => deleting.Message.text != string.Empty);
        Assert.Equal("Account Deleted!", deleting.Message.text);
        Assert.False(PlayerPrefs.HasKey("Nick"));
        Assert.Equal("[]", Post("/GetTopPlayers", "{\"Amount\":15,\"GameName\":\"ZombieSurvival\"}"));
        Assert.True(deleting.BackToMenuButton.activeSelf);
        deleting.BackToMainMenuClicked();
        Frames(2);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(Find<DailyReward>().gameObject.activeSelf);
    }

    [Theory]
    [InlineData("false")]
    [InlineData("deleted")]
    [InlineData(null)]
    public void M11_AFalseOrUnparsableReplyOrNoServerKeepsTheAccount(string reply)
    {
        // A literal false, an unparsable reply and no listener at all must each give the
        // connection-problem message and keep the nick.
        if (reply != null)
            ReplyWith(reply);
        LoadAs("Bob", 10);
        var deleting = Find<DeleteAccountInProgressController>();
        Find<PlayerProfileWindowController>().OnDeleteAccountConfirmed();
        RunUntil(() => deleting.Message.text != string.Empty);
        Assert.Equal("Account Not Deleted - Connection Problem!", deleting.Message.text);
        Assert.Equal("Bob", PlayerSkillsPrefs.Nick);
    }

    [Fact]
    public void M14_TheIosClientRaisesEachEventWithTheServersData()
    {
        var repository = new GameObject("Repository").AddComponent<ExpirienceScoresRepositoryForIos>();
        string url = Scenes.LevelScoresApiUrl;
        var results = new List<object>();
        repository.OnScoresSavedAndDownloaded += (list, index) => results.Add(string.Join(",", list.Select(r => r.Nick)) + "@" + index);
        repository.OnGetTopPlayersFromRepositoryFinnished += list => results.Add(list.Count);
        repository.OnGetPlayerSourandingsFinnished += list => results.Add(list.Last().Ranking);
        repository.OnAccountDeletedFromRepository += success => results.Add(success);

        // The quote and backslash in the nick check that the request JSON escapes them and the
        // reply decodes them.
        string nick = "Q\"uo\\te";
        var record = new PlayerRankingRow { Nick = nick, UniqueGuid = "GuidQ", InstalledGameVersion = "1.0", ExpiriencePoints = 50 };
        // This first save runs before the server starts and reports an empty list with index -1.
        repository.SaveAndDownloadForIos(url + "/SaveScore", JsonRequestsFactory.GetSaveAndDownloadRequestJson(record, "ZombieSurvival"));
        StartServer();
        SaveOther("Ann", 1000);
        // With the server up, the saved list is Ann followed by the quoted nick, with the player
        // at index 1.
        repository.SaveAndDownloadForIos(url + "/SaveScore", JsonRequestsFactory.GetSaveAndDownloadRequestJson(record, "ZombieSurvival"));
        repository.GetTopPlayers(url + "/GetTopPlayers", JsonRequestsFactory.GetTopPlayersRequestJson("ZombieSurvival", 15));
        repository.GetPlayerSourandings(url + "/GetSourandingsForPlayer", JsonRequestsFactory.GetPlayerSourandingsRequestJson("ZombieSurvival", "GuidQ", 15));
        var deletion = new DeleteAccountRequest { UniqueGuid = "GuidQ", GameName = "ZombieSurvival" };
        // Deleting twice gives true, then false once the account is gone.
        repository.DeleteAccount(url + "/DeleteAccount", JsonRequestsFactory.GetDeleteAccountRequestJson(deletion));
        repository.DeleteAccount(url + "/DeleteAccount", JsonRequestsFactory.GetDeleteAccountRequestJson(deletion));
        // Asserted right after the calls, so each event must already have fired by the time its
        // call returns.
        Assert.Equal(new object[] { "@-1", "Ann," + nick + "@1", 2, 2, true, false }, results);
    }

    [Fact]
    public void ShortListKeepsOneRowPerPlayerByRankAndDropsRowsOfAnotherSize()
    {
        // SecondPlayer carries an extra field, and BeforePlayer repeats ThirdPlayer's Id and rank
        // 3.
        string json = "{\"FirstPlayer\":" + Row(1, 1) + ",\"SecondPlayer\":" + Row(2, 2).Replace("}", ",\"Extra\":0}")
            + ",\"ThirdPlayer\":" + Row(3, 3) + ",\"BeforePlayer\":" + Row(3, 3) + ",\"CurrentPlayer\":" + Row(4, 4) + ",\"AfterPlayer\":" + Row(5, 5) + "}";
        var info = ShortRankingListHelper.JsonToScoreInfo(json);
        // The row with the extra field parses to null, and the duplicate rank 3 is kept once,
        // leaving Ids 1, 3, 4 and 5.
        Assert.Null(info.SecondPlayer);
        Assert.Equal(new[] { 1, 3, 4, 5 }, ShortRankingListHelper.BuildScoreList(info).Select(r => r.Id));
    }

    private static string Row(int id, int ranking)
    {
        // Experience is 100 minus the id; for example, Id 3 gives 97.
        return "{\"Id\":" + id + ",\"Nick\":\"N" + id + "\",\"ExpiriencePoints\":" + (100 - id) + ",\"Ranking\":" + ranking + ",\"InstalledGameVersion\":\"1\"}";
    }
}
