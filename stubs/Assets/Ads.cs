// Stand-in for the ad service: counts the actions that would lead to an interstitial, and shows no ad.
using UnityEngine;

public class Ads : MonoBehaviour
{
    public int ActionsCounter;

    public static Ads InterstitialHandler
    {
        get { return FindObjectOfType<Ads>(); }
    }

    public void IncreaseActionsCounter()
    {
        ActionsCounter++;
    }
}
