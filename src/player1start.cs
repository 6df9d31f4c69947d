/*
 * Destroys this object five seconds later when Buildmanager reports team 2 or 4; Update repeats
 * the Destroy request every frame until the object is gone.
 */
using UnityEngine;
using UnityEngine.Networking.Types;
using UnityEngine.Networking;

public class player1start : MonoBehaviour
{
    Buildmanager buildmanager;

	void Awake ()
	{
        buildmanager = Buildmanager.instance;
	}
	
	void Start ()
	{
        buildmanager = Buildmanager.instance;
    }
	
	void Update ()
	{
        if (buildmanager.ImOnTeam == 2 || buildmanager.ImOnTeam == 4)
        {
            Destroy(gameObject, 5f);
        }

	}


}
