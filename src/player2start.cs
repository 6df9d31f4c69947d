/*
 * Schedules this object's destruction five seconds out whenever Buildmanager reports team 1 or 3.
 */
using UnityEngine;

public class player2start : MonoBehaviour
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
		if(buildmanager.ImOnTeam == 1 || buildmanager.ImOnTeam == 3)
		{
			Destroy(gameObject,5f);
		}

	}


}
