using UnityEngine;

/// <summary>
/// Knows whether the player is inside; zombies then head for the door.
/// </summary>
public class Shelter : MonoBehaviour
{
    public Transform shelterDoor;
    public bool PlayerInShelter;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
            PlayerInShelter = true;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
            PlayerInShelter = false;
    }
}
