/*
 * Deals a fixed amount of damage, through its enemytankstats component, to an object tagged
 * player1target or player2target when that object enters this trigger.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class nukehitdamage : MonoBehaviour
{



    public GameObject Targetall;
    public int damage = 300;
    


    void Start()
    {

    }




    void Update()
    {
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "player1target" || other.tag == "player2target")
        {
            Debug.Log("nuked");
            Targetall = other.gameObject;
            boom();

        }

    }
    public void boom()
    {
        // Targets without enemytankstats are logged as nuked but take no damage; each entry
        // applies damage once, 300 by default.
        enemytankstats e = Targetall.transform.GetComponent<enemytankstats>();
        if (e != null)
        {
            e.takeDamage(damage);
            Debug.Log("nukednow");
        }
    }
}
