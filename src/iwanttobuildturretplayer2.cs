/*
 * Builds one turret2 prefab on a neutblock that enters this trigger, then blocks further builds
 * for five seconds. OnTriggerEnter stores the block in meh and raises build1turret. Update then
 * sends CmdSpawnturret with meh's position and rotation; the server instantiates the prefab there
 * plus positionOffset and spawns it to clients. spawn1 is 1 when ready and 2 during the cooldown.
 */
using UnityEngine;
using UnityEngine.Networking;

public class iwanttobuildturretplayer2 : NetworkBehaviour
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
        // The prefab is re-read every frame because the command overwrites turret with the spawned
        // instance.
        turret = buildmanager.turret2;

        if (build1turret == true && spawn1 == 1)
        {
            spawn1 = 2;

            CmdSpawnturret(meh.position, meh.rotation);

            meh = null;

           build1turret = false;
        }
        // Once timer reaches zero, spawn1 returns to 1 and timer is refilled to 5 s.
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
                meh = other.transform;

                build1turret = true;
            }
            else
            {
                build1turret = false;
            }
        }
    }

    [Command]
    public void CmdSpawnturret(Vector3 position, Quaternion rotation)
    {
        turret = Instantiate(turret, position + positionOffset, rotation);

        NetworkServer.Spawn(turret);

        build1turret = false;
    }
}
