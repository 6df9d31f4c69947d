/*
 * Builds one turret1 prefab on a neutblock that enters this trigger, then holds off further builds
 * for five seconds. OnTriggerEnter stores the block in meh and raises build1turret. Update sends
 * CmdSpawnturret with meh's position and rotation; the server instantiates the prefab there plus
 * positionOffset and spawns it to clients. spawn1 is 1 when ready and 2 during the cooldown.
 */
using UnityEngine;
using UnityEngine.Networking;


public class IWantToSpawnTurret : NetworkBehaviour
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
        turret = buildmanager.turret1;

        // Moving spawn1 to 2 before the command means one contact sends one command.
        if (build1turret == true && spawn1 == 1)
        {
            spawn1 = 2;

            CmdSpawnturret(meh.position, meh.rotation);

            meh = null;

           build1turret = false;
        }
        // When timer hits zero, the build is ready again with a fresh 5 s. A block entered during
        // the cooldown only clears build1turret and meh.
        if(spawn1 == 2 && timer <=0)
        {
            meh = null;

            build1turret = false;

            spawn1 = 1;
            timer = 5f;
            
        }
        if(spawn1 == 2)
        {
            timer -= Time.deltaTime;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "neutblock")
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
