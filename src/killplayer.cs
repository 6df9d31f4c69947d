/*
 * When the trigger touches the opposing base block, deals killme damage, 500 by default, to this
 * object's own enemytankstats. With player false it reacts to p2baseblock, with player true to
 * p1baseblock.
 */
using UnityEngine;
using UnityEngine.Networking;

public class killplayer : MonoBehaviour {
    [Header("false player 1 base")]
    public bool player;

    GameObject me;
    public int killme = 500;


    public void OnTriggerEnter(Collider other)
    {
        if (player == false)
        {
            if (other.tag == "p2baseblock")
            {
                // The component is taken from this object, not from other, so the unit damages
                // itself.
                enemytankstats e = transform.GetComponent<enemytankstats>();
                if (e != null)
                {
                    e.takeDamage(killme);
                }
            }
        }
        if (player == true)
        {
            if (other.tag == "p1baseblock")
            {
                enemytankstats e = transform.GetComponent<enemytankstats>();
                if (e != null)
                {
                    e.takeDamage(killme);
                }
            }
        }
    }  
}
