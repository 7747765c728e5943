using UnityEngine;

/// <summary>
/// Has no members; Scenes.BuildGame creates it inactive under Canvas for GameController.
/// </summary>
public class SurviveWindowController : MonoBehaviour
{
}
