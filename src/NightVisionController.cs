/*
 * Flips a single flag on each call; it starts false.
 */
using UnityEngine;

public class NightVisionController : MonoBehaviour
{
    public bool nightVisionActive;

    public void SwitchNightVision()
    {
        nightVisionActive = !nightVisionActive;
    }
}
