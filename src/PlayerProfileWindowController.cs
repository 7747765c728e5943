/*
 * Handles the buttons of the player profile window: opening the privacy policy, changing the nick
 * and deleting the account. Cancel buttons close the window and return to the stats tab through
 * the top bar's menu tabs. Deletion runs in two steps. A confirmation window opens first.
 * Confirming then sends a request to the experience database and shows a progress window, which
 * gets a success or failure message when the database raises `OnAccountDeleted`.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.LevelScores;

public class PlayerProfileWindowController : MonoBehaviour {

    public TopBarInfo TopBarInfo;

    public ExpirienceDatabase ExpirienceDatabase;
    public DeleteAccountInProgressController DeleteAccountInProgressController;

    public GameObject DeleteAccountConfirmationWidow;
    public ChooseNameWindowController ChooseNameWindowController;


    public void LoadPrivacyPolicyLink()
    {
        Application.OpenURL(GameInfo.PrivacyPolicyUrl);
    }

    public void ShowWindow()
    {
        gameObject.SetActive(true);
    }

    public void HideWindow()
    {
        gameObject.SetActive(false);
    }

    public void OnCancelChangingNameWasClicked()
    {
        HideWindow();
        this.TopBarInfo.MenuTabsController.ShowStatsWindow();
    }

    public void OnCancelProfileWindowWasClicked()
    {
        HideWindow();
        this.TopBarInfo.MenuTabsController.ShowStatsWindow();
    }

    public void OnChangeNameButtonWasClicked()
    {
        HideWindow();
        // The current nick is passed so the name window can start from it.
        this.ChooseNameWindowController.ShowWindow(PlayerSkillsPrefs.Nick);
    }

    public void OnDeleteButtonClicked()
    {
        // The confirmation window replaces this one. Declining it reopens this window through
        // OnDeleteAccountNotConfirmed.
        DeleteAccountConfirmationWidow.SetActive(true);
        HideWindow();
    }

    public void OnDeleteAccountConfirmed()
    {
        // The request names the account by game name and the player's stored unique GUID.
        DeleteAccountRequest deleteAccountRequest = new DeleteAccountRequest()
        {
            GameName = GameInfo.GameName,
            UniqueGuid = PlayerSkillsPrefs.UniqueGuid
        };

        ExpirienceDatabase.DeleteAccount(deleteAccountRequest);
        // Removing the handler before adding it keeps a single subscription, so confirming several
        // times does not show the result message several times.
        ExpirienceDatabase.OnAccountDeleted -= ExpirienceDatabase_OnAccountDeleted;
        ExpirienceDatabase.OnAccountDeleted += ExpirienceDatabase_OnAccountDeleted;
        DeleteAccountConfirmationWidow.SetActive(false);
        DeleteAccountInProgressController.ShowDeleteAccountInProgressWindow();
    }

    public void OnDeleteAccountNotConfirmed()
    {
        DeleteAccountConfirmationWidow.SetActive(false);
        ShowWindow();
    }

    /// <summary>
    /// Receives the outcome from the database and picks which message the progress window shows.
    /// </summary>
    private void ExpirienceDatabase_OnAccountDeleted(bool success)
    {
        if (success)
        {
            DeleteAccountInProgressController.ShowDeleteSuccessfulMessage();
        }
        else
        { 
            DeleteAccountInProgressController.ShowDeleteUnsuccessfulMessage();
        }
    }


}
