/*
 * Plays the green particles when a player1target or player2target collider enters the trigger.
 */
using UnityEngine;

public class healStation : MonoBehaviour
{
    public ParticleSystem green;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "player1target" || other.tag == "player2target")
        {
            green.Play();
        }
    }
}
