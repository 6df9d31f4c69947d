/*
 * Places one generator1 prefab on a neutcashblock that enters this trigger, then blocks further
 * builds for five seconds. OnTriggerEnter records the block in meh and sets build1turret. Update
 * sends CmdSpawnturret with meh's position and rotation, which the server instantiates there plus
 * positionOffset and spawns to all clients. spawn1 is 1 when ready and 2 while cooling down.
 */
using UnityEngine;
using UnityEngine.Networking;


public class IWantToSpawnCash : NetworkBehaviour
{
    Buildmanager buildmanager;


    public int spawn1 = 1;
    public float timer = 5f;
    public Transform meh;
    public GameObject turret;
    public bool build1turret;
    public Vector3 positionOffset;

    public void Awake()
    {
        buildmanager = Buildmanager.instance;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        turret = buildmanager.generator1;

        // Setting spawn1 to 2 before sending means one block contact yields one command. The
        // cooldown timer starts the same frame.
        if (build1turret == true && spawn1 == 1)
        {
            spawn1 = 2;

            CmdSpawnturret(meh.position, meh.rotation);

            meh = null;

           build1turret = false;
        }
        if(spawn1 == 2 && timer <=0)
        {
            meh = null;

            build1turret = false;

            spawn1 = 1;
            timer = 5f;
            
        }
        // timer falls only during the cooldown. About 5 s later the reset check above sets spawn1
        // back to 1.
        if(spawn1 == 2)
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
