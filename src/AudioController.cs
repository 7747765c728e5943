using UnityEngine;

/// <summary>
/// Plays the scene's one-off sounds through its AudioSource.
/// </summary>
public class AudioController : MonoBehaviour
{
    public AudioClip Fall;

    public void PlaySound(AudioClip audioClip)
    {
        var audioSource = GetComponent<AudioSource>();
        audioSource.clip = audioClip;
        audioSource.Play();
    }
}
