/*
 * Shows a window for entering the player's nick, prefilled with a default. On save it stores the
 * name in PlayerSkillsPrefs.Nick, hides the window and raises OnNameChosen.
 */
using Assets.Scripts.LevelScores;
using UnityEngine;
using UnityEngine.UI;


public class ChooseNameWindowController : MonoBehaviour {


    public delegate void NameChosenDelegate();
    public event NameChosenDelegate OnNameChosen;

    [SerializeField]
    private GameObject ChooseNameWindow;

    [SerializeField]
    private ExpirienceDatabase ExpirienceDatabase;

    public Text PlayerNameInput;

    public Text InputPlaceHolder;

    public void ShowWindow(string defaultName)
    {
        ChooseNameWindow.SetActive(true);
        InputPlaceHolder.text = defaultName;
        PlayerNameInput.text = defaultName;
    }

	public void SaveNameClicked()
	{
	    string playerName; 
        // An empty input falls back to the placeholder text, which ShowWindow set to the default
        // name.
        if(PlayerNameInput.text.Length<1)
        {
            playerName = InputPlaceHolder.text;
        }
        else
	    {
	        playerName = PlayerNameInput.text;
	    }
		Assets.Scripts.PlayerSkillsPrefs.Nick = playerName;
		ChooseNameWindow.SetActive(false);
		OnNameChosen();
	}
}
