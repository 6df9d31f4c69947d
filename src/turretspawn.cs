/*
 * Lets a client ask the server to create a turret at this object's position and rotation, then
 * replicate it to connected clients through NetworkServer.Spawn.
 */
using UnityEngine;
using UnityEngine.Networking;

public class turretspawn : NetworkBehaviour
{

    public GameObject turret;

    void Start () {
		
	}
	
	void Update () {
		
	}
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            
        }
    }

    [Command]
    public void CmdSpawnturret()
    {
        GameObject spawned = Instantiate(turret, transform.position, transform.rotation);
        NetworkServer.Spawn(spawned);
    }
}
