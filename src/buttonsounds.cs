/*
 * Plays the button clip at half volume through this object's AudioSource, which is cached in
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttonsounds : MonoBehaviour
{
    public AudioClip button;
    AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }
    public void buttonsound()
    {
        audioSource.PlayOneShot(button, 0.5f);
    }
}
