/*
 * Shows and hides its own object as the exit dialog; confirming ends the round through
 * GameController.GameOver.
 */
using UnityEngine;

public class ExitWindowController : MonoBehaviour
{
    public void ShowExitWindow()
    {
        gameObject.SetActive(true);
    }

    public void ExitConfirmed()
    {
        Game.GameController.GameOver();
    }

    public void ExitCancelled()
    {
        gameObject.SetActive(false);
    }
}
