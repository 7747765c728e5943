/*
 * Switches the main menu between a stats tab and a settings tab. It does this by deactivating
 * whichever window `CurrentWindowActive` points at, activating the chosen one and enlarging that
 * tab's label. The stats tab shows either the last round's summary or the rankings, badges and
 * quests windows, chosen by whether a game was played this session. It also tells three ranking
 * lists to pick up a changed player name.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuTabsController : MonoBehaviour {

    public GameObject StatsTab;
    public GameObject SettingsTab;
    public GameObject RoundStats;
    public GameObject RankingsWindow;
    public GameObject BadgesListViewWindow;
    public GameObject QuestsWindow;
    public Text StatsText;
    public Text SettingsText;
    /// <summary>
    /// The tab currently shown. Start must run before either Show method, because both deactivate
    /// this object first.
    /// </summary>
    public GameObject CurrentWindowActive;

    public SceneLoaded sceneLoaded;
    public ExpirienceRankList TopRankings;
    public ExpirienceRankList TopRankingsAlone;
    public ExpirienceRankList PlayerRankings;
    public SettingsController SettingsController;
	// Use this for initialization
	public void Start () {
        CurrentWindowActive = StatsTab;
	}

    public void SkipButtonClicked()
    {
        // Has the same effect as ShowWithoutRoundStats: the round summary gives way to the
        // rankings, badges and quests windows.
        RoundStats.SetActive(false);
        RankingsWindow.SetActive(true);
        BadgesListViewWindow.SetActive(true);
        QuestsWindow.SetActive(true);
    }

    private void ShowWithoutRoundStats()
    {
        RoundStats.SetActive(false);
        RankingsWindow.SetActive(true);
        BadgesListViewWindow.SetActive(true);
        QuestsWindow.SetActive(true);
    }

    private void ShowWithRoundStats()
    {
        RoundStats.SetActive(true);
        RankingsWindow.SetActive(false);
        BadgesListViewWindow.SetActive(false);
        QuestsWindow.SetActive(false);
    }

    public void ShowStatsWindow()
    {
        ShowTabsLabels();
        CurrentWindowActive.SetActive(false);
        StatsTab.SetActive(true);
        CurrentWindowActive = StatsTab;
        // The active tab's label gets size 22 and the inactive one 16. ShowSettingsWindow does the
        // reverse.
        StatsText.fontSize = 22;
        SettingsText.fontSize = 16;
        // After a played game the round summary replaces the rankings, badges and quests windows
        // until the skip button is pressed.
        if (sceneLoaded.WasGamePlayedInThisSession)
        {
            ShowWithRoundStats();
        }
        else
        {
            ShowWithoutRoundStats();
        }
    }

    public void ShowSettingsWindow()
    {
        // Control placement is refreshed before the tab opens, so its previews match the stored
        // preferences.
        SettingsController.RefreshControllsPlacement();
        ShowTabsLabels();
        CurrentWindowActive.SetActive(false);
        SettingsTab.SetActive(true);
        CurrentWindowActive = SettingsTab;
        SettingsText.fontSize = 22;
        StatsText.fontSize = 16;
    }

    private void ShowTabsLabels()
    {
        StatsText.gameObject.SetActive(true);
        SettingsText.gameObject.SetActive(true);
    }

    private void HideTabsLabels()
    {
        StatsText.gameObject.SetActive(false);
        SettingsText.gameObject.SetActive(false);
    }    

    /// <summary>
    /// Both tab windows and labels are hidden, but `CurrentWindowActive` keeps its value. The next
    /// Show call just deactivates it again.
    /// </summary>
    public void HideTabs()
    {
        HideTabsLabels();
        SettingsTab.SetActive(false);
        StatsTab.SetActive(false);
    }

    public void ChangePlayerNameInLongRankings()
    {
        TopRankings.UpdateCurrentPlayerNameOnList();
        TopRankingsAlone.UpdateCurrentPlayerNameOnList();
        PlayerRankings.UpdateCurrentPlayerNameOnList();
    }
}
