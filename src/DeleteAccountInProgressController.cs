/*
 * Drives the account-deletion window. The window is shown while deletion runs, then reports
 * success or a connection failure in colored text. Both outcomes reveal a button that loads the
 * Menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeleteAccountInProgressController : MonoBehaviour
{
    public Text Message;
    public Color SuccessfulColor;
    public Color UnSuccessfulColor;
    public GameObject BackToMenuButton;

    public void ShowDeleteAccountInProgressWindow()
    {
        gameObject.SetActive(true);
    }

    public void ShowDeleteSuccessfulMessage()
    {
        Message.color = SuccessfulColor;
        // A successful deletion also clears every locally stored PlayerPrefs key.
        PlayerPrefs.DeleteAll();
        Message.text = "Account Deleted!";
        BackToMenuButton.SetActive(true);
    }

    public void ShowDeleteUnsuccessfulMessage()
    {
        Message.color = UnSuccessfulColor;
        Message.text = "Account Not Deleted - Connection Problem!";
        BackToMenuButton.SetActive(true);
    }

    public void BackToMainMenuClicked()
    {
        Application.LoadLevel("Menu");
    }
}
