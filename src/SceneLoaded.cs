using UnityEngine;

/// <summary>
/// Tells the menu whether a game scene has started since the program started.
/// </summary>
public class SceneLoaded : MonoBehaviour
{
    internal static bool GameSceneStarted;

    public bool WasGamePlayedInThisSession
    {
        get { return GameSceneStarted; }
    }

    void Start()
    {
        if (Application.loadedLevelName.StartsWith("Game_"))
        {
            GameSceneStarted = true;
        }
    }
}
