/*
 * Holds damage, impact effect and target tag settings; Update does nothing.
 */
using UnityEngine;

public class playerBullet : MonoBehaviour {

    private GameObject enemies;


    public int damage = 20;

    public GameObject impactEffect;

    public string enemyTag = "player2target";


	void Update () {       
    }


}
