/*
 * Drives the Menu scene through the player's main menu flows and checks the expected state after
 * each step. Flows covered are the first visit, the return from a game, daily rewards, choosing a
 * name, tabs, play routing, location choice, settings, the profile, round summaries and skill
 * levelling. Each test seeds stored prefs and then loads the scene, either directly or through
 * LoadAfterGame. It then calls the same handlers the UI buttons would and asserts on active
 * objects, texts and saved prefs. Find, Load, Seconds, Frames and Log come from the SceneTest
 * base.
 */
using System;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.LevelScores;
using Assets.Scripts.Player;
using Assets.STORE;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// These shortcuts call Find on every access rather than caching. After a reload they therefore
    /// return the new scene's components instead of ones from an earlier load.
    /// </summary>
    private static MenuController Menu { get { return Find<MenuController>(); } }
    private static MenuTabsController Tabs { get { return Find<MenuTabsController>(); } }
    private static DailyReward Daily { get { return Find<DailyReward>(); } }
    private static TopBarInfo TopBar { get { return Find<TopBarInfo>(); } }
    private static ChooseNameWindowController NameWindow { get { return Find<ChooseNameWindowController>(); } }

    /// <summary>
    /// Sets the static flag before loading, so the menu treats this load as a return from a game.
    /// Setting it after Load would come too late for the scene's startup.
    /// </summary>
    private static void LoadAfterGame()
    {
        SceneLoaded.GameSceneStarted = true;
        Load("Menu");
    }

    [Fact]
    public void M1_FirstVisitGivesAnIdOnceResetsTheRoundAndShowsTheDailyReward()
    {
        // A leftover round count is seeded here. The test then shows that a plain first visit
        // clears it back to 0 instead of summarising it.
        PlayerStatsPrefs.ZombiesKilledInRound = 3;
        Load("Menu");
        string guid = PlayerSkillsPrefs.UniqueGuid;
        Assert.StartsWith("Guid", guid);
        Assert.Equal(0, PlayerStatsPrefs.ZombiesKilledInRound);
        Assert.True(Daily.gameObject.activeSelf);
        Assert.False(TopBar.CanNameBeChandegd);
        Assert.True(Find<ExpirienceRankingListController>().Loading.activeSelf);

        // A second load must keep the same id, so it is generated only when none exists yet.
        Load("Menu");
        Assert.Equal(guid, PlayerSkillsPrefs.UniqueGuid);
    }

    [Fact]
    public void M1_AfterAGameShowsTheStatsTabWithTheRoundSummary()
    {
        // With the same leftover count, coming back from a game shows it as the round summary
        // instead of clearing it. The daily reward stays hidden in this case.
        PlayerStatsPrefs.ZombiesKilledInRound = 3;
        LoadAfterGame();
        Assert.False(Daily.gameObject.activeSelf);
        Assert.True(Tabs.StatsTab.activeSelf);
        Assert.True(Tabs.RoundStats.activeSelf);
        Assert.Equal("3", Find<RoundStats>().ZombieKilledText.text);
        Assert.True(Find<ExpirienceRankingListController>().Loading.activeSelf);
    }

    [Fact]
    public void M2_ClaimAddsMoneyShowsThePopUpAndStartsTheCountdown()
    {
        Load("Menu");
        // Claiming the first reward adds 100 from a zero balance. The amount appears in both the
        // popup and the top bar.
        Daily.GetReward1ButtonClicked();
        var popUp = Find<MoneyRewardPopUp>();
        Assert.Equal(100, Inventory.Money);
        Assert.Equal("100 $", popUp.rewardMoneyText.text);
        Assert.Equal("100 $", TopBar.Money.text);
        // A little over two seconds later the popup is expected to be gone. Both of the first two
        // reward buttons are expected to be hidden, the second because its countdown has started.
        Seconds(2.1f);
        Assert.False(popUp.gameObject.activeSelf);
        Assert.False(Daily.GetButton1.activeSelf);
        Assert.False(Daily.GetButton2.activeSelf);

        // Closing the daily reward is what unlocks name changing and opens the name window.
        Daily.CloseButtonClicked();
        Assert.False(Daily.gameObject.activeSelf);
        Assert.True(TopBar.CanNameBeChandegd);
        Assert.True(NameWindow.gameObject.activeSelf);
    }

    [Fact]
    public void M2_ASavedCountdownRestartsAndAPastDueRewardShowsItsButton()
    {
        // Reward 1 is marked as claimed and reward 2's countdown is marked as running. Its saved
        // time is one minute in the past, so it is already due when the scene starts.
        PlayerPrefs.SetInt("GetButton1Clicked", 1);
        PlayerPrefs.SetInt("timeCountingReward2", 1);
        GamePrefs.SaveTimeToPrefs("Reward2", DateTime.Now.AddMinutes(-1));
        Load("Menu");
        // The button states are checked one frame after the load, not straight away.
        Frames(1);
        Assert.False(Daily.GetButton1.activeSelf);
        Assert.True(Daily.GetButton2.activeSelf);
        Assert.False(Daily.Reward2TimeLeftText.gameObject.activeSelf);

        // Claiming reward 2 brings the balance to 200 after the reload. It also starts reward 3's
        // timer, whose text must read just under 48 hours, such as 47:59:5x.
        Daily.GetReward2ButtonClicked();
        Load("Menu");
        Frames(1);
        Assert.Equal(200, Inventory.Money);
        Assert.False(Daily.GetButton2.activeSelf);
        Assert.Matches(@"^47:59:5\d$", Daily.Reward3TimeLeftText.text);
    }

    [Fact]
    public void M2_AClaimedFourthRewardClosesTheWindowByItself()
    {
        // With the fourth reward already claimed, the window closes itself on load and the name
        // window opens, with no click needed.
        PlayerPrefs.SetInt("GetButton4Clicked", 1);
        Load("Menu");
        Assert.False(Daily.gameObject.activeSelf);
        Assert.True(NameWindow.gameObject.activeSelf);
    }

    [Fact]
    public void M3_TheChosenNameIsSavedAndShown()
    {
        Load("Menu");
        Daily.CloseButtonClicked();
        // The input starts with the placeholder "Name" when no nick has been saved.
        Assert.Equal("Name", NameWindow.PlayerNameInput.text);
        NameWindow.PlayerNameInput.text = "Zed";
        // Loading is switched off first, so the later check proves that saving the name restarts
        // the ranking load.
        Find<ExpirienceRankingListController>().Loading.SetActive(false);
        NameWindow.SaveNameClicked();
        Assert.Equal("Zed", PlayerSkillsPrefs.Nick);
        Assert.False(NameWindow.gameObject.activeSelf);
        Assert.True(Tabs.StatsTab.activeSelf);
        Assert.Equal("Zed", TopBar.Name.text);
        Assert.True(Find<ExpirienceRankingListController>().Loading.activeSelf);
    }

    [Fact]
    public void M3_AnEmptyNameFallsBackToThePlaceholder()
    {
        Load("Menu");
        Daily.CloseButtonClicked();
        // An empty input is saved as the placeholder "Name" rather than as an empty nick.
        NameWindow.PlayerNameInput.text = string.Empty;
        NameWindow.SaveNameClicked();
        Assert.Equal("Name", PlayerSkillsPrefs.Nick);
    }

    [Fact]
    public void M4_TabsSwitchAndTheRoundSummaryGivesWayOnSkip()
    {
        Load("Menu");
        Tabs.ShowSettingsWindow();
        Assert.True(Tabs.SettingsTab.activeSelf);
        Assert.False(Tabs.StatsTab.activeSelf);
        // The selected tab's label uses font size 22 and the other label uses 16. The pair is
        // compared in order, selected label first.
        Assert.Equal(new[] { 22, 16 }, new[] { Tabs.SettingsText.fontSize, Tabs.StatsText.fontSize });
        Tabs.ShowStatsWindow();
        Assert.False(Tabs.SettingsTab.activeSelf);
        Assert.Equal(new[] { 22, 16 }, new[] { Tabs.StatsText.fontSize, Tabs.SettingsText.fontSize });
        Assert.True(Tabs.RankingsWindow.activeSelf && !Tabs.RoundStats.activeSelf);
        // HideTabs hides both the stats tab and its label.
        Tabs.HideTabs();
        Assert.False(Tabs.StatsTab.activeSelf || Tabs.StatsText.gameObject.activeSelf);

        // After a game the round summary replaces the rankings, badges and quests panels. Skipping
        // swaps them back.
        LoadAfterGame();
        Assert.True(Tabs.RoundStats.activeSelf);
        Assert.False(Tabs.RankingsWindow.activeSelf || Tabs.BadgesListViewWindow.activeSelf || Tabs.QuestsWindow.activeSelf);
        Tabs.SkipButtonClicked();
        Assert.False(Tabs.RoundStats.activeSelf);
        Assert.True(Tabs.RankingsWindow.activeSelf && Tabs.BadgesListViewWindow.activeSelf && Tabs.QuestsWindow.activeSelf);
    }

    [Fact]
    public void M5_PlayLeadsThroughSettingsOrRankingsToTheLocationAndTheStore()
    {
        Load("Menu");
        // On a first visit, Play in the stats tab goes to settings first. Play in settings then
        // goes on to the more-rankings window.
        Menu.PlayInStatsWindow();
        Assert.True(Tabs.SettingsTab.activeSelf);
        Assert.True(PlayerSettingsPrefs.HasFireStandardPlacement);
        Menu.PlayInSettingsWindow();
        Assert.True(Menu.MoreRankingsWindow.activeSelf);
        Assert.False(Tabs.SettingsTab.activeSelf);

        // With one round played and a return from a game, Play in the stats tab skips settings. It
        // goes straight to more rankings, hides the stats tab and keeps name changing locked.
        PlayerStatsPrefs.RoundsPlayed = 1;
        LoadAfterGame();
        Menu.PlayInStatsWindow();
        Assert.True(Menu.MoreRankingsWindow.activeSelf);
        Assert.False(Tabs.StatsTab.activeSelf || Tabs.StatsText.gameObject.activeSelf);
        Assert.False(TopBar.CanNameBeChandegd);
        Menu.ShowLocationWindow();
        Assert.True(Menu.ChooseLocationWindow.activeSelf);
        Assert.False(Menu.MoreRankingsWindow.activeSelf);
        // LoadGame is called a frame after the window opens. The Store scene is expected one frame
        // later.
        Frames(1);
        Find<ChooseLocationWindowController>().LoadGame();
        Frames(1);
        Assert.Equal("Store", Application.loadedLevelName);

        // From a fresh menu load, Play in the more-rankings window also leads to the Store scene.
        Load("Menu");
        Menu.PlayInMoreRankingsWindow();
        Frames(1);
        Assert.Equal("Store", Application.loadedLevelName);
    }

    [Fact]
    public void M6_TheCityIsChosenOnlyOnceItsQuestIsComplete()
    {
        Load("Menu");
        Menu.ShowLocationWindow();
        Frames(1);
        var location = Find<ChooseLocationWindowController>();
        // The forest is the default location. Choosing the city while its quest is unfinished
        // leaves the forest selected.
        Assert.Equal("Game_Forest", PlayerSettingsPrefs.LocationChoosen);
        location.SetCityLocation();
        Assert.Equal("Game_Forest", PlayerSettingsPrefs.LocationChoosen);
        Assert.True(location.ForestLocationActiveFrame.activeSelf);

        // Registering parts 0 to 4 completes the city quest. After that the city can be chosen and
        // its frame replaces the forest's.
        for (int part = 0; part < 5; part++)
            location.UnlockCityLocationQuestInfo.RegisterPart(part);
        location.SetCityLocation();
        Assert.Equal("Game_City", PlayerSettingsPrefs.LocationChoosen);
        Assert.True(location.CityLocationActiveFrame.activeSelf);
        Assert.False(location.ForestLocationActiveFrame.activeSelf);
    }

    [Fact]
    public void M7_SettingsStartWithDefaultsAndSaveEachChange()
    {
        Load("Menu");
        Tabs.ShowSettingsWindow();
        Frames(1);
        var settings = Find<SettingsController>();
        // Defaults expected on a fresh profile are standard fire placement, Medium graphics
        // quality shown in the Medium colour, and aiming sensitivity 0.9.
        Assert.True(PlayerSettingsPrefs.HasFireStandardPlacement);
        Assert.True(settings.FireNormal.activeSelf && !settings.FireReversed.activeSelf);
        Assert.Equal("Medium", settings.GraphicsQualityText.text);
        Assert.Equal(settings.Medium, settings.GraphicsQualityText.color);
        Assert.Equal(0.9f, settings.aimingSensitivitySlider.value);

        // Switching fire placement flips both the fire and zoom layouts to reversed. Switching
        // moving and aiming placement is then expected to leave the standard aiming placement set.
        settings.SwithcFirePlacement();
        Assert.False(PlayerSettingsPrefs.HasFireStandardPlacement);
        Assert.True(settings.FireReversed.activeSelf && settings.ZoomReversed.activeSelf && !settings.FireNormal.activeSelf);
        settings.SwitchMovingAimingPlacement();
        Assert.True(PlayerSettingsPrefs.HasAimingMovingStandardPlacement);
        Assert.True(settings.AimingNormal.activeSelf && !settings.MovingReversed.activeSelf);

        // Graphics quality cycles from Medium to High to Low and back to Medium. The stored value
        // and the text colour follow each step.
        settings.ChangeGraphicsQuality();
        Assert.Equal("High", settings.GraphicsQualityText.text);
        Assert.Equal(settings.High, settings.GraphicsQualityText.color);
        settings.ChangeGraphicsQuality();
        Assert.Equal("Low", PlayerSettingsPrefs.GraphicsQuality);
        Assert.Equal(settings.Low, settings.GraphicsQualityText.color);
        settings.ChangeGraphicsQuality();
        Assert.Equal("Medium", PlayerSettingsPrefs.GraphicsQuality);

        // Sensitivity is stored only when ChangeAimingSensitivity runs, not by setting the slider
        // value alone.
        settings.aimingSensitivitySlider.value = 0.5f;
        settings.ChangeAimingSensitivity();
        Assert.Equal(0.5f, PlayerSettingsPrefs.AimingSensitivity);
    }

    [Fact]
    public void M7_AnUnknownGraphicsQualityCyclesToMedium()
    {
        // A stored value outside the known cycle moves to Medium on the next change instead of
        // failing.
        PlayerSettingsPrefs.GraphicsQuality = "Ultra";
        Load("Menu");
        Tabs.ShowSettingsWindow();
        Frames(1);
        Find<SettingsController>().ChangeGraphicsQuality();
        Assert.Equal("Medium", PlayerSettingsPrefs.GraphicsQuality);
    }

    [Fact]
    public void M10_TheProfileOpensFromTheNameAndChangesTheNameEverywhere()
    {
        PlayerSkillsPrefs.Nick = "Old";
        PlayerSkillsPrefs.Rank = 7;
        Load("Menu");
        var profile = Find<PlayerProfileWindowController>();
        // The first name click is ignored while the daily reward is still open. The second is
        // ignored because ChangeWindowLock is set. Only the third opens the profile.
        TopBar.NameClicked();
        Assert.False(profile.gameObject.activeSelf);
        Daily.CloseButtonClicked();
        TopBar.ChangeWindowLock = true;
        TopBar.NameClicked();
        Assert.False(profile.gameObject.activeSelf);
        TopBar.ChangeWindowLock = false;
        TopBar.NameClicked();
        Assert.True(profile.gameObject.activeSelf);

        // The privacy link is checked as an OpenURL entry in Log.
        profile.LoadPrivacyPolicyLink();
        Assert.Contains("OpenURL https://zombie-survival.example/privacy", Log);

        // The first ranking row's rank text is set to match the player's rank of 7. The test then
        // expects that row's name to change along with the top bar.
        var row = Tabs.PlayerRankings.PlayerRankRows[0];
        row.Ranking.text = "7";
        profile.OnChangeNameButtonWasClicked();
        Assert.False(profile.gameObject.activeSelf);
        // Changing the name from the profile closes it and opens the name window prefilled with
        // the current nick.
        Assert.Equal("Old", NameWindow.PlayerNameInput.text);
        NameWindow.PlayerNameInput.text = "Neo";
        NameWindow.SaveNameClicked();
        Assert.Equal("Neo", TopBar.Name.text);
        Assert.Equal("Neo", row.Name.text);

        profile.ShowWindow();
        // Cancelling the profile returns to the stats tab even though settings was the tab last
        // shown.
        Tabs.ShowSettingsWindow();
        profile.OnCancelProfileWindowWasClicked();
        Assert.False(profile.gameObject.activeSelf);
        Assert.True(Tabs.StatsTab.activeSelf);

        // After a game there is no daily reward window to block it, so a name click opens the
        // profile at once.
        LoadAfterGame();
        TopBar.NameClicked();
        Assert.True(Find<PlayerProfileWindowController>().gameObject.activeSelf);
    }

    [Fact]
    public void M12_TheRoundSummaryShowsXpAndMoneyAndAddsToLifetimeStats()
    {
        PlayerStatsPrefs.ZombiesKilledInRound = 4;
        PlayerStatsPrefs.HeadshotsScoredInRound = 2;
        PlayerStatsPrefs.MelleKillsInRound = 1;
        PlayerStatsPrefs.RoundsQuestExp = 20;
        PlayerStatsPrefs.ZombiesKilled = 10;
        Inventory.Money = 7;
        LoadAfterGame();
        // Half a second is allowed for the summary to fill in its texts.
        Seconds(0.5f);
        var round = Find<RoundStats>();
        var texts = new[] { round.ZombieKilledText, round.HeadShotsText, round.MelleKillsText, round.ZombieKilledExp,
            round.HeadShotsExp, round.MelleKillsExp, round.QuestsExpText, round.ExpSum, round.MoneyEarnedText };
        // Expected amounts: 4 kills give 32 xp (8 each), 2 headshots give 4 xp, 1 melee kill gives
        // 4 xp, and 20 quest xp is added, for 60 in total. The round pays 20 $.
        Assert.Equal(new[] { "4", "2", "1", "32 xp", "4 xp", "4 xp", "20 xp", "60 xp", "20 $" }, texts.Select(t => t.text));
        // Money goes from 7 to 27. The round is also added to the lifetime stats: kills go from 10
        // to 14, and headshots and rounds played are counted as well.
        Assert.Equal(27, Inventory.Money);
        Assert.Equal("27 $", TopBar.Money.text);
        Assert.Contains(Log, line => line.StartsWith("CustomEvent Z killed in 1 round"));
        Assert.Equal(14, PlayerStatsPrefs.ZombiesKilled);
        Assert.Equal(2, PlayerStatsPrefs.HeadshotsScored);
        Assert.Equal(1, PlayerStatsPrefs.RoundsPlayed);
        Assert.Equal("1", Find<PlayerStatsView>().RoundPlayed.text);
    }

    [Fact]
    public void M13_TheRoundXpAnimatesLevelUpsThatGrantSkillPoints()
    {
        // 21 kills are worth 168 xp at 8 each. The top bar starts at level 0 and is expected to
        // have animated to level 2 after twelve seconds. It should grant 6 skill points and
        // release the name-change lock.
        PlayerStatsPrefs.ZombiesKilledInRound = 21;
        LoadAfterGame();
        Assert.Equal("0", TopBar.Level.text);
        Seconds(12);
        var skills = Find<PlayerSkillsView>();
        Assert.Equal(168, PlayerSkillsPrefs.ExperiencePoints);
        Assert.Equal("2", TopBar.Level.text);
        Assert.Equal(6, PlayerSkillsPrefs.SkillPoints);
        Assert.False(TopBar.ChangeWindowLock);

        // Each increase spends one point, taking 6 down to 3. Each of the three skills is expected
        // to read 4 afterwards.
        skills.IncreaseShootAcuracty();
        skills.IncreaseAttackResistance();
        skills.IncreaseMovingSpeed();
        Assert.Equal(new[] { 4, 4, 4, 3 }, new[] { PlayerSkillsPrefs.ShootAccuracy, PlayerSkillsPrefs.AttackResistance,
            PlayerSkillsPrefs.MovingSpeed, PlayerSkillsPrefs.SkillPoints });
        Assert.Equal("3 p", skills.SkillPointsText.text);

        // With enlargeAfter set to 1, the level text is at size 34 half a second in. It is back to
        // 14 two seconds later.
        var enlarge = TopBar.Level.GetComponent<Enlarge>();
        enlarge.enlargeAfter = 1;
        enlarge.StartEnlarge();
        Seconds(0.5f);
        Assert.Equal(34, TopBar.Level.fontSize);
        Seconds(2);
        Assert.Equal(14, TopBar.Level.fontSize);
    }

    [Fact]
    public void M13_ASkillStopsAt100()
    {
        // From 96 with 2 points, the first increase reaches the cap of 100 and spends one point.
        // The second is refused and keeps the other point. Only the capped skill's button is
        // hidden.
        PlayerSkillsPrefs.ShootAccuracy = 96;
        PlayerSkillsPrefs.SkillPoints = 2;
        Load("Menu");
        var skills = Find<PlayerSkillsView>();
        skills.IncreaseShootAcuracty();
        skills.IncreaseShootAcuracty();
        Assert.Equal(100, PlayerSkillsPrefs.ShootAccuracy);
        Assert.Equal(1, PlayerSkillsPrefs.SkillPoints);
        Assert.False(skills.IncreaseShootAccuracyButton.activeSelf);
        Assert.True(skills.IncreaseMovingSpeedButton.activeSelf);
    }
}
