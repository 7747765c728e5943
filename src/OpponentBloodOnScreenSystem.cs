using System.Collections;
using UnityEngine;

/// <summary>
/// Shows one of the blood splats, chosen at random, for a moment.
/// </summary>
public class OpponentBloodOnScreenSystem : MonoBehaviour
{
    public GameObject[] BloodSplats;
    public float ShowTime = 1f;

    public void CreateRandomBlood()
    {
        GameObject blood = BloodSplats[Random.Range(0, BloodSplats.Length)];
        blood.SetActive(true);
        StartCoroutine(HideBlood(blood));
    }

    IEnumerator HideBlood(GameObject blood)
    {
        yield return new WaitForSeconds(ShowTime);
        blood.SetActive(false);
    }
}
