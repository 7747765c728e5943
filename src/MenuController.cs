/*
 * Drives the main menu flow. On start it stores a generated player id if the stored one is empty.
 * After a played game it shows the stats tab; on a fresh session it first resets round stats and
 * opens the daily reward window. Closing that window either asks for a nickname through a one-shot
 * event handler or shows stats. Play buttons lead from stats or settings to the rankings window,
 * then to the store scene.
 */
using System;
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.LevelScores;
using Assets.Scripts.Player;

public class MenuController : MonoBehaviour
{
    public TopBarInfo TopBarInfo;
    public MenuTabsController MenuTabsController;

    public ChooseNameWindowController ChoosePlayerNameWindow;
    public ExpirienceRankingListController ShortListController;

    public GameObject DailyRewardWindow;

    public GameObject ChooseLocationWindow;
    public GameObject MoreRankingsWindow;

    public SceneLoaded SceneLoaded;

    public ExpirienceRankingListController ShortRankings;

    public void Start()
    {
        if (PlayerSkillsPrefs.UniqueGuid == String.Empty)
            PlayerSkillsPrefs.UniqueGuid = "Guid" + Guid.NewGuid();

        if (SceneLoaded.WasGamePlayedInThisSession)
        {
            ShortListController.RefreshRankings();
            MenuTabsController.ShowStatsWindow();
        }
        else
        {
            PlayerStatsPrefs.ResetRoundStats();
            ShortListController.RefreshRankings();

            TopBarInfo.CanNameBeChandegd = false;

            DailyRewardWindow.SetActive(true);
        }
    }

    public void LoadFB()
    {
        Application.OpenURL("https://social.example/pages/Sample-Studio");
    }

    void ChoosePlayerOnNameWindowOnNameChosen()
    {
        ShortRankings.RefreshRankings();

        // Unsubscribing keeps each subscription from DailyRewardWindowClosed to a single firing,
        // so later name changes don't re-run this flow.
        ChoosePlayerNameWindow.OnNameChosen -= ChoosePlayerOnNameWindowOnNameChosen;
        MenuTabsController.ShowStatsWindow();
        TopBarInfo.SetName();
    }


    public void PlayInStatsWindow()
    {
        // With zero rounds played, the player goes to settings first, where PlayInSettingsWindow
        // then opens rankings.
        if (PlayerStatsPrefs.RoundsPlayed >= 1)
        {
            ShowMoreRankingsWindow();
        }
        else
        {
            PlayerSettingsPrefs.HasFireStandardPlacement = true;
            MenuTabsController.ShowSettingsWindow();
        }
    }

    public void PlayInSettingsWindow()
    {
        ShowMoreRankingsWindow();
    }

    public void PlayInMoreRankingsWindow()
    {
        Application.LoadLevel("Store");
    }

    public void ShowLocationWindow()
    {
        MoreRankingsWindow.SetActive(false);
        ChooseLocationWindow.SetActive(true);
    }

    public void ShowMoreRankingsWindow()
    {
        TopBarInfo.CanNameBeChandegd = false;

        // Tabs are hidden so the rankings window replaces the tabbed menu.
        MenuTabsController.HideTabs();
        MoreRankingsWindow.SetActive(true);
    }

    public void DailyRewardWindowClosed()
    {
        TopBarInfo.CanNameBeChandegd = true;

        // A stored nick that is empty means the name window must be shown before stats.
        if (PlayerSkillsPrefs.Nick == String.Empty)
        {
            ChoosePlayerNameWindow.OnNameChosen += ChoosePlayerOnNameWindowOnNameChosen;
            ChoosePlayerNameWindow.ShowWindow("Name");
        }
        else
        {
            MenuTabsController.ShowStatsWindow();
        }
    }
}
