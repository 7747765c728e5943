/*
 * Lets the player choose between the forest and city scene names, storing the choice in
 * PlayerSettingsPrefs.LocationChoosen and highlighting its frame. Start resets the choice to
 * forest each time, and the city option only takes effect once its unlock quest is completed.
 */
using UnityEngine;

public class ChooseLocationWindowController : MonoBehaviour
{
    public GameObject ForestLocationActiveFrame;
    public GameObject CityLocationActiveFrame ;
    public QuestInfo UnlockCityLocationQuestInfo;

    void Start()
    {
        SetForestLocation();

    }

    public void LoadGame()
    {
        Application.LoadLevel("Store");
    }

    public void SetForestLocation()
    {
        Assets.Scripts.Player.PlayerSettingsPrefs.LocationChoosen = "Game_Forest";
        ForestLocationActiveFrame.SetActive(true);
        CityLocationActiveFrame.SetActive(false);
    }

    public void SetCityLocation()
    {
        if (UnlockCityLocationQuestInfo.IsCompleted)
        {
            Assets.Scripts.Player.PlayerSettingsPrefs.LocationChoosen = "Game_City";
            ForestLocationActiveFrame.SetActive(false);
            CityLocationActiveFrame.SetActive(true);
        }
    }


}
