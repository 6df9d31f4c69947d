/*
 * Spawns the Buildmanager's generator2 prefab on a neutcashblock that this object touches, then
 * blocks further spawns for five seconds. OnTriggerEnter records the block and raises
 * build1turret. Update sees the flag, sends the block's position and rotation to the server
 * through CmdSpawnturret, and moves spawn1 from 1 to 2. While spawn1 is 2 the timer runs down, and
 * once it reaches zero spawn1, timer and the flag are reset.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class IWANTTOSPAWNCASH2 : NetworkBehaviour {

    Buildmanager buildmanager;
    public Transform meh;
    public int spawn1=1;
    public GameObject turret;
    public bool build1turret;
    public Vector3 positionOffset;
    public float timer = 5;


    public void Awake()
    {
        buildmanager = Buildmanager.instance;
    }
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // This is re-read every frame because CmdSpawnturret overwrites turret with the spawned
        // instance, and the next spawn needs the prefab again.
        turret = buildmanager.generator2;

        if (build1turret == true)
        {
            if (spawn1 == 1)
            {
                spawn1 = 2;
                CmdSpawnturret(meh.position, meh.rotation);
                meh = null;
                build1turret = false;
            }
        }
        if (spawn1 == 2)
        {
            if (timer <= 0)
            {
                meh = null;
                build1turret = false;
                spawn1 = 1;
                timer = 5;
            }
        }
        if (spawn1 == 2)
        {
            timer -= Time.deltaTime;
        }
        
    }
    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "neutcashblock")
        {
            if (spawn1 == 1)
            {
                meh = null;
                meh = other.transform;
                build1turret = true;
            }
            else
            {
                build1turret = false;
                meh = null;
            }
        }

    }
    [Command]
    public void CmdSpawnturret(Vector3 position, Quaternion rotation)
    {


        turret = Instantiate(turret, position + positionOffset, rotation);
        NetworkServer.Spawn(turret);
        build1turret = false;
        meh = null;


    }
}
